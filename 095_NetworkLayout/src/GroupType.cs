namespace NetworkLayout
{
    /// <summary>
    /// Type of a group (zone) of nodes. No file names a member.
    /// </summary>
    public enum GroupType
    {
    }
}
