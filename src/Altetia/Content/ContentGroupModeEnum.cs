namespace Altetia.Content
{
    /// <summary>
    /// How a ContentGroup shows its controllers; SINGLE shows one at a time.
    /// </summary>
    public enum ContentGroupModeEnum
    {
        SINGLE,
        MULTIPLE
    }
}
