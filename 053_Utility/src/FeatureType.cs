namespace Utility
{
    /// <summary>
    /// Release type of a feature as the database names it.
    /// </summary>
    public enum FeatureType
    {
        None,
        Beta1,
        Canary,
        ChildChicken,
        General,
        HenSpeciaChild,
        OtherChicken,
        ParentChicken
    }
}
