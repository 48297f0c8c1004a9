/*
 * Builds a tags API client from the token, fetches the tag group structure on first read, and
 * keeps that result for the rest of the instance's lifetime.
 */
using System.Collections.Generic;
using PelneTix.RalviLio.Core.DTOs;
using LiteDB;

using IApi;

namespace EmbeddedDataAccess.Repositories
{
    public class TagRepository : BaseRepository
    {
        protected ITagsApiController tagsApi;

        public TagRepository(ConnectionString dbPath, string apiToken) : base(dbPath, apiToken)
        {
            tagsApi = new MelroRex.TagsApiContoller(apiToken);
        }

        private List<TagGroupDTO> _TagData { get; set; }

        public List<TagGroupDTO> TagData
        {
            get
            {
                // The API is called only while the cache is null, so a null result from
                // Structure() leaves the cache empty and the next read calls the API again.
                if (_TagData == null)
                {
                    _TagData = tagsApi.Structure();
                }
                return _TagData;
            }
        }
    }
}
