using System.Threading;
using System.Threading.Tasks;
using RalviLio.PostageOrderingApiClient.Model;

namespace RalviLio.PostageOrderingApiClient.Api
{
    /// <summary>
    /// Operations of BatchApi.
    /// </summary>
    public interface IBatchApi
    {
        /// <summary>
        /// Orders postage for a batch of orders.
        /// </summary>
        void ProcessBatch(BatchProcessRequest batchProcessRequest = default(BatchProcessRequest));

        /// <summary>
        /// Orders postage for a batch of orders.
        /// </summary>
        Task ProcessBatchAsync(BatchProcessRequest batchProcessRequest = default(BatchProcessRequest), CancellationToken cancellationToken = default(CancellationToken));
    }
}
