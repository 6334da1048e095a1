namespace FeatureActiLume.ViewModel
{
    public partial class ActiLumeSceneGroupData
    {
        /// <summary>
        /// Copy constructor used by Clone: a new group with its own parameters, holding the
        /// values of the other group.
        /// </summary>
        private ActiLumeSceneGroupData(ActiLumeSceneGroupData other) : this()
        {
            Copy(other);
        }
    }
}
