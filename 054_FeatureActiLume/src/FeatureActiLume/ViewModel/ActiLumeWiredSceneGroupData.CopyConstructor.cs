namespace FeatureActiLume.ViewModel
{
    public partial class ActiLumeWiredSceneGroupData
    {
        /// <summary>
        /// Copy constructor used by Clone: a new group with its own parameters, holding the
        /// values of the other group.
        /// </summary>
        private ActiLumeWiredSceneGroupData(ActiLumeWiredSceneGroupData other) : this()
        {
            Copy(other);
        }
    }
}
