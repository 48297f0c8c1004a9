/*
 * Wraps the auth API controller built from the given token: GetUserSettings copies the API's
 * settings into a UserSettings object, and ResetUserOrders forwards the call unchanged.
 */
namespace EmbeddedDataAccess.Repositories
{
    public class AuthRepository
    {
        private readonly MelroRex.AuthApiController _controller;

        public AuthRepository(string apiToken)
        {
            _controller = new MelroRex.AuthApiController(apiToken);
        }

        public UserSettings GetUserSettings()
        {
            return new UserSettings(_controller.GetUserSettings());
        }

        public void ResetUserOrders()
        {
            _controller.ResetUserOrders();
        }
    }
}
