using System.Threading;
using System.Threading.Tasks;
using RalviLio.PostageOrderingApiClient.Model;

namespace RalviLio.PostageOrderingApiClient.Api
{
    /// <summary>
    /// Operations of LabelSheetApi.
    /// </summary>
    public interface ILabelSheetApi
    {
        /// <summary>
        /// Renders a sheet of item labels as a PDF.
        /// </summary>
        FileResponse GenerateLabelSheet(LabelSheet labelSheet = default(LabelSheet));

        /// <summary>
        /// Renders a sheet of item labels as a PDF.
        /// </summary>
        Task<FileResponse> GenerateLabelSheetAsync(LabelSheet labelSheet = default(LabelSheet), CancellationToken cancellationToken = default(CancellationToken));
    }
}
