namespace IDataAccess.Models
{
    /// <summary>
    /// An aisle of the warehouse and the sectors it holds.
    /// </summary>
    public interface IAisle
    {
    }
}
