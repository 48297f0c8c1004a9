using System.Threading;
using System.Threading.Tasks;
using RalviLio.PostageOrderingApiClient.Model;

namespace RalviLio.PostageOrderingApiClient.Api
{
    /// <summary>
    /// Operations of CoverSheetApi.
    /// </summary>
    public interface ICoverSheetApi
    {
        /// <summary>
        /// Renders a cover sheet as a PDF.
        /// </summary>
        FileResponse GenerateCoverSheet(CoverSheet coverSheet = default(CoverSheet));

        /// <summary>
        /// Renders a cover sheet as a PDF.
        /// </summary>
        Task<FileResponse> GenerateCoverSheetAsync(CoverSheet coverSheet = default(CoverSheet), CancellationToken cancellationToken = default(CancellationToken));
    }
}
