using System.Collections.Generic;
using System.Windows.Forms;
using PelneTix.RalviLio.Core.DTOs;

namespace FenbeTec.Classes
{
    /// <summary>
    /// Tag checkbox group, added to support all tag groups and appending new tags
    /// </summary>
    public class TagCheckboxGroup
    {
        /// <summary>
        /// Tags checkbox enumeration
        /// </summary>
        public List<CheckBox> CheckBoxes {
            get;
            set;
        }

        /// <summary>
        /// Tag domain model
        /// </summary>
        public TagGroupDTO TagGroup {
            get;
            set;
        }
    }
}
