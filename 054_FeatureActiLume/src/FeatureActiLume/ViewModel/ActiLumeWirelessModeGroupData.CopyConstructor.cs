namespace FeatureActiLume.ViewModel
{
    public partial class ActiLumeWirelessModeGroupData
    {
        /// <summary>
        /// Copy constructor used by Clone: a new group with its own parameters, holding the
        /// values of the other group.
        /// </summary>
        private ActiLumeWirelessModeGroupData(ActiLumeWirelessModeGroupData other) : this()
        {
            Copy(other);
        }
    }
}
