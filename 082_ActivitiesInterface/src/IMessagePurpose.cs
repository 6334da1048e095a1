namespace ActivitiesInterface
{
    /// <summary>
    /// Marks an outcome of a step; the concrete type is the outcome.
    /// </summary>
    public interface IMessagePurpose
    {
    }
}
