namespace FeatureActiLume.ViewModel
{
    public partial class ActiLumeWiredModeGroupData
    {
        /// <summary>
        /// Copy constructor used by Clone: a new group with its own parameters, holding the
        /// values of the other group.
        /// </summary>
        private ActiLumeWiredModeGroupData(ActiLumeWiredModeGroupData other) : this(other.Name, other.ReadableName)
        {
            Copy(other);
        }
    }
}
