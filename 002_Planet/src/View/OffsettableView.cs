/*
 * Applies a vertical offset to anchored widgets that subclasses supply, and remembers the last
 * offset and direction in Offset.
 */
using System.Collections.Generic;
using Planet.Ads;
using Planet.Service.Localization;
using Planet.Tools;
using Planet.Tools.NGUIExtensions;
using Zenjector;
using Zenjector.Impl;


namespace Planet.View {
    public abstract class OffsettableView : InteractableView, IOffsettableView {
        private List<OriginalAnchor> _originalAnchors;

        protected Couple<int, OffsetDirection> Offset { get; private set; }

        protected OffsettableView(TestableGameObject obj, ILocalizationService localizationService) : base(obj, localizationService) {
            Offset = new Couple<int, OffsetDirection>();
        }

        public virtual void SetOffset(int offset, OffsetDirection offsetDirection) {
            // A None direction is ignored and does not overwrite the stored offset.
            if (offsetDirection == OffsetDirection.None) {
                return;
            }

            Offset.Set(offset, offsetDirection);

            // Anchors are requested once and cached, so later calls reuse the list built for the
            // first direction. A null result is not cached, and GetOriginalAnchors is asked again
            // on the next call.
            if ((_originalAnchors ?? (_originalAnchors = GetOriginalAnchors(offsetDirection))) == null) {
                return;
            }

            foreach (OriginalAnchor originalAnchor in _originalAnchors) {
                originalAnchor.Widget.SetVerticalOffset(originalAnchor.OriginalAnchors, offset,
                                                        originalAnchor.OnlyDirectionAnchor, offsetDirection);
            }
        }

        protected abstract List<OriginalAnchor> GetOriginalAnchors(OffsetDirection offsetDirection);
    }
}
