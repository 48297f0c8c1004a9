/*
 * Three order counts returned by GetCounts: error, pending and selected.
 */
namespace IApi.Models
{
    public interface IOrdersCountsApi
    {
        int Error { get; set; }
        int Pending { get; set; }
        int Selected { get; set; }
    }
}
