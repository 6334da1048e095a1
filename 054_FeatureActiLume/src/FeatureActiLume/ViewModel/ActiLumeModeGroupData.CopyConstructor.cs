namespace FeatureActiLume.ViewModel
{
    public partial class ActiLumeModeGroupData
    {
        /// <summary>
        /// Copy constructor used by Clone: a new group with its own parameters, holding the
        /// values of the other group.
        /// </summary>
        private ActiLumeModeGroupData(ActiLumeModeGroupData other) : this(other.Name, other.ReadableName)
        {
            Copy(other);
        }
    }
}
