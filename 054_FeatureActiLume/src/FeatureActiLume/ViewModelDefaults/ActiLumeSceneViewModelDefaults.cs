namespace FeatureActiLume.ViewModelDefaults
{
    /// <summary>
    /// Bounds for the scene dim level, read fresh from ConstantTable on every access.
    /// </summary>
    public static class ActiLumeSceneViewModelDefaults
    {
        
        // Scene Level Minimum Value
        public static int MinDimLevel => ConstantTable.arr(0);

        // Scene Level Maximum Value
        public static int MaxDimLevel => ConstantTable.arr(21);

    }
}
