using System.Collections.Generic;

namespace FeatureControlsInterfaceSelection
{
    public partial class ControlsInterfaceSelectionViewModelData
    {
        /// <summary>
        /// Selects the available interface at the index (-1: none) and enables exactly the
        /// override interfaces named in the list (none when it is null).
        /// </summary>
        public void SetSelectedInterface(int index, List<string> overrideInterfaces = null)
        {
            SelectedInterface.Value = index;
            for (int i = 0; i < OverrideInterfaces.Parameters.Count && i < OverrideInterfacesEnabled.Parameters.Count; i++)
            {
                OverrideInterfacesEnabled.Parameters[i].Value = overrideInterfaces != null && overrideInterfaces.Contains(OverrideInterfaces.Parameters[i].Name);
            }
        }
    }
}
