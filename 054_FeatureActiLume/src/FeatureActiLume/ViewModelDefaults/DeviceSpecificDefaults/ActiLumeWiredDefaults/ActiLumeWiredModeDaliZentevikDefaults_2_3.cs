/*
 * Inherits every value from the 2.0 wired mode defaults; its constructor adds nothing.
 */
namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults
{
    public class ActiLumeWiredModeDaliZentevikDefaults_2_3: ActiLumeWiredModeDaliZentevikDefaults_2_0
    {
        public ActiLumeWiredModeDaliZentevikDefaults_2_3()
        {
     
        }
    }
}
