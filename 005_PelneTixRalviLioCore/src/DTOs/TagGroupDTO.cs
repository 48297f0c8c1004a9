/*
 * Groups tag compounds under an ID with a free-text type.
 */
using System;
using System.Collections.Generic;

namespace PelneTix.RalviLio.Core.DTOs
{
    public class TagGroupDTO
    {
        public int TagGroupID { get; set; }
        public List<TagCompoundDTO> TagCompounds { get; set; }
        public string Type { get; set; }
    }
}
