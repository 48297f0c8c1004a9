/*
 * Stores the LiteDB connection string and API token passed to each derived repository, unchanged,
 * as read-only fields.
 */
using IApi;
using LiteDB;

namespace EmbeddedDataAccess.Repositories
{
    public class BaseRepository
    {
        protected readonly ConnectionString DBPath;
        protected readonly string ApiToken;

        public BaseRepository(ConnectionString dbPath, string apiToken)
        {
            this.DBPath = dbPath;
            ApiToken = apiToken;
        }
    }
}
