namespace Planet.Service.Network.ConnectionStates {
    /// <summary>
    /// Used as feedback from the connection state implementation.
    /// </summary>
    public enum ProcessConnectionStateResult {
        NoAction,
        /// <summary>
        /// FireEvent asks the caller to raise the connection event; NoAction asks it to do nothing.
        /// </summary>
        FireEvent
    }
}
