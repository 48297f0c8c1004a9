namespace PelneTix.RalviLio.Core.Interfaces
{
    /// <summary>
    /// Something with a first and last name.
    /// </summary>
    public interface IHasName
    {
        string FirstName { get; }
        string LastName { get; }
    }
}
