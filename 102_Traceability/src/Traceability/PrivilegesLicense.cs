namespace Traceability
{
    /// <summary>
    /// The licence the traceability controller holds; the controller asks it nothing.
    /// </summary>
    internal interface IPrivilegesAdapter
    {
    }

    /// <summary>
    /// The licence of the running program, as seen by the traceability controller.
    /// </summary>
    internal class PrivilegesLicense : IPrivilegesAdapter
    {
    }
}
