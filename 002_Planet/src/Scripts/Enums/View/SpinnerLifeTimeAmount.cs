namespace Planet.Scripts.Enums.View {
    /// <summary>
    /// Seconds a spinner waits before its cancel button appears. Server matches the connect
    /// timeout (10 s); UntilSomethingHappens is the longest wait the delay timer takes
    /// (int.MaxValue milliseconds), so in practice the button never shows.
    /// </summary>
    public enum SpinnerLifeTimeAmount {
        Server = 10,
        UntilSomethingHappens = int.MaxValue / 1000
    }
}
