using IDataAccess.Enums;
using PelneTix.RalviLio.Core.Enums;

namespace IDataAccess.Models
{
    /// <summary>
    /// One scanned order in a batch and the status it is to be set to.
    /// </summary>
    public interface IBatchItem
    {
        /// <summary>
        /// Position of the item in its batch, starting at 1.
        /// </summary>
        int id { get; }
        int OrderId { get; }
        BatchItemStatus Status { get; set; }
        string ErrorMessage { get; set; }
        OrderStatus RequestedStatus { get; }
    }
}
