namespace PelneTix.RalviLio.Core.Enums
{
    /// <summary>
    /// Status of an order, matched by name against the status text of the website API.
    /// </summary>
    public enum OrderStatus
    {
        New,
        Unprocessed,
        Printed,
        Complete,
        Cancelled,
        Error,
        AddressIssues,
        RequiresAttention
    }
}
