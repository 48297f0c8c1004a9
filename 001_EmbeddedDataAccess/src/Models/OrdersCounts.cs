/*
 * Holds order counts. The API constructor copies Error, puts Selected into Downladable and Pending
 * into PendingDownladable, and leaves Printed at 0.
 */
using IApi.Models;
using IDataAccess.Models;

namespace EmbeddedDataAccess.Models
{
    public class OrdersCounts : IOrdersCounts
    {
        public OrdersCounts() { }

        public OrdersCounts(IOrdersCountsApi counts)
        {
            Error = counts.Error;
            Downladable = counts.Selected;
            PendingDownladable = counts.Pending;
        }

        public int Error { get; set; }
        public int Printed { get; set; }
        public int Downladable { get; set; }
        public int PendingDownladable { get; set; }
    }
}
