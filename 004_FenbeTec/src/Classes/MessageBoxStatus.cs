namespace FenbeTec.Classes
{
    /// <summary>
    /// How a dialog of the main window presents its message.
    /// </summary>
    public enum MessageBoxStatus
    {
        Success,
        Warning,
        Error
    }
}
