/*
 * Decides, for an order, which postage type and carrier it ships with, stores that choice on the
 * order's parcel, and supplies the background colour and banner text for its picking sheet.
 * GetCourierDetails reads the stored settings and applies delivery-type, weight and postcode rules
 * to pick a PostageType and ParcelCarrier. It creates the parcel if there is none and saves the
 * carrier, then maps the carrier to a CourierType and the postage type to a Royal Mail method
 * name. PickingSheetBgColor and PickingSheetBanner take the chosen PostageType. Several members
 * read Main.instance, so it must be set before they are called.
 */
using EmbeddedDataAccess.Repositories;
using IDataAccess.Models;
using PelneTix.RalviLio.Core.Courier;
using PelneTix.RalviLio.Core.Enums;
using System;
using FenbeTec.Services;
using RalviLio.PostageOrderingApiClient;
using FenbeTec.Models;

namespace FenbeTec.Helpers
{
    /// <summary>
    /// Courier helper class
    /// </summary>
    public static class Courier
    {
        /// <summary>
        /// Color with which shipment is printed out in picking sheets
        /// </summary>
        private const string COLOR_DEFAULT = "#fff";
        /// <summary>
        /// These are hex background colours for picking sheets, one per highlighted shipping group;
        /// COLOR_DEFAULT means no highlight.
        /// </summary>
        private const string COLOR_DPD = "#ff68ff";
        private const string COLOR_RM_GW = "#61f9f9";
        private const string COLOR_RM_SAT_SPE = "#63ff63";
        private const string COLOR_COLLECTION = "#ffa500";
        private const string COLOR_BFPO = "#ffff00";

        /// <summary>
        /// Whether this is courier test mode
        /// </summary>
        public static bool TestMode { get; set; }

        /// <summary>
        /// Cache courier test mode setting
        /// </summary>
        /// <param name="settings">User settings required for API request</param>
        public static void SetCacheCourierSettings(EmbeddedDataAccess.UserSettings settings)
        {
            // The value is read from the settings repository held by Main.instance, so that
            // repository must be ready before sign-in calls this.
            TestMode = Main.instance.settingRepo.Get().CourierTestMode;
        }

        /// <summary>
        /// Get background color based on shipping type
        /// </summary>
        /// <param name="type">Postage type</param>
        /// <param name="isGiftWrapped">Whether order is gift wrapped</param>
        /// <returns>Printing basckground colour</returns>
        public static string PickingSheetBgColor(PostageType type, bool isGiftWrapped)
        {
            // When the main form's highlighted-sheet checkbox is unchecked, every order gets the
            // default colour, whatever its postage type or gift wrap.
            if(!Main.instance.highlightedSheetCheckBox.Checked)
            {
                return COLOR_DEFAULT;
            }

            switch (type)
            {
                case PostageType.BFPO:
                    return COLOR_BFPO;
                case PostageType.DPD:
                    return COLOR_DPD;
                case PostageType.COLLECTION:
                    return COLOR_COLLECTION;
                case PostageType.EXPRESS:
                    return COLOR_RM_SAT_SPE;
                case PostageType.EXPRESS_AM:
                    return COLOR_RM_SAT_SPE;
                case PostageType.FIRST_TRK48:
                    // Tracked Royal Mail orders are highlighted only when gift wrapped:
                    // FIRST_TRK24 with isGiftWrapped false gives "#fff", and with true gives
                    // "#61f9f9".
                    return isGiftWrapped ? COLOR_RM_GW : COLOR_DEFAULT;
                case PostageType.FIRST_TRK24:
                    return isGiftWrapped ? COLOR_RM_GW : COLOR_DEFAULT;
                default:
                    return COLOR_DEFAULT;
            }
        }

