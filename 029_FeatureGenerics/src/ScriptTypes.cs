namespace FeatureGenerics.ScriptTypes
{
    /// <summary>
    /// Script IDs shared by features whose scripts either write a configuration or execute it.
    /// </summary>
    public static class Scripts
    {
        public const string Write = nameof(Write);

        public const string Execute = nameof(Execute);
    }
}
