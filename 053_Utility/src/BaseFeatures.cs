/*
 * Serves as the base of every feature key class here and holds one overridable string property.
 */
namespace Utility
{
    public class BaseFeatures
    {
        public virtual string WelvilorExtendedShortName {
            get { return ""; }
        }
    }
}