        /// <summary>
        /// Get picking sheet banner text
        /// </summary>
        /// <param name="type">Postage type</param>
        /// <returns>Banner text</returns>
        public static string PickingSheetBanner(PostageType type)
        {
            // Follows the colour mapping: both express types share "SPECIAL", and tracked and
            // unlisted types get an empty string.
            switch (type)
            {
                case PostageType.BFPO:
                    return "BFPO";
                case PostageType.DPD:
                    return "DPD";
                case PostageType.COLLECTION:
                    return "COLLECTION";
                case PostageType.EXPRESS:
                    return "SPECIAL";
                case PostageType.EXPRESS_AM:
                    return "SPECIAL";
                case PostageType.FIRST_TRK48:
                    return "";
                case PostageType.FIRST_TRK24:
                    return "";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Get shipping courier and method details
        /// </summary>
        /// <param name="order">Order details</param>
        /// <param name="upgradedNextNotAvailable">Flag if upgraded order is not available</param>
        /// <returns>Shipping details tuple</returns>
        public static Tuple<PostageType, CourierType, string> GetCourierDetails(IOrder order, out bool upgradedNextNotAvailable)
        {
            // Set first so that every path returns false unless the DPD-unavailable branch below
            // sets it.
            upgradedNextNotAvailable = false;
            var repo = new OrderRepository(Main.instance.dbPath, Properties.Settings.Default.UserToken);
            var settings = new SettingsRepository(Main.instance.dbPath, Properties.Settings.Default.UserToken).Get();
            // An order without a parcel starts with NONE for both values; only the DPD-only or
            // heavy branch below can keep the parcel's existing carrier.
            PostageType shipping = order.Parcel?.ShippingType ?? PostageType.NONE;
            ParcelCarrier shippingRate = order.Parcel?.Carrier ?? ParcelCarrier.NONE;

            Services.PostageOrderingService service = new Services.PostageOrderingService();

            // Manual overrides
            // Shipping type override
            // Click & Collect
            if (order.DeliveryType == DeliveryType.CLICK_AND_COLLECT)
            {
                shipping = PostageType.COLLECTION;
                shippingRate = ParcelCarrier.NON_ROYALMAIL;
            }
            // Courier
            else if (order.DeliveryType == DeliveryType.COURIER)
            {
                // Courier delivery is always EXPRESS_AM; the carrier is ROYALMAIL when UseRmV3 is
                // set and IMS otherwise, the same choice used wherever Royal Mail is picked below.
                shipping = PostageType.EXPRESS_AM;
                shippingRate = settings.UseRmV3 ? ParcelCarrier.ROYALMAIL : ParcelCarrier.IMS;
            }
            // DPD only or over the forced express weight
            else if (order.DeliveryType == DeliveryType.DPD_ONLY || (order.Weight + settings.BoxAndPackagingWeight >= settings.ForceExpressedWeight))
            {
                // Keep DPD for orders which already have a tracking code
                if (shippingRate == ParcelCarrier.DPD && 
                    !string.IsNullOrWhiteSpace(order.Parcel?.TrackingCode))
                {
                    // This branch is reached by DPD_ONLY orders or when weight plus packaging
                    // weight meets ForceExpressedWeight, for example 9 + 1 >= 10. A parcel already
                    // on DPD with a tracking code stays on DPD.
                    shipping = PostageType.DPD;
                }
                // Channel islands and northern ireland always express
                // FB-2267 : Use Royal Mail for Express all orders if option checked

                else if (order.ShippingAddress.Postcode.StartsWith("GY", StringComparison.CurrentCultureIgnoreCase) ||
                    order.ShippingAddress.Postcode.StartsWith("JE", StringComparison.CurrentCultureIgnoreCase) ||
                    order.ShippingAddress.Postcode.StartsWith("BT", StringComparison.CurrentCultureIgnoreCase) ||
                    settings.UseRoyalmailForExpress)
                {
                    // Postcodes starting GY, JE or BT, in any case, or the UseRoyalmailForExpress
                    // setting, move the order to Royal Mail express before DPD availability is
                    // queried.
                    shipping = PostageType.EXPRESS;
                    shippingRate = settings.UseRmV3 ? ParcelCarrier.ROYALMAIL : ParcelCarrier.IMS;
                }
                else if (!service.ShippingInfo(order.ShippingAddress, CourierType.DPD, (double)(order.Weight + settings.BoxAndPackagingWeight)).IsAvailable)
                {
                    // Always upgrade to express if courier unavailable
                    upgradedNextNotAvailable = true;
                    // Only this path sets upgradedNextNotAvailable. It is reached when the postage
                    // ordering service reports DPD unavailable for the address and the total
                    // weight.
                    shipping = PostageType.EXPRESS;
                    shippingRate = settings.UseRmV3 ? ParcelCarrier.ROYALMAIL : ParcelCarrier.IMS;
                }
                else if (shippingRate == ParcelCarrier.IMS || shippingRate == ParcelCarrier.ROYALMAIL)
                {
                    // A parcel already on IMS or Royal Mail keeps its carrier and only moves to
                    // express.
                    shipping = PostageType.EXPRESS;
                }
                else
                {
                    // Otherwise the order goes to DPD, which replaces whatever carrier the parcel
                    // had.
                    shipping = PostageType.DPD;
                    shippingRate = ParcelCarrier.DPD;
                }
            }
            // Shipping type override
            else
            {
                // Each standard order ships with Royal Mail or IMS. The checks below pick the
                // service in this order: BFPO address, the StdShipOverride text, the order's own
                // postage type, then FIRST_TRK24.
                shippingRate = settings.UseRmV3 ? ParcelCarrier.ROYALMAIL : ParcelCarrier.IMS;
                
                // Force BFPO addresses to BFPO
                if (order.ShippingAddress.IsBFPO())
                {
                    shipping = PostageType.BFPO;
                }
                else if (settings.StdShipOverride == "Royal Mail Tracked 24")
                {
                    // StdShipOverride must match these exact strings, so any other value, null
                    // included, falls through to the order's own postage type.
                    shipping = PostageType.FIRST_TRK24;
                }
                else if (settings.StdShipOverride == "Royal Mail Tracked 48")
                {
                    shipping = PostageType.FIRST_TRK48;
                }
                else if(order.PostageType != null)
                {
                    shipping = (PostageType)order.PostageType;
                }
                else
                {
                    shipping = PostageType.FIRST_TRK24;
                }
            }

            // have to cache order details incase updates caused massive issue.
            if (order.Parcel == null || order.Parcel.Id == 0)
            {
                // An order with no parcel, or whose parcel Id is 0, gets a parcel created first,
                // because the carrier update that follows writes to that parcel.
                repo.CreateParcel(ref order);
            }

            // Update carrier + shipping for parcel and order
            repo.UpdateParcelCarrier(ref order, shippingRate, shipping);

            // Maps ROYALMAIL to RM_INTTRK48, IMS to RM_INT and DPD to DPD. Any other carrier, such
            // as NON_ROYALMAIL for click and collect, keeps the IMS default.
            CourierType shippingType = CourierType.IMS;
            switch (shippingRate)
            {
                case ParcelCarrier.ROYALMAIL:
                    shippingType = CourierType.RM_INTTRK48;
                    break;
                case ParcelCarrier.IMS:
                    shippingType = CourierType.RM_INT;
                    break;
                case ParcelCarrier.DPD:
                    shippingType = CourierType.DPD;
                    break;
            }

            // The third item is the Royal Mail method name as text. It is produced for every
            // order, so DPD and collection orders also get NEXT here.
            return new Tuple<PostageType, CourierType, string>(shipping, shippingType, GetRoyalMethodFromPostageType(shipping).ToString());
        }

        private static PelneTix.RalviLio.Core.Courier.RoyalMail.Method GetRoyalMethodFromPostageType(PostageType type)
        {
            // Only BFPO, FIRST_TRK24, EXPRESS and EXPRESS_AM have their own method; FIRST_TRK48,
            // DPD, COLLECTION and every other type map to NEXT.
            switch (type)
            {
                case PostageType.BFPO:
                    return PelneTix.RalviLio.Core.Courier.RoyalMail.Method.BFPO;
                case PostageType.FIRST_TRK24:
                    return PelneTix.RalviLio.Core.Courier.RoyalMail.Method.FIRST;
                case PostageType.EXPRESS:
                    return PelneTix.RalviLio.Core.Courier.RoyalMail.Method.EXPRESS;
                case PostageType.EXPRESS_AM:
                    return PelneTix.RalviLio.Core.Courier.RoyalMail.Method.EXPRESSAM;
                default:
                    return PelneTix.RalviLio.Core.Courier.RoyalMail.Method.NEXT;
            }
        }
    }
}
