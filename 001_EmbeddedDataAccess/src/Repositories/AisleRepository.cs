/*
 * Fetches aisle data through the aisle API controller once per repository and reshapes it for
 * display and lookup. AislesData loads and caches the raw map, and AisleRanges and Aisles rebuild
 * their results from it on every read, each stripping a trailing ",-1" marker from the values.
 */
using IApi;
using LiteDB;
using System;
using System.Collections.Generic;
using System.Linq;
using MelroRex;

namespace EmbeddedDataAccess.Repositories
{
    public class AisleRepository : BaseRepository
    {
        protected IAisleApiController aisleApi;

        public AisleRepository(ConnectionString dbPath, string apiToken) : base(dbPath, apiToken)
        {
            aisleApi = new AisleApiContoller(apiToken);
        }

        private Dictionary<int, string> _AislesData { get; set; }

        /// <summary>
        /// Caches the API result on first read; a null result is fetched again on the next read.
        /// </summary>
        private Dictionary<int, string> AislesData
        {
            get
            {
                if (_AislesData == null)
                {
                    _AislesData = aisleApi.All();
                }

                return _AislesData;
            }
        }
        /// <summary>
        /// Example: {5: "3,4,-1"} gives {5: "Sectors 3,4"}. Keys -1 and -2 are added afterwards, so
        /// API data holding either key makes Add throw.
        /// </summary>
        public Dictionary<int, string> AisleRanges
        {
            get
            {
                Dictionary<int, string> ranges = new Dictionary<int, string>();
                foreach (KeyValuePair<int, string> d in AislesData)
                {
                    string r = d.Value;
                    if (d.Value.EndsWith(",-1"))
                    {
                        r = d.Value.Replace(",-1", "");
                    }
                    ranges.Add(d.Key, "Sectors " + r);
                }

                ranges.Add(-1, "Multi Sectors");
                ranges.Add(-2, "Potential Fraud");

                return ranges;
            }
        }

        /// <summary>
        /// Item1 is the key of the last enumerated value ending in ",-1", or 0 if none does; {5:
        /// "3,4,-1"} gives Item1 5 and Item2 {5: ["3","4"]}, with the parts left untrimmed.
        /// </summary>
        public Tuple<int, Dictionary<int, List<string>>> Aisles
        {
            get
            {
                Dictionary<int, List<string>> responce = new Dictionary<int, List<string>>();
                int multiID = 0;
                foreach (KeyValuePair<int, string> kvp in AislesData)
                {
                    string vals = kvp.Value;
                    if (kvp.Value.EndsWith(",-1"))
                    {
                        multiID = kvp.Key;
                        vals = kvp.Value.Replace(",-1", "");
                    }

                    List<string> valuesString = new List<string>();
                    foreach (string v in vals.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (!string.IsNullOrEmpty(v))
                        {
                            valuesString.Add((v));
                        }
                    }
                    responce.Add(kvp.Key, valuesString);
                }

                return new Tuple<int, Dictionary<int, List<string>>>(multiID, responce);

            }
        }
    }
}
