using System.Collections;
using Planet.Ads;
using UnityEngine;

namespace Planet.Tools.NGUIExtensions
{
    /// <summary>
    /// Helpers over NGUI widgets: reading and writing their anchors as one record, sizes as
    /// vectors, screen rects, work put off to the next frame, and conversion between screen pixels
    /// and NGUI pixels.
    /// </summary>
    public static class NGUIExtensions
    {
        /// <summary>
        /// Relative anchor positions in the order left, right, bottom, top: 0 is the target's left
        /// or bottom edge, 1 its right or top edge, 0.5 its centre. The names list the edges the
        /// sides are tied to.
        /// </summary>
        public static class AnchorRelative
        {
            public static readonly float[] Bottom = {0.5f, 0.5f, 0f, 0f};
            public static readonly float[] BottomLeft = {0f, 0f, 0f, 0f};
            public static readonly float[] BottomRight = {1f, 1f, 0f, 0f};
            public static readonly float[] LeftRightBottom = {0f, 1f, 0f, 0f};
            public static readonly float[] LeftRightCenter = {0f, 1f, 0.5f, 0.5f};
            public static readonly float[] LeftRightTop = {0f, 1f, 1f, 1f};
            public static readonly float[] LeftTopBottom = {0f, 0f, 0f, 1f};
            public static readonly float[] RightLeftBottomBottom = {1f, 0f, 0f, 0f};
            public static readonly float[] TopLeft = {0f, 0f, 1f, 1f};
            public static readonly float[] TopRight = {1f, 1f, 1f, 1f};
        }

        /// <summary>
        /// Moves the panel's view so the widget sits in its middle. Without animation the panel
        /// jumps there; the flags choose the axes to move on (both when neither is given).
        /// </summary>
        public static void Center(this UIScrollView scrollView, UIWidget widget, bool horizontal = true,
            bool vertical = true)
        {
            var panel = scrollView.panel;
            if (panel == null || widget == null)
                return;
            var panelTransform = panel.cachedTransform;
            var corners = panel.worldCorners;
            var panelCenter = (corners[0] + corners[2]) * 0.5f;
            var widgetCorners = widget.worldCorners;
            var widgetCenter = (widgetCorners[0] + widgetCorners[2]) * 0.5f;

            var offset = panelTransform.InverseTransformPoint(widgetCenter) -
                         panelTransform.InverseTransformPoint(panelCenter);
            if (!horizontal || !scrollView.canMoveHorizontally)
                offset.x = 0f;
            if (!vertical || !scrollView.canMoveVertically)
                offset.y = 0f;
            offset.z = 0f;

            scrollView.MoveRelative(-offset);
            scrollView.RestrictWithinBounds(true);
            scrollView.UpdateScrollbars(false);
        }

        public static void CenterDelayed(this UIScrollView scrollView, UIWidget widget, bool horizontal = true,
            bool vertical = true)
        {
            scrollView.StartCoroutine(AfterFrames(1, () => scrollView.Center(widget, horizontal, vertical)));
        }

        public static AnchorAbsolute GetAnchorsAbsolute(this UIRect rect)
        {
            return new AnchorAbsolute(rect);
        }

        public static AnchorAdvanced GetAnchorsAdvanced(this UIRect rect)
        {
            return new AnchorAdvanced(rect);
        }

        /// <summary>
        /// The widget's rect in screen pixels, from its bottom-left world corner.
        /// </summary>
        public static Rect GetRect(this UIWidget widget)
        {
            var corners = widget.worldCorners;
            var camera = widget.anchorCamera;
            Vector3 min = camera != null ? camera.WorldToScreenPoint(corners[0]) : corners[0];
            Vector3 max = camera != null ? camera.WorldToScreenPoint(corners[2]) : corners[2];
            return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
        }

        public static UIEventListener GetUIEventListener(this UIWidget widget)
        {
            return UIEventListener.Get(widget.gameObject);
        }

        /// <summary>
        /// Width and height; with includeScale they are multiplied by the widget's local scale.
        /// </summary>
        public static Vector2 GetVector2Scale(this UIWidget widget, bool includeScale = false)
        {
            var size = new Vector2(widget.width, widget.height);
            if (includeScale)
            {
                var scale = widget.cachedTransform.localScale;
                size = new Vector2(size.x * scale.x, size.y * scale.y);
            }
            return size;
        }

        /// <summary>
        /// The size the widget will have once its anchors are applied.
        /// </summary>
        public static Vector2 GetVector2WithAnchorsScale(this UIWidget widget)
        {
            widget.ResetAndUpdateAnchors();
            return widget.GetVector2Scale();
        }

