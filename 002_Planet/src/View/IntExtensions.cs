namespace Planet.View {
    /// <summary>
    /// Helpers on whole numbers used by the views.
    /// </summary>
    public static class IntExtensions {
        /// <summary>
        /// The value limited to the range from min to max, both included.
        /// </summary>
        public static int Clamp(this int value, int min, int max) {
            return value < min ? min : value > max ? max : value;
        }
    }
}
