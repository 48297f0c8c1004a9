/*
 * Contract with two calls: one reads user settings, the other resets user orders.
 */
using IApi.Models;

namespace IApi
{
    public interface IAuthApiController
    {
        IUserSettingsApi GetUserSettings();
        void ResetUserOrders();
    }
}
