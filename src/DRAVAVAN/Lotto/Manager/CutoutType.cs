namespace DRAVAVAN.Lotto.Manager
{
    /// <summary>
    /// Cutout type of shape
    /// </summary>
    public enum CutoutType
    {
        /// <summary>
        /// Explicit values keep each shape's number stable if the members are reordered.
        /// </summary>
        CIRCLE = 0,
        SQUARE = 1
    }
}
