namespace QuaveNix {
    /// <summary>Useful decimal extensions</summary>
    public static class Extensions {
        /// <summary>Add two numbers that are known to not be null</summary>
        public static decimal? Add(this decimal? d, decimal? value) {
            // Sums only when both have values; otherwise the second argument is returned.
            if (d.HasValue && value.HasValue) { return d.Value + value.Value; }
            return value;
        }
    }
}
