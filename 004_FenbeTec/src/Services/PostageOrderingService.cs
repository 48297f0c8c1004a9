/*
 * Wraps the postage ordering API client, built with the user token and a base URL from app
 * settings. The three sheet methods ask the API to generate a document and then download the first
 * returned file's bytes. If finding or downloading that file fails, they log the error and return
 * an empty array. BatchRequest sends one API request per group that PostageApiData builds and
 * returns that data's error map. ShippingInfo fetches courier details for an address.
 */
using IDataAccess.Models;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using PelneTix.RalviLio.Core.Facades;
using RalviLio.PostageOrderingApiClient;
using RalviLio.PostageOrderingApiClient.Api;
using RalviLio.PostageOrderingApiClient.Model;
using PelneTix.RalviLio.Core.Courier;
using FenbeTec.Classes;
using FenbeTec.Models;

namespace FenbeTec.Services
{
    public class PostageOrderingService
    {
        private const string API_URL_SETTING_NAME = "PostageOrderingApiBaseUrl";
        private readonly PostageOrderingApi _api;

        public PostageOrderingService()
        {
            // If the app setting is absent, AppSettings returns null and the client gets a null
            // base URL.
            _api = new PostageOrderingApi(Properties.Settings.Default.UserToken, ConfigurationManager.AppSettings[API_URL_SETTING_NAME]);
        }

        public byte[] GetCoverSheet(string title, string range = null)
        {
            Profiler.Mark($"Rendering cover sheet \"{title}\"");
            // The API call sits outside the try, so its failures reach the caller; only the file
            // lookup and download are caught. For example, an empty Files list makes
            // FirstOrDefault return null, .Src throws, and an empty array is returned.
            FileResponse response = _api.CoverSheet.GenerateCoverSheet(new CoverSheet {Title = title, Range = range});

            try
            {
                return RemoteFunctions.GetURLBytes(response.Files.FirstOrDefault().Src);
            }
            catch (Exception e)
            {
                Log.Error("Could not generate cover sheet", e, new {title, range});
                return Array.Empty<byte>();
            }
            finally
            {
                Profiler.Mark("Cover sheet rendered");
            }
        }

        public byte[] GetLabelSheet(int OrderId, List<(string, string)> Labels)
        {
            Profiler.Mark("Rendering label sheet");
            FileResponse response = _api.LabelSheet.GenerateLabelSheet(new LabelSheet {Labels = Labels, OrderId = OrderId});
            try
            {
                return RemoteFunctions.GetURLBytes(response.Files.FirstOrDefault().Src);
            }
            catch (Exception e)
            {
                Log.Error("Could not generate label sheet", e, new {OrderId});
                return Array.Empty<byte>();
            }
            finally
            {
                Profiler.Mark("Label sheet rendered");
            }
        }

        public byte[] GetPickingSheet(IOrder order, int batchCount, int currentItem, out bool upgraded)
        {
            Profiler.Mark($"Rendering picking sheet \"{order.Id}\"");
            PostageApiData data = new PostageApiData(order, batchCount, currentItem);
            BatchProcessRequest[] requestData = data.GetRequestData();
            // Set from PostageApiData before the API call, and only for this order's id.
            upgraded = data.UpgradedOrderIds.Contains(order.Id);
            FileResponse response = _api.PickSheet.GeneratePickSheet(new PickSheetRequest
            {
                Order = requestData.First().Orders.First(),
                TestMode = Main.instance.settingRepo.Get().CourierTestMode
            });
            try
            {
                return RemoteFunctions.GetURLBytes(response.Files.FirstOrDefault().Src);
            }
            catch (Exception e)
            {
                Log.Error("Could not generate picking sheet", e, new {order.Id, order.DeliveryType});
                return Array.Empty<byte>();
            }
            finally
            {
                Profiler.Mark("Picking sheet rendered");
            }
        }

        /// <summary>
        /// upgradedOrderIds is copied before any request is sent, so the caller receives it even
        /// though ProcessBatch results are discarded.
        /// </summary>
        public Dictionary<int, string> BatchRequest(Dictionary<int, List<IOrder>> ordersByAisles, out List<int> upgradedOrderIds)
        {
            Profiler.Mark("Gathering Batch Data");
            PostageApiData data = new PostageApiData(ordersByAisles);
            BatchProcessRequest[] requestData = data.GetRequestData();
            upgradedOrderIds = data.UpgradedOrderIds.ToList();
            Profiler.Mark("Batch Data Gathered");
            // A failing request stops the loop, and the requests already sent are not undone.
            foreach (BatchProcessRequest request in requestData)
            {
                _api.Batch.ProcessBatch(request);
            }

            return data.DataError;
        }

        public ShippingInfo ShippingInfo(IAddress shippingAddress, CourierType type, double weight)
        {
            Profiler.Mark("Getting Courier Info");
            // Only the address's city and postcode go to the API, together with the test-mode
            // setting read on each call.
            ShippingInfo res = _api.ShippingApi.GetShippingInfo(Main.instance.settingRepo.Get().CourierTestMode, shippingAddress.City, shippingAddress.Postcode, weight, type);
            Profiler.Mark("Got Courier Info");
            return res;
        }
    }
}
