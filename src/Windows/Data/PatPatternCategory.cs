namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The category of a hatch pattern: predefined (from the pattern file), user-defined, custom,
    /// or unknown when no pattern of the name exists.
    /// </summary>
    public enum PatPatternCategory
    {
        Unknown = 0,
        Predefined = 1,
        UserDefined = 2,
        Custom = 3
    }
}
