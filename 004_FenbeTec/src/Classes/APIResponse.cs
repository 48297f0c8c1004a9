/*
 * Holds the outcome of a courier request: success flag, references, label bytes and error text. It
 * is filled field by field, or from courier data by the second constructor.
 */
using System.Linq;
using PelneTix.RalviLio.Core.Courier.Interfaces;

namespace FenbeTec.Classes
{
    public class APIResponse
    {
        public APIResponse()
        {

        }

        public APIResponse(ICourierData data)
        {
            // Success needs non-null data with no errors; on failure the references and label stay
            // unset.
            IsSuccess = data != null && (data.Errors == null || !data.Errors.Any());

            if (IsSuccess)
            {
                Label = data.Label;
                TrackingCode = data.TrackingCode;
                Ref = data.TrackingCode;
                ParcelRef = data.ShipmentId;
            }
        }

        public string Status { get; set; }
        public string StatusTwo { get; set; }
        public string Ref { get; set; }
        public string ParcelRef { get; set; }
        public bool IsSuccess { get; set; }
        public string ErrorDescription { get; set; }
        public string LabelUrl { get; set; }
        public byte[] Label { get; set; }
        public string TrackingCode { get; set; }
    }
}
