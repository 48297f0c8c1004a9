/*
 * Where an unsubscribe came from; Local is 0, the default value.
 */
namespace PelneTix.RalviLio.Core.Enums
{
    public enum CustomerUnsubscribeType
    {
        Local,
        Icontact
    }
}
