/*
 * Names an aisle by number and lists the sectors it holds.
 */
using IDataAccess.Models;

namespace EmbeddedDataAccess.Models
{
    public class Aisle : IAisle
    {
        public int Name { get; set; }
        public string[] Sectors { get; set; }
    }
}
