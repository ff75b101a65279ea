/*
 * Contract for the player's camera view. Init supplies the camera, its transform, position and
 * rotation tweens, and the game type. After that, the view handles looking, twitching,
 * third-camera distance, per-frame updates, and interaction checks that use a ray from the head
 * and an interaction length.
 */
using Planet.Enums;
using Planet.Enums.View;
using Planet.View.Entity;
using UnityEngine;
using Zenjector.Interface;

public interface IPlayerCameraView : IReleasable
{
	Camera Camera
	{
		get;
	}

	ITransform CameraObj
	{
		get;
	}

	float HighlightSize
	{
		get;
	}

	float InteractionLength
	{
		get;
	}

	bool IsCameraAnimated
	{
		get; set;
	}

	bool IsCameraTwitched
	{
		get; set;
	}

	bool IsInit
	{
		get;
	}

	PlayerViewMode ViewMode
	{
		get;
	}

	bool CanInteract(Vector3 position);

	Ray GetRayFromHead(Vector3 position);

	void Init(Camera camera, ITransform cameraObj, TweenPosition tweenCamera, TweenRotation tweenRotationCamera, GameType gameType);

	void Look(Vector3 rotation);

	void Reset();

	void SetPlayerBody(IPlayerBody playerBody);

	void SetThirdCameraDistance(int value);

	void TwitchCamera();

	void Update();
}
