namespace FeatureLampSelection
{
    public partial class LampSelection
    {
        /// <summary>
        /// Copy constructor used by Clone: the same name, sub-parameters and type as the source.
        /// </summary>
        private LampSelection(LampSelection other)
            : base(other.Name, other.ReadableName)
        {
            AddParameters();
            Copy(other);
        }
    }
}
