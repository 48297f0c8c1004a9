namespace IDataAccess.Models
{
    /// <summary>
    /// Order counts the website gives for the ticked tag compounds.
    /// </summary>
    public interface IOrdersCounts
    {
        /// <summary>
        /// Orders that match the ticked tag compounds and can be printed.
        /// </summary>
        int Downladable { get; }
    }
}
