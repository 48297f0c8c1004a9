/*
 * Order counts returned by GetCounts: errored, pending and selected orders.
 */
using IApi.Models;

namespace MelroRex.Models
{
    public class OrdersCountsApi : IOrdersCountsApi
    {
        public int Error { get; set; }
        public int Pending { get; set; }
        public int Selected { get; set; }
    }
}
