using Planet.Tools.NGUIExtensions;

namespace Planet.View {
    /// <summary>
    /// A widget with the anchors it had before any offset, so an offset is always applied from the
    /// original position and never adds up.
    /// </summary>
    public class OriginalAnchor {
        /// <summary>
        /// The anchors are read here, when the view first asks for them.
        /// </summary>
        /// <param name="widget">Widget to shift.</param>
        /// <param name="onlyDirectionAnchor">True shifts only the anchor on the offset's side.</param>
        public OriginalAnchor(UIWidget widget, bool onlyDirectionAnchor = false) {
            Widget = widget;
            OnlyDirectionAnchor = onlyDirectionAnchor;
            OriginalAnchors = widget.GetAnchorsAbsolute();
        }

        public bool OnlyDirectionAnchor { get; private set; }

        public AnchorAbsolute OriginalAnchors { get; private set; }

        public UIWidget Widget { get; private set; }
    }
}
