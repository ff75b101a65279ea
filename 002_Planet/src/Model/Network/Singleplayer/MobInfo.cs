/*
 * Plain data for a single-player mob, with Id starting at 1.
 */
using System;
using Planet.Model.Common;

namespace Planet.Model.Network.Singleplayer
{
    public class MobInfo
    {
        public long Id = 1;
        public bool Alive;
        public string Name;
        public int SkinId;

        public MobPosition SpPosition;

        /// <summary>
        /// Orders by name, ordinal and case-insensitive. A null argument sorts before this one, and
        /// any non-MobInfo throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null) return 1;

            MobInfo otherTemperature = obj as MobInfo;
            if (otherTemperature != null)
                return string.Compare(Name, otherTemperature.Name, StringComparison.OrdinalIgnoreCase);
            throw new ArgumentException("Object is not MobInfo");
        }
    }
}
