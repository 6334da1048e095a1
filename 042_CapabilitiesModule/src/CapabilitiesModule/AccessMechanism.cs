/*
 * Access methods: none, a simple password or an extended password.
 */
namespace CapabilitiesModule
{
	public enum AccessMechanism
	{
		None = 0,
		SimplePassword = 1,
		ExtendedPassword = 2
	}
}
