/*
 * Extends the single-target anchor so that each side can point at its own transform. Left is an
 * alias for the base Target, while Right, Bottom and Top are stored separately. Constructors
 * accept per-side targets, one shared target, a UIRect's anchors or another instance, and the
 * absolute offsets default to zeros when they are omitted. ToString lists all four target names,
 * followed by the raw absolute and relative values.
 */
using UnityEngine;

namespace Planet.Tools.NGUIExtensions
{
    public class AnchorAdvanced : AnchorAbsolute
    {
        /// <summary>
        /// new int[4] gives a zero pixel offset on every side.
        /// </summary>
        public AnchorAdvanced(Transform leftTarget, Transform rightTarget, Transform bottomTarget, Transform topTarget, float[] relative)
            : this(leftTarget, rightTarget, bottomTarget, topTarget, new int[4], relative)
        {
            
        }

        /// <summary>
        /// Like relative, the absolute array is read as left, right, bottom, top and needs four
        /// entries.
        /// </summary>
        public AnchorAdvanced(Transform leftTarget, Transform rightTarget, Transform bottomTarget, Transform topTarget,
            int[] absolute, float[] relative)
            : base(leftTarget, absolute[0], absolute[1], absolute[2], absolute[3], relative)
        {
            Right = rightTarget;
            Bottom = bottomTarget;
            Top = topTarget;
        }

        public AnchorAdvanced(Transform target, int[] absolute, float[] relative)
            : this(target, absolute[0], absolute[1], absolute[2], absolute[3], relative)
        {
        }

        /// <summary>
        /// One target feeds all four sides: the base stores it as Target, which is Left, and the
        /// three other sides are set to it here.
        /// </summary>
        public AnchorAdvanced(Transform target, int leftAbsolute, int rightAbsolute, int bottomAbsolute, int topAbsolute, float[] relative)
            : base(target, leftAbsolute, rightAbsolute, bottomAbsolute, topAbsolute, relative)
            {
                Right = target;
                Bottom = target;
                Top = target;
            }

        public AnchorAdvanced(UIRect rect, int leftAbsolute, int rightAbsolute, int bottomAbsolute, int topAbsolute,
            float[] relative)
            : base(rect, leftAbsolute, rightAbsolute, bottomAbsolute, topAbsolute, relative)
        {
        }

        /// <summary>
        /// The base constructor has already taken the left anchor's target, so this fills in each
        /// other side from its own anchor.
        /// </summary>
        public AnchorAdvanced(UIRect rect)
            : base(rect)
        {
            Right = rect.rightAnchor.target;
            Bottom = rect.bottomAnchor.target;
            Top = rect.topAnchor.target;
        }

        /// <summary>
        /// Passes Left, which reads the base Target, so the copy keeps all four targets as well as
        /// the offsets and factors.
        /// </summary>
        public AnchorAdvanced(AnchorAdvanced orig)
            : this(orig.Left, orig.Right, orig.Bottom, orig.Top, orig.Absolute, orig.Relative)
        {
        }

        public override string ToString()
        {
            string str2, str3, str4, str5;
            str2 = str3 = str4 = str5 = "null";
            if (Target != null) str2 = Target.name;
            if (Right != null) str3 = Right.name;
            if (Bottom != null) str4 = Bottom.name;
            if (Top != null) str5 = Top.name;
            return $"{str2},{str3},{str4},{str5} - Abs:[{LeftAbsolute},{RightAbsolute},{BottomAbsolute},{TopAbsolute}]" +
                   $" Rel:[{LeftRelative},{RightRelative},{BottomRelative},{TopRelative}]";
        }

        public Transform Bottom { get; set; }

        /// <summary>
        /// Backed by the base Target, so setting either one changes both.
        /// </summary>
        public Transform Left
        {
            get { return Target; }
            set { Target = value; }
        }

        public Transform Right { get; set; }

        public Transform Top { get; set; }
    }
}
