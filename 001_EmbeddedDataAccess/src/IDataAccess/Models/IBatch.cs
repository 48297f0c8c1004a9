using System.Collections.Generic;

namespace IDataAccess.Models
{
    /// <summary>
    /// One scanning session and the scans made in it.
    /// </summary>
    public interface IBatch
    {
        int Id { get; }
        /// <summary>
        /// Null until the first scan is added.
        /// </summary>
        List<IBatchItem> BatchItems { get; set; }
    }
}