        /// <summary>
        /// The widget's screen-pixel rect, its size multiplied by scale, centred on the widget.
        /// </summary>
        public static Rect GetWidgetRect(this UIWidget widget, float scale = 1f)
        {
            var camera = widget.anchorCamera;
            var position = widget.cachedTransform.position;
            Vector3 center = camera != null ? camera.WorldToScreenPoint(position) : position;
            var size = widget.GetVector2Scale() * scale;
            size = new Vector2(size.x.ToScreenPixels(), size.y.ToScreenPixels());
            return new Rect(center.x - size.x * 0.5f, center.y - size.y * 0.5f, size.x, size.y);
        }

        public static bool HasAnchors(this UIRect rect)
        {
            return rect.isAnchored;
        }

        /// <summary>
        /// Marks the panel for a rebuild on the next frame.
        /// </summary>
        public static void InvalidateDelayed(this UIPanel panel)
        {
            panel.StartCoroutine(AfterFrames(1, () => panel.Invalidate(true)));
        }

        public static void RemoveAnchors(this UIRect rect)
        {
            rect.leftAnchor.target = null;
            rect.rightAnchor.target = null;
            rect.bottomAnchor.target = null;
            rect.topAnchor.target = null;
            rect.ResetAnchors();
        }

        public static void ResetAndUpdateAnchors(this UIButtonAdv button)
        {
            foreach (var rect in button.GetComponentsInChildren<UIRect>())
            {
                rect.ResetAndUpdateAnchors();
            }
        }

        public static void ResetAndUpdateAnchorsDelayed(this UIRect rect)
        {
            rect.StartCoroutine(AfterFrames(1, rect.ResetAndUpdateAnchors));
        }

        /// <summary>
        /// On the next frame updates the anchors of the rect and of every rect below it.
        /// </summary>
        public static void ResetAndUpdateAnchorsRecursivelyDelayed(this UIRect rect)
        {
            rect.StartCoroutine(AfterFrames(1, () =>
            {
                foreach (var child in rect.GetComponentsInChildren<UIRect>())
                {
                    child.ResetAndUpdateAnchors();
                }
            }));
        }

        /// <summary>
        /// After the given number of frames puts the view back to its start and refreshes it.
        /// </summary>
        public static void ResetUpdateDelayed(this UIScrollView scrollView, int frames = 1)
        {
            scrollView.StartCoroutine(AfterFrames(frames, () =>
            {
                scrollView.ResetPosition();
                scrollView.UpdatePosition();
            }));
        }

        public static void SetAnchorAdvanced(this UIRect rect, AnchorAdvanced anchors)
        {
            rect.leftAnchor.Set(anchors.Left, anchors.LeftRelative, anchors.LeftAbsolute);
            rect.rightAnchor.Set(anchors.Right, anchors.RightRelative, anchors.RightAbsolute);
            rect.bottomAnchor.Set(anchors.Bottom, anchors.BottomRelative, anchors.BottomAbsolute);
            rect.topAnchor.Set(anchors.Top, anchors.TopRelative, anchors.TopAbsolute);
            rect.ResetAndUpdateAnchors();
        }

        /// <summary>
        /// Ties all four sides to one target with the recorded offsets and relative positions.
        /// </summary>
        public static void SetUnifiedAnchor(this UIRect rect, AnchorAbsolute anchors)
        {
            rect.SetUnifiedAnchor(anchors.Target, anchors.Absolute, anchors.Relative);
        }

        /// <summary>
        /// Stretches the rect over the whole target.
        /// </summary>
        public static void SetUnifiedAnchor(this UIRect rect, Transform target)
        {
            rect.SetUnifiedAnchor(target, new int[4], new[] {0f, 1f, 0f, 1f});
        }

        /// <summary>
        /// Ties all four sides to the target with new offsets; the relative positions stay as they
        /// are unless given.
        /// </summary>
        public static void SetUnifiedAnchor(this UIRect rect, Transform target, int leftAbsolute, int rightAbsolute,
            int bottomAbsolute, int topAbsolute, float[] relative = null)
        {
            relative = relative ?? new[]
            {
                rect.leftAnchor.relative, rect.rightAnchor.relative, rect.bottomAnchor.relative, rect.topAnchor.relative
            };
            rect.SetUnifiedAnchor(target, new[] {leftAbsolute, rightAbsolute, bottomAbsolute, topAbsolute}, relative);
        }

