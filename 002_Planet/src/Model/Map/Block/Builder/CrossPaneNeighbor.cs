namespace Planet.Model.Map.Block.Builder
{
    /// <summary>
    /// Which of the four horizontal neighbours a pane joins: each side is 1 when the pane connects
    /// toward it and 0 otherwise, so sides can be added up (North + South == 2 is a straight pane).
    /// </summary>
    public struct CrossPaneNeighbor
    {
        public readonly byte North;
        public readonly byte South;
        public readonly byte West;
        public readonly byte East;

        public CrossPaneNeighbor(byte north, byte south, byte west, byte east)
        {
            North = north;
            South = south;
            West = west;
            East = east;
        }

        /// <summary>
        /// How many sides are joined, 0 to 4.
        /// </summary>
        public int Count => North + South + West + East;

        public bool IsNorth => North == 1;
        public bool IsSouth => South == 1;
        public bool IsWest => West == 1;
        public bool IsEast => East == 1;

        public override string ToString()
        {
            return string.Format("N{0} S{1} W{2} E{3}", North, South, West, East);
        }
    }
}
