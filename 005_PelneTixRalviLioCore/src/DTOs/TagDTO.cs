/*
 * Holds a tag's ID and name; the name appears in condition text.
 */
namespace PelneTix.RalviLio.Core.DTOs
{
    public class TagDTO
    {
        public int TagID { get; set; }

        public string Name { get; set; }
    }
}