        /// <summary>
        /// Ties all four sides to the target with new offsets (left, right, bottom, top); the
        /// relative positions stay as they are.
        /// </summary>
        public static void SetUnifiedAnchor(this UIRect rect, Transform target, int[] absolute)
        {
            rect.SetUnifiedAnchor(target, absolute[0], absolute[1], absolute[2], absolute[3]);
        }

        /// <summary>
        /// absolute and relative are in the order left, right, bottom, top.
        /// </summary>
        public static void SetUnifiedAnchor(this UIRect rect, Transform target, int[] absolute, float[] relative)
        {
            rect.leftAnchor.Set(target, relative[0], absolute[0]);
            rect.rightAnchor.Set(target, relative[1], absolute[1]);
            rect.bottomAnchor.Set(target, relative[2], absolute[2]);
            rect.topAnchor.Set(target, relative[3], absolute[3]);
            rect.ResetAndUpdateAnchors();
        }

        public static void SetVector2Scale(this UIWidget widget, float width, float height)
        {
            widget.SetDimensions(Mathf.RoundToInt(width), Mathf.RoundToInt(height));
        }

        public static void SetVector2Scale(this UIWidget widget, Vector2 size)
        {
            widget.SetVector2Scale(size.x, size.y);
        }

        /// <summary>
        /// Shifts the widget from its original anchors by offset NGUI pixels away from a banner at
        /// the given edge: up for Bottom, down for Top; None restores the original anchors. With
        /// onlyDirectionAnchor only the side facing the banner moves, so the widget shrinks.
        /// </summary>
        public static void SetVerticalOffset(this UIWidget widget, AnchorAbsolute originalAnchors, int offset,
            bool onlyDirectionAnchor = false, OffsetDirection offsetDirection = OffsetDirection.Bottom)
        {
            int bottom = originalAnchors.BottomAbsolute;
            int top = originalAnchors.TopAbsolute;
            switch (offsetDirection)
            {
                case OffsetDirection.Bottom:
                    bottom += offset;
                    if (!onlyDirectionAnchor)
                        top += offset;
                    break;
                case OffsetDirection.Top:
                    top -= offset;
                    if (!onlyDirectionAnchor)
                        bottom -= offset;
                    break;
            }

            var advanced = originalAnchors as AnchorAdvanced;
            widget.leftAnchor.Set(originalAnchors.Target, originalAnchors.LeftRelative, originalAnchors.LeftAbsolute);
            widget.rightAnchor.Set(advanced != null ? advanced.Right : originalAnchors.Target,
                originalAnchors.RightRelative, originalAnchors.RightAbsolute);
            widget.bottomAnchor.Set(advanced != null ? advanced.Bottom : originalAnchors.Target,
                originalAnchors.BottomRelative, bottom);
            widget.topAnchor.Set(advanced != null ? advanced.Top : originalAnchors.Target,
                originalAnchors.TopRelative, top);
            widget.ResetAndUpdateAnchors();
        }

        /// <summary>
        /// Keeps the content where it is: drops the scroll momentum and any spring moving it.
        /// </summary>
        public static void StopScroll(this UIScrollView scrollView)
        {
            scrollView.currentMomentum = Vector3.zero;
            var spring = scrollView.GetComponent<SpringPanel>();
            if (spring != null)
            {
                spring.enabled = false;
            }
        }

        /// <summary>
        /// A movement on the screen given in screen pixels, in NGUI pixels.
        /// </summary>
        public static Vector2 ToNGUIDimensions(this Vector2 screenDelta)
        {
            return screenDelta * Tools.NGUIScreenRatio;
        }

        public static float ToNGUIPixels(this float screenPixels)
        {
            return screenPixels * Tools.NGUIScreenRatio;
        }

        public static int ToNGUIPixels(this int screenPixels)
        {
            return Mathf.RoundToInt(screenPixels * Tools.NGUIScreenRatio);
        }

        public static Vector2 ToNGUIPixels(this Vector2 screenPixels)
        {
            return screenPixels * Tools.NGUIScreenRatio;
        }

        public static float ToScreenPixels(this float nguiPixels)
        {
            return nguiPixels / Tools.NGUIScreenRatio;
        }

        public static float ToScreenPixels(this int nguiPixels)
        {
            return nguiPixels / Tools.NGUIScreenRatio;
        }

        private static IEnumerator AfterFrames(int frames, System.Action action)
        {
            for (int i = 0; i < frames; i++)
            {
                yield return null;
            }
            action();
        }
    }
}
