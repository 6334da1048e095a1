namespace Utility
{
    /// <summary>
    /// The application variant the program runs as; it decides which drivers and features are offered.
    /// </summary>
    public enum ApplicationProfile
    {
        Basic,
        Advanced,
        Expert,
        Education,
        EngineeringMode,
        Gui,
        Manufacturing,
        MultiOneExpress,
        Production,
        SecurityForThinAndRich,
        Service,
        Update
    }
}
