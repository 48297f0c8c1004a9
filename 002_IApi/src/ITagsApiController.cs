/*
 * Contract whose Structure returns a list of tag group DTOs.
 */
using PelneTix.RalviLio.Core.DTOs;
using System.Collections.Generic;

namespace IApi
{
    public interface ITagsApiController
    {
        List<TagGroupDTO> Structure();
    }
}
