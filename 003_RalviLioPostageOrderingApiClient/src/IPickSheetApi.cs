using System.Threading;
using System.Threading.Tasks;
using RalviLio.PostageOrderingApiClient.Model;

namespace RalviLio.PostageOrderingApiClient.Api
{
    /// <summary>
    /// Operations of PickSheetApi.
    /// </summary>
    public interface IPickSheetApi
    {
        /// <summary>
        /// Renders the picking sheet of an order as a PDF.
        /// </summary>
        FileResponse GeneratePickSheet(PickSheetRequest pickSheetRequest = default(PickSheetRequest));

        /// <summary>
        /// Renders the picking sheet of an order as a PDF.
        /// </summary>
        Task<FileResponse> GeneratePickSheetAsync(PickSheetRequest pickSheetRequest = default(PickSheetRequest), CancellationToken cancellationToken = default(CancellationToken));
    }
}
