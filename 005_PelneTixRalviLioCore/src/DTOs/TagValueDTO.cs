/*
 * Pairs a tag name with a true or false value.
 */
namespace PelneTix.RalviLio.Core.DTOs
{
    public class TagValueDTO
    {
        public string Name { get; set; }
        public bool Value { get; set; }
    }
}
