using EmbeddedDataAccess.Repositories;
using PelneTix.RalviLio.Core.Enums;

namespace FenbeTec
{
    /// <summary>
    /// Order actions shared by the print runs.
    /// </summary>
    public static class OrderHelper
    {
        /// <summary>
        /// Sets the order's status at the website and in the local copy.
        /// </summary>
        public static void setOrderStatusTo(OrderStatus status, int orderId, bool isContinuationOfPreviousRequest)
        {
            new OrderRepository(Main.instance.dbPath, Properties.Settings.Default.UserToken).ChangeOrderStatus(orderId, status, isContinuationOfPreviousRequest);
        }
    }
}
