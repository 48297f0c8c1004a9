/*
 * Holds a shipment's label link, tracking codes, carrier, shipping type, references and error
 * text, copied from the API-side parcel. A null source leaves every property at its default, which
 * lets Order always build a Parcel.
 */
using IDataAccess.Models;
using PelneTix.RalviLio.Core.Enums;
using IApi.Models;

namespace EmbeddedDataAccess.Models
{
    public class Parcel : IParcel
    {
        public Parcel() { }
        public Parcel(IParcelApi parcel)
        {
            if (parcel != null)
            {
                Id = parcel.Id;
                LabelUrl = parcel.LabelUrl;
                TrackingCode = parcel.TrackingCode;
                SecondaryTrackingCode = parcel.SecondaryTrackingCode;
                ErrorMessage = parcel.ErrorMessage;
                Carrier = parcel.Carrier;
                Reference = parcel.Reference;
                ParcelReference = parcel.ParcelReference;
                ShippingType = parcel.ShippingType;
            }
        }

        public int Id { get; set; }
        public string LabelUrl { get; set; }
        public string TrackingCode { get; set; }
        public string SecondaryTrackingCode { get; set; }
        public string ErrorMessage { get; set; }
        /// <summary>
        /// Carrier and ShippingType are nullable, so a missing value stays null rather than
        /// becoming the enum's zero member.
        /// </summary>
        public ParcelCarrier? Carrier { get; set; }
        /// <summary>
        /// The shipping method selected.
        /// </summary>
        public PostageType? ShippingType { get; set; }
 
        public string Reference { get; set; }
        public string ParcelReference { get; set; }

    }
}
