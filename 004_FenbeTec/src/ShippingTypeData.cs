/*
 * Plain data holder for a shipping type: numeric ID, title and four flags, with no behaviour.
 */
namespace FenbeTec
{
    public class ShippingTypeData
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public bool Active { get; set; }
        public bool IsExpress { get; set; }
        public bool IsSaturday { get; set; }
        public bool IsCollection { get; set; }
    }
}
