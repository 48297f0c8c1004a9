/*
 * Task run state; Idle is 0, so default value means Idle.
 */
namespace PelneTix.RalviLio.Core.Enums
{
    public enum AppTaskState:int
    {
        Idle = 0,
        Running = 1
    }
}
