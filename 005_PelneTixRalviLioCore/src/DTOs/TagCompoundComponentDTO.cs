/*
 * One condition of a tag compound: a tag that must or must not be set, joined by AND or OR.
 */
namespace PelneTix.RalviLio.Core.DTOs
{
    public class TagCompoundComponentDTO
    {
        public int TagCompoundComponentID { get; set; } 
        public TagDTO Tag { get; set; } 
        public bool Value { get; set; }
        public bool Or { get; set; }
        
        public string Operator { get => Or ? "OR" : "AND"; }
        /// <summary>
        /// Needs Tag set; with Value false and a tag named Sale it gives "IS NOT Sale".
        /// </summary>
        public string Operand { get => (Value ? "IS" : "IS NOT") + " " + Tag.Name; }
    }
}
