/*
 * Holds a titled set of tag conditions and renders them as a readable expression, which JSON
 * serialisation skips.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace PelneTix.RalviLio.Core.DTOs
{
    public class TagCompoundDTO
    {
        public int TagCompoundId { get; set; }
        public string Title { get; set; }
        public List<TagCompoundComponentDTO> Components { get; set; }

        [JsonIgnoreAttribute]
        public string HumanReadableConditional
        {
            get
            {
                if (Components != null)
                {
                    // AND components are joined first, and all OR components form one
                    // parenthesised clause appended with AND, e.g. "IS A AND IS NOT B AND (IS C OR
                    // IS D)".
                    var and = string.Join(" AND ", Components.Where(x => !x.Or).Select(x => x.Operand));
                    var or = string.Join(" OR ", Components.Where(x => x.Or).Select(x => x.Operand));

                    // An empty component list gives "NONE"; when only one kind is present, that
                    // kind's text is returned without parentheses.
                    if (string.IsNullOrEmpty(and) && string.IsNullOrEmpty(or))
                        return "NONE";
                    else if (string.IsNullOrEmpty(and))
                        return or;
                    else if (string.IsNullOrEmpty(or))
                        return and;
                    else
                        return and + " AND (" + or + ")";
                }
                else
                {
                    // A null Components list gives null rather than "NONE".
                    return null;
                }
            }
        }
    }
}
