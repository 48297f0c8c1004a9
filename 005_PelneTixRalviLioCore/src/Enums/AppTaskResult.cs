/*
 * Task outcome with fixed values; default value 0 is Error, not Success.
 */
namespace PelneTix.RalviLio.Core.Enums
{
    public enum AppTaskResult:int
    {
        Success = 1,
        Error = 0
    }
}
