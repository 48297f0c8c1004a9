/*
 * One delivery option parsed from the DPD network lookup: the network, product and service codes
 * with their descriptions, plus the liability and invoice flags.
 */
namespace PelneTix.RalviLio.Core.Courier.DPD.Models
{
    public class DeliveryMethod
    {
        public string NetworkCode { get; set; }
        public string NetworkDescription { get; set; }

        public bool IsLiabilityAllowed { get; set; }
        public string InvoiceRequired { get; set; }

        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }

        public string ServiceCode { get; set; }
        public string ServiceDescription { get; set; }
    }
}
