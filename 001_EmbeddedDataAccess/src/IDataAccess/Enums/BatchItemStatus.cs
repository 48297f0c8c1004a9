namespace IDataAccess.Enums
{
    /// <summary>
    /// State of one scan in a batch: waiting for the website, then complete or in error.
    /// </summary>
    public enum BatchItemStatus
    {
        Waiting,
        Complete,
        Error
    }
}
