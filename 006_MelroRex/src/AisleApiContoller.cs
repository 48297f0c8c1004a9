/*
 * Fetches the aisle list from the server's aisle/all endpoint and returns it as a map from integer
 * key to string, using the base controller's shared client and JSON helper.
 */
using IApi;
using PelneTix.RalviLio.Core.Facades;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace MelroRex
{
    public class AisleApiContoller : BaseApiController, IAisleApiController
    {
        public AisleApiContoller(string token) : base(token)
        {

        }

        public Dictionary<int, string> All()
        {
            using (var client = GetWebClient())
            {
                client.QueryString = new NameValueCollection();

                var json = client.DownloadString($"{ApiBaseUrl}aisle/all");
                return DeserializeObject<Dictionary<int, string>>(json);
            }
        }
    }
}
