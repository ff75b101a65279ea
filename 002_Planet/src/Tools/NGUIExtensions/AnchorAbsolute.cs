/*
 * Holds a snapshot of an NGUI-style four-sided anchor: one target transform, an integer pixel
 * offset for each side and a relative factor for each side. Both the constructor arrays and the
 * Relative and Absolute properties order the sides as left, right, bottom, top. Values can be
 * passed directly, read from a UIRect's anchors or copied from another instance, and ToString
 * renders them for logging.
 */
using UnityEngine;

namespace Planet.Tools.NGUIExtensions
{
    public class AnchorAbsolute
    {
        /// <summary>
        /// The relative array is read by index as left, right, bottom, top, so it must hold at
        /// least four entries or this throws.
        /// </summary>
        public AnchorAbsolute(Transform target, int leftAbsolute, int rightAbsolute, int bottomAbsolute, int topAbsolute, float[] relative)
        {
            LeftAbsolute = leftAbsolute;
            RightAbsolute = rightAbsolute;
            BottomAbsolute = bottomAbsolute;
            TopAbsolute = topAbsolute;
            LeftRelative = relative[0];
            RightRelative = relative[1];
            BottomRelative = relative[2];
            TopRelative = relative[3];
            Target = target;
        }

        public AnchorAbsolute(UIRect rect, int leftAbsolute, int rightAbsolute, int bottomAbsolute, int topAbsolute, float[] relative)
            : this(rect.cachedTransform, leftAbsolute, rightAbsolute, bottomAbsolute, topAbsolute, relative)
        {
        }

        /// <summary>
        /// Only the left anchor's target is kept, as Target, and the other sides' targets are not
        /// read here. The absolute and relative values are taken from each side's own anchor.
        /// </summary>
        public AnchorAbsolute(UIRect rect)
        {
            LeftAbsolute = rect.leftAnchor.absolute;
            RightAbsolute = rect.rightAnchor.absolute;
            BottomAbsolute = rect.bottomAnchor.absolute;
            TopAbsolute = rect.topAnchor.absolute;
            Target = rect.leftAnchor.target;
            LeftRelative = rect.leftAnchor.relative;
            RightRelative = rect.rightAnchor.relative;
            BottomRelative = rect.bottomAnchor.relative;
            TopRelative = rect.topAnchor.relative;
        }


        /// <summary>
        /// A relative of 0 prints as left or bottom and 1 prints as right or top. Any other value,
        /// such as 0.25, prints as center, and a missing target prints as "null".
        /// </summary>
        public override string ToString()
        {
            string str = "null";
            if (Target != null)
                str = Target.name;

            return $"{str} - {LeftAbsolute},{RightAbsolute},{BottomAbsolute},{TopAbsolute}:" +
                   $"{("Left to " + (LeftRelative == .0f ? "left" : LeftRelative == 1f ? "right" : "center"))}," +
                   $"{(" Right to " + (RightRelative == .0f ? "left" : RightRelative == 1f ? "right" : "center"))}," +
                   $"{(" Bottom to " + (BottomRelative == .0f ? "bottom" : BottomRelative == 1f ? "top" : "center"))}," +
                   $"{(" Top to " + (TopRelative == .0f ? "bottom" : TopRelative == 1f ? "top" : "center"))}";
        }

        public float LeftRelative { get; set; }

        public float RightRelative { get; set; }

        public float TopRelative { get; set; }

        /// <summary>
        /// Builds a fresh array on every read, so writing into the returned array does not change
        /// the properties.
        /// </summary>
        public float[] Relative => new[] {LeftRelative, RightRelative, BottomRelative, TopRelative};

        /// <summary>
        /// Copies through the Relative array, which keeps the left, right, bottom, top order that
        /// the main constructor expects.
        /// </summary>
        public AnchorAbsolute(AnchorAbsolute orig) : this(orig.Target, orig.LeftAbsolute, orig.RightAbsolute,
            orig.BottomAbsolute,
            orig.TopAbsolute, orig.Relative)
        {
        }

        int[] _absolute;

        public int[] Absolute
        {
            get
            {
                // The array is built on the first read and the same array is returned after that.
                return _absolute ?? (_absolute = new[] { LeftAbsolute, RightAbsolute, BottomAbsolute, TopAbsolute });
            }
        }

        public int BottomAbsolute { get; set; }
        public int LeftAbsolute { get; set; }
        public int RightAbsolute { get; set; }
        public int TopAbsolute { get; set; }

        public Transform Target { get; set; }

        public float BottomRelative { get; set; }
    }
}
