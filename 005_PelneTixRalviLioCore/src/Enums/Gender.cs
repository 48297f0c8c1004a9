namespace PelneTix.RalviLio.Core.Enums
{
    /// <summary>
    /// Gender of a child or product range; anything not Boy or Girl is Neuter.
    /// </summary>
    public enum Gender
    {
        Neuter,
        Boy,
        Girl
    }
}
