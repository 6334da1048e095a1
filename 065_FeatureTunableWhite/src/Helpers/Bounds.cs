namespace Feature.Helpers
{
    /// <summary>
    /// A pair of lower and upper bounds.
    /// </summary>
    internal struct Bounds<TMin, TMax>
    {
        public Bounds(TMin min, TMax max)
        {
            Min = min;
            Max = max;
        }

        public TMin Min { get; }

        public TMax Max { get; }
    }
}
