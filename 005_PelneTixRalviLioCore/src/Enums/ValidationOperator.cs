namespace PelneTix.RalviLio.Core.Enums
{
    /// <summary>
    /// Check a ValidationRule makes on a field.
    /// </summary>
    public enum ValidationOperator
    {
        EqualTo,
        NotEqualTo,
        Empty,
        NotEmpty,
        Matching,
        NotMatching
    }
}
