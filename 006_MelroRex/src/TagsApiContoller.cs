/*
 * Downloads the tag structure from tags/structure and returns it as a list of tag groups; an
 * unparseable reply becomes a UserMessageException from DeserializeObject.
 */
using IApi;
using PelneTix.RalviLio.Core.DTOs;
using PelneTix.RalviLio.Core.Facades;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace MelroRex
{
    public class TagsApiContoller : BaseApiController, ITagsApiController
    {
        public TagsApiContoller(string token) : base(token)
        {

        }

        public List<TagGroupDTO> Structure()
        {
            using (var client = GetWebClient())
            {
                client.QueryString = new NameValueCollection();

                // The query string was emptied just before, so no parameters are sent.
                var json = client.DownloadString($"{ApiBaseUrl}tags/structure");
                return DeserializeObject<List<TagGroupDTO>>(json);
            }
        }
    }
}
