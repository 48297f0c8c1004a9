using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RalviLio.PostageOrderingApiClient.Model
{
    /// <summary>
    /// Files the service rendered.
    /// </summary>
    [DataContract(Name = "FileResponse")]
    public class FileResponse
    {
        /// <summary>
        /// The rendered files.
        /// </summary>
        [DataMember(Name = "files")]
        public List<ResponseFile> Files { get; set; }
    }

    /// <summary>
    /// One rendered file.
    /// </summary>
    [DataContract(Name = "ResponseFile")]
    public class ResponseFile
    {
        /// <summary>
        /// URL the file is downloaded from.
        /// </summary>
        [DataMember(Name = "src")]
        public string Src { get; set; }
    }
}
