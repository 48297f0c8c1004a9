/*
 * Groups batch items under a creation time. Display is not stored and shows the local creation
 * time with the item count, where a null list counts as 0.
 */
using IDataAccess.Models;
using System;
using System.Collections.Generic;
using EmbeddedDataAccess.Models;
using LiteDB;

namespace EmbeddedDataAccess.Models
{
    public class Batch : IBatch
    {
        public int Id { get; set; }
        public List<IBatchItem> BatchItems { get; set; }
        public DateTime Created { get; set; }

        [BsonIgnore]
        public string Display { get { return Created.ToLocalTime().ToString()+" ("+ (BatchItems!=null? BatchItems.Count.ToString():"0")+")"; } }
    }
}
