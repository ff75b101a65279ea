/*
 * Drives the first-person camera: it sets ViewMode to first person when constructed, keeps the
 * camera object at a fixed head height, and applies look and reset rotations directly as the
 * camera object's local rotation. Camera animation is read and written through the loop style of
 * the position tween. Twitching is whether the rotation tween is enabled.
 */
namespace Planet.View.Entity
{
    using Planet.Controller;
    using Planet.Enums;
    using Planet.Enums.View;
    using Planet.Model.Entity;
    using Planet.Service.Tools;
    using UnityEngine;
    using Zenjector.Interface;

    public class FPCameraView : PlayerCameraView
    {
        private const float HeadHeight = 1.6f;

        /// <summary>
        /// This is recomputed on each access and always gives (0, 1.6, 0) in the camera object's
        /// parent space.
        /// </summary>
        private Vector3 CameraContainerPosition => Vector3.up * HeadHeight;

        public override float HighlightSize => 0.01f;

        public override float InteractionLength => ToolsService.SetupProtocolSettings.InteractionDistance;

        public override bool IsCameraAnimated
        {
            // Animated means looping, so a tween that is enabled but set to play once reads as not
            // animated.
            get => TweenPositionCamera.style == UITweener.Style.Loop;

            set
            {
                // Turning animation off leaves the tween enabled and only switches its style to
                // play once.
                if (value)
                {
                    TweenPositionCamera.enabled = true;
                }

                TweenPositionCamera.style = value ? UITweener.Style.Loop : UITweener.Style.Once;
            }
        }

        public override bool IsCameraTwitched
        {
            get => TweenRotationCamera.enabled;
            set => TweenRotationCamera.enabled = value;
        }

        public FPCameraView(IPlayer player, IThreadController threadController, IToolsService toolsService)
            : base(player, threadController, toolsService)
        {
            ViewMode = PlayerViewMode.FirstPersonMode;
        }

        public override bool CanInteract(Vector3 position)
        {
            // No distance check is made here, so every position counts as reachable in first
            // person.
            return true;
        }

        public override Ray GetRayFromHead(Vector3 position)
        {
            // The argument is read as a screen point, so callers pass screen coordinates and not a
            // world position.
            return Camera.ScreenPointToRay(position);
        }

        public override void Init(
            Camera camera,
            ITransform cameraObj,
            TweenPosition tweenCamera,
            TweenRotation tweenRotationCamera,
            GameType gameType)
        {
            base.Init(camera, cameraObj, tweenCamera, tweenRotationCamera, gameType);

            // This runs after base.Init, which receives the position tween that this setter reads.
            IsCameraAnimated = false;
        }

        public override void Look(Vector3 rotation)
        {
            CameraObj.LocalRotation = Quaternion.Euler(rotation);
            // The head-height position is reapplied on every look, so the camera object cannot
            // drift from it.
            CameraObj.LocalPosition = CameraContainerPosition;
        }

        public override void Reset()
        {
            // Reset may run before Init has supplied the camera object; in that case it does
            // nothing.
            if (CameraObj == null)
            {
                return;
            }
            
            CameraObj.LocalRotation = Quaternion.Euler(Player.Rotation);
            CameraObj.LocalPosition = CameraContainerPosition;

            // The base reset runs only after rotation and position have been taken from
            // Player.Rotation and head height.
            ResetCamera();
        }
    }
}
