/*
 * Action kinds, with NotSet first so default value 0 means none.
 */
namespace PelneTix.RalviLio.Core.Enums
{
    public enum ActionType
    {
        NotSet,
        ChangeStatus,
        Lock,
        Free,
        EditAddress,
        BatchLock
    }
}
