/*
 * Drives the local player's movement on each time-controller tick. It zeroes tiny motion, applies
 * jumping, descending and water push, then updates Motion with one of three models (liquid,
 * elytra, or ground and air with optional ladder handling) and raises MoveEntity.
 * CheckPositionChange then compares the feet position, yaw and body contacts with what was last
 * reported, and when enough has changed it raises TransformChanged with a PlayerMove. On each
 * Unity frame the body transform turns toward the camera yaw. Ticks do nothing until Initialize
 * runs, and Remove or Release unsubscribe both handlers.
 */
using System;
using System.Collections.Generic;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Block.Material;
using Planet.Model.Network.Multiplayer;
using Planet.Model.Options;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;
using protocol;

namespace Planet.View.Entity
{
  public class PlayerMoveComponent : IPlayerMoveComponent, IReleasable
  {
    private const float BodyTurnTime = 0.25f;
    /// <summary>
    /// Compared against DateTime.Now.Ticks (wall clock, 100 ns units), not against the server time
    /// used for move reports.
    /// </summary>
    private const long MinDelayBetweenStepSound = 2500000; // 0.25s in ticks = 2500000

    private readonly Planet.Model.Entity.IPlayer _player;
    private readonly ISetupProtocolSettings _protocolSettings;
    private readonly IToolsService _toolsService;
    private readonly IUnityEventService _unityEventService;
    private readonly IWaterPush _waterPush;

    private ITransform _body;
    private ITransform _camera;

    private bool _isGrounded;
    private bool _isInitialized;
    private bool _isLanding;
    private int _jumpTicks;

    private long _lastCheckPositionChangeTime;
    private long _lastMoveSentTime;
    private long _lastPlayStepSoundTick;
    private Vector3 _lastSentPosition;
    private float _lastSentRotationY;
    /// <summary>
    /// Server milliseconds spent moving since the last sent PlayerMove; it is reset to zero after
    /// each send.
    /// </summary>
    private int _moveDurationMilliseconds;
    /// <summary>
    /// Set once a JUMPING move has been reported, so continued rising is not reported as another
    /// jump until landing, a jump impulse or another movement type clears it.
    /// </summary>
    private bool _sendingJumpMovement;
    private float _turnBodyTime;

    /// <summary>
    /// Both handlers are subscribed here, but they do nothing until Initialize has set the camera
    /// and body transforms and the initialized flag.
    /// </summary>
    public PlayerMoveComponent(Planet.Model.Entity.IPlayer player, IUnityEventService unityEventService, IToolsService toolsService, IWaterPush waterPush)
    {
      _player = player;
      _isGrounded = true;
      _unityEventService = unityEventService;
      _toolsService = toolsService;
      _protocolSettings = toolsService.SetupProtocolSettings;
      _waterPush = waterPush;

      _unityEventService.Update += UnityEventServiceOnUpdate;
      _toolsService.TimeController.Tick += TimeControllerOnTick;
    }

    public event Action Jumped;
    public event Action<UnityEngine.Vector3> MoveEntity;
    public event Action<BlockMaterial> PlayStepSound;
    public event Action<PlayerMove> TransformChanged;

    /// <summary>
    /// The last sent position is the bottom centre of the bounding box, so half the height is
    /// added; with Height 1.8 the result is 0.9 above the reported feet.
    /// </summary>
    public Vector3 LastCenterPosition
    {
      get { return _lastSentPosition + new Vector3(0f, _player.Height * 0.5f, 0f); }
    }

    public void CheckPositionChange ()
    {
      if (!_isInitialized)
      {
        return;
      }
      var position = new Vector3(_player.BoundingBox.center.x, _player.BoundingBox.min.y, _player.BoundingBox.center.z);
      var yaw = _player.Rotation.y;
      var pitch = _player.Rotation.x;

      // Landing becomes true on the first check where the player is grounded after being airborne,
      // and stays true while grounded until a move is sent and clears it.
      _isLanding = _player.IsGrounded && (!_isGrounded || _isLanding);
      _isGrounded = _player.IsGrounded;

      var changedBlock = Vector3i.Unity2MapPosition(_lastSentPosition) != Vector3i.Unity2MapPosition(position);
      _player.UpdateBodyContactsData(changedBlock);
      // Only the six even bits (0, 2, 4, 6, 8, 10) survive the mask; each is set if that bit is
      // set in the current contact data, or if the odd bit just above it differs from the last
      // sent data, since the XOR is shifted down by one.
      var updatedBodyContacts = (short)(((short)((_player.LastSentBodyContacts ^ _player.BodyContactsData) >> 1) | _player.BodyContactsData) & 0b10101010101);
      var containersUpdated = updatedBodyContacts != 0;

      // Yaw changes under 0.05 are ignored so tiny camera jitter alone does not count as movement.
      var movementUpdated = !_lastSentPosition.EqualTo(position) || MathU.Abs(yaw - _lastSentRotationY) >= 0.05f || _isLanding;

      long now = _toolsService.TimeController.ServerTimeMilliseconds;
      if (movementUpdated)
      {
        // Elapsed time is only accumulated on checks where something moved; for example, three
        // moving checks 50 ms apart add 150 ms.
        _moveDurationMilliseconds += (int)(now - _lastCheckPositionChangeTime);
        CheckPlayStepSound();
      }
      _lastCheckPositionChangeTime = now;

      // Ordinary movement is throttled by MinTimeBetweenMoveActionMilliseconds, but contact
      // changes and landing are sent at once regardless of the interval.
      if (now - _lastMoveSentTime >= _player.MinTimeBetweenMoveActionMilliseconds && _moveDurationMilliseconds > 0 || containersUpdated || _isLanding)
      {
        _lastMoveSentTime = now;

        if (_isLanding)
        {
          _sendingJumpMovement = false;
        }

        // The first matching case wins: elytra, then sneaking, then liquid, then rising by more
        // than 0.05, then walking on ground or ladder; otherwise it stays NONE.
        pMovementType? movementType = pMovementType.NONE;
        if (_player.IsElytraActivated)
        {
          movementType = pMovementType.ELYTRING;
        }
        else if (_player.IsSneaking)
        {
          movementType = pMovementType.SNEAKING;
        }
        else if (_player.IsInWater || _player.IsInLava)
        {
          movementType = pMovementType.FLYING;
        }
        else if (_lastSentPosition.y + 0.05f < position.y && !_player.IsOnLadderOrOnVines && !_sendingJumpMovement)
        {
          // Rising over these two block ids is reported as walking, not as a jump.
          if (_player.GetBlockStandingOn().Id == 44 || _player.GetBlockStandingOn().Id == 126)
          {
            movementType = pMovementType.WALKING;
          }
          else
          {
            movementType = pMovementType.JUMPING;
            _sendingJumpMovement = true;
          }
        }
        else if (!_lastSentPosition.EqualTo(position) && (_player.IsGrounded || _player.IsOnLadderOrOnVines))
        {
          movementType = pMovementType.WALKING;
        }
        // Any reported type other than NONE or JUMPING re-arms jump reporting.
        if (movementType != pMovementType.NONE && movementType != pMovementType.JUMPING)
        {
          _sendingJumpMovement = false;
        }

        // Without a loaded chunk nothing is sent and the last sent position is kept, so the
        // accumulated duration and the landing flag carry over to the next check.
        if (!_player.Map.IsChunkPresent(_player.ChunkPosition))
        {
          return;
        }

        _lastSentRotationY = yaw;
        // The feet height is kept between 0 and the top of the chunk minus the player's height,
        // less a small margin so the head stays below the chunk top.
        position.Set(
            position.x,
            MathU.Clamp(position.y, 0f, Chunk.SIZE_Y - _player.Height - 0.001f),
            position.z);
        
        var move = new PlayerMove
                   {
                     MoveData = new EntityMove(position, new Vector2(pitch, yaw), _lastMoveSentTime, _moveDurationMilliseconds),
                     ChangedBlock = changedBlock,
                     FallHeight = _player.MovingEntityComponent.LastFallDistanceOneTimeValue,
                     MovementType = movementType
                   };

        OnTransformChanged(move);

        _lastSentPosition = position;
        _moveDurationMilliseconds = 0;
        _isLanding = false;
      }
    }

    /// <summary>
    /// Both timestamps start at the current server time so the first report does not count time
    /// from before initialization.
    /// </summary>
    public void Initialize(ITransform camera, ITransform body)
    {
      _camera = camera;
      _body = body;

      _lastMoveSentTime = _toolsService.TimeController.ServerTimeMilliseconds;
      _lastCheckPositionChangeTime = _toolsService.TimeController.ServerTimeMilliseconds;
      _lastSentPosition = _player.Position;
      _lastSentRotationY = _player.Rotation.y;

      // Gravity is applied once here as a starting downward acceleration.
      if (_player.IsGravity)
      {
        _player.Motion += new Vector3(0f, _protocolSettings.GravityAcceleration, 0f);
      }

      _isInitialized = true;
    }

    public void PlayerOnDamaged ()
    {
    }

    public void Remove ()
    {
      _isInitialized = false;
      _toolsService.TimeController.Tick -= TimeControllerOnTick;
      _unityEventService.Update -= UnityEventServiceOnUpdate;
    }

    /// <summary>
    /// Clears all subscribers and unsubscribes both handlers; no further releasables are returned.
    /// </summary>
    public IList<IReleasable> Release()
    {
      Jumped = null;
      MoveEntity = null;
      PlayStepSound = null;
      TransformChanged = null;

      _unityEventService.Update -= UnityEventServiceOnUpdate;
      _toolsService.TimeController.Tick -= TimeControllerOnTick;

      return null;
    }

    private void TimeControllerOnTick ()
    {
      if (!_player.Enabled || !_isInitialized)
      {
        return;
      }
      if (_jumpTicks > 0)
      {
        _jumpTicks--;
      }
      // Motion components under 0.005 in magnitude are snapped to zero so slow drift ends.
      var x = MathU.Abs(_player.Motion.x) < 0.005f ? 0f : _player.Motion.x;
      var y = MathU.Abs(_player.Motion.y) < 0.005f ? 0f : _player.Motion.y;
      var z = MathU.Abs(_player.Motion.z) < 0.005f ? 0f : _player.Motion.z;
      _player.Motion = new Vector3(x, y, z);

      if (_player.IsJumping)
      {
        // Holding jump in liquid swims upward: 0.01 per tick in water with the head out, 0.04
        // otherwise.
        if ((_player.IsInWater || _player.IsInLava) && !_player.IsCollidedHorizontally)
        {
          _player.Motion = new Vector3(_player.Motion.x, _player.Motion.y + (_player.IsInWater && !_player.IsHeadInWater ? 0.01f : 0.04f), _player.Motion.z);
        }
        else
        {
          // A grounded jump needs the 10-tick cooldown to have run out; in water with the head out
          // no cooldown is needed.
          var isJumpCase = _player.IsGrounded && _jumpTicks == 0 || (_player.IsInWater && !_player.IsHeadInWater);
          // Without gravity, holding jump lifts the player every tick but does not raise Jumped.
          if (isJumpCase || !_player.IsGravity)
          {
            if (isJumpCase && _player.IsGravity)
            {
              OnJumped();
            }
            Jump();
            _jumpTicks = 10;
          }
        }
      }
      else
      {
        // Releasing jump clears the cooldown, so the next press can jump on the first grounded
        // tick.
        _jumpTicks = 0;
      }

      if (_player.IsGravity)
      {
        // Descending on command applies only without gravity and outside liquids, where it sets a
        // downward speed equal to the scaled jump velocity.
        _player.IsMoveDown = false;
      }
      if (_player.IsMoveDown && !_player.IsGravity && !_player.IsInLava && !_player.IsInWater)
      {
        _player.Motion = new Vector3(_player.Motion.x, -_player.JumpVelocity * Player.MaxWalkSpeedMultiplier, _player.Motion.z);
      }
      // The push's y component is added to the forward input and its x component to the strafe
      // input.
      var pushDelta = _waterPush.TryToPushByWater(0, 1, _player.Map, _player.Position3I, _player.Rotation.y);
      MoveEntityWithHeading(_player.MoveForward + pushDelta.y, _player.MoveStrafing + pushDelta.x);

      if (_player.CurrentAttackTicks > 0)
      {
        _player.CurrentAttackTicks--;
      }

      // The position check runs after the motion update, so each tick's report reflects that
      // tick's movement.
      CheckPositionChange();
    }

    private void UnityEventServiceOnUpdate ()
    {
      if (_body == null || _camera == null)
      {
        return;
      }
      if (MathU.Abs(_player.MoveForward) >= 0.01f && !_player.IsElytraActivated)
      {
        // Quaternion.Lerp clamps its fraction to 1, so after 0.25 s of forward movement the body
        // matches the camera; only the resulting yaw is applied.
        var slerp = Quaternion.Lerp(_body.Rotation, _camera.Rotation, _turnBodyTime / BodyTurnTime);
        _body.Rotation = Quaternion.AngleAxis(slerp.eulerAngles.y, Vector3.up);
        _turnBodyTime += Time.deltaTime;
      }
      else
      {
        // Stopping or gliding resets the turn timer, so the next turn starts slowly again.
        _turnBodyTime = 0f;
      }
    }

    private void CheckPlayStepSound ()
    {
      if (!_player.IsSneaking && _player.IsGrounded)
      {
        // Squared-speed thresholds: 0.01 (speed 0.1) normally, 0.001 in water, and 0.008 while a
        // range weapon is charging.
        if (_player.Motion.sqrMagnitude > 0.01f || (_player.IsInWater && _player.Motion.sqrMagnitude > 0.001f) || (_player.RangeWeaponIsCharging && _player.Motion.sqrMagnitude > 0.008f))
        {
          if (_player.IsGravity)
          {
            if (DateTime.Now.Ticks - _lastPlayStepSoundTick >= MinDelayBetweenStepSound)
            {
              var blockStandingOn = _player.GetBlockStandingOn();

              if (_player.IsInWater)
              {
                // In water the sound comes from the block at the player's own position, not the
                // block below.
                blockStandingOn = _player.Map.GetBlockData(_player.Position3I);
              }

              // No sound and no timestamp update for stub or empty blocks, so the next qualifying
              // tick tries again.
              if (blockStandingOn.IsStub || blockStandingOn.IsEmpty)
              {
                return;
              }

              OnPlayStepSound(_player.Map.GetBlock((int)blockStandingOn.Id).Material);
              _lastPlayStepSoundTick = DateTime.Now.Ticks;
            }
          }
        }
      }
    }

    /// <summary>
    /// Scales land movement by 0.162771356 divided by slipperiness cubed; at the default 0.546 the
    /// cube is almost exactly 0.16277, so the factor is about 1, while block slipperiness 0.98
    /// gives 0.8918 and a factor of about 0.23.
    /// </summary>
    private float GetMovementFactor ()
    {
      var slipperiness = GetSlipperiness();
      var movementFactor = 0.162771356f / (slipperiness * slipperiness * slipperiness);
      return _player.LandMovementFactor * movementFactor;
    }

    /// <summary>
    /// Airborne players use 0.546; grounded players use the slipperiness of the block just under
    /// the feet times 0.91, so block slipperiness 0.6 also gives 0.546.
    /// </summary>
    private float GetSlipperiness ()
    {
      var slipperiness = 0.546f;
      if (_player.IsGrounded)
      {
        slipperiness = 0.546f;
        var blockData = _player.Map.GetBlock(
          MathU.FastFloor(_player.Position.x),
          MathU.FastFloor(_player.BoundingBox.min.y) - 1,
          MathU.FastFloor(_player.Position.z));
        if (blockData != null)
        {
          slipperiness = blockData.Slipperiness * 0.91f;
        }
      }
      return slipperiness;
    }

    /// <summary>
    /// Returns true only when the offset box overlaps no solid block and no liquid.
    /// </summary>
    private bool IsOffsetPositionInLiquid (float x, float y, float z)
    {
      var bounds = _player.BoundingBox.GetOffsetBoundingBox(x, y, z);
      return !_player.Map.CollidedWithBlocks(bounds) && !_player.Map.IsAnyLiquid(bounds);
    }

    private void Jump ()
    {
      _sendingJumpMovement = false;
      // Also clears the jump-report flag so the coming rise is reported as a new JUMPING move.
      _player.Motion = new Vector3(_player.Motion.x, _player.JumpVelocity * Player.MaxWalkSpeedMultiplier, _player.Motion.z);
    }

    private void MoveEntityWithHeading (float forward, float strafe)
    {
      var isInWater = _player.IsInWater;
      var isInLava = _player.IsInLava;

      if (isInWater || isInLava)
      {
        ProcessMovementInFluids(forward, strafe, isInWater);
        return;
      }

      if (_player.IsElytraActivated)
      {
        ProcessElytraMovement();
        return;
      }

      // Input is added before the ladder clamp and gravity, so both act on the new motion before
      // MoveEntity is raised.
      MoveFlying(forward, strafe, GetMovementFactor());
      var slipperiness = GetSlipperiness();

      if (_player.IsOnLadderOrOnVines)
      {
        ProcessMotionOnLadderOrVines();
      }
      if (_player.IsGravity)
      {
        _player.Motion += new Vector3(0f, _protocolSettings.GravityAcceleration, 0f);
      }
      OnMoveEntity(_player.Motion);

      // Without gravity and without input the factor becomes 0, so a flying player stops at once
      // after this move.
      if (MathU.Approximately(forward, 0f, 1e-06f) && MathU.Approximately(strafe, 0f, 1e-06f) && !_player.IsGravity)
      {
        slipperiness = 0f;
      }
      // Friction scales horizontal motion every tick, but vertical motion only when gravity is
      // off.
      _player.Motion = new Vector3(_player.Motion.x * slipperiness, _player.IsGravity ? _player.Motion.y : _player.Motion.y * slipperiness, _player.Motion.z * slipperiness);
    }

    private void MoveFlying (float forward, float strafe, float coof)
    {
      // Input whose length is under 0.01 is ignored; longer input is scaled down only when its
      // length exceeds 1, so diagonal input (1, 1) of length 1.414 gets each component multiplied
      // by coof / 1.414.
      float distanceSqr = forward * forward + strafe * strafe;
      if (distanceSqr < 1e-4f)
      {
        return;
      }

      distanceSqr = MathU.Sqrt(distanceSqr);
      if (distanceSqr < 1f)
      {
        distanceSqr = 1f;
      }

      distanceSqr = coof / distanceSqr;
      forward *= distanceSqr;
      strafe *= distanceSqr;

      if (_player.IsGravity)
      {
        // Degrees-to-radians factor; at camera yaw 0 the delta is (-strafe, 0, forward), matching
        // the vector built for the non-gravity path.
        const float angleConst = 0.01745329f;
        var rad = angleConst * _camera.Rotation.eulerAngles.y;
        var sin = MathU.Sin(rad);
        var cos = MathU.Cos(rad);
        var delta = new Vector3(
          forward * sin - strafe * cos,
          0f,
          strafe * sin + forward * cos);
        _player.Motion += delta;
        return;
      }

      var movementForward = new Vector3(-strafe, 0f, forward);
      Quaternion rot;
      // In horizontal mode only the camera yaw is used; otherwise the full camera rotation also
      // tilts movement up or down with the view.
      if (_player.HorizontalMovementMode)
      {
        rot = Quaternion.Euler(0f, _camera.Rotation.eulerAngles.y, 0f);
      }
      else
      {
        rot = _camera.Rotation;
      }
      var motion = rot * movementForward;
      _player.Motion += motion;
    }

    private void OnJumped ()
    {
      // Copying the delegate first keeps the null check and the call on the same subscriber list.
      var handler = Jumped;
      if (handler != null)
      {
        handler();
      }
    }

    private void OnMoveEntity (Vector3 motion)
    {
      var handler = MoveEntity;
      if (handler != null)
      {
        handler(motion);
      }
    }

    private void OnPlayStepSound (BlockMaterial material)
    {
      var handler = PlayStepSound;
      if (handler != null)
      {
        handler(material);
      }
    }

    private void OnTransformChanged (PlayerMove move)
    {
      var handler = TransformChanged;
      if (handler != null)
      {
        handler(move);
      }
    }

    private void ProcessElytraMovement ()
    {
      // Fall distance is held at 1 unless the player is dropping faster than 0.5 per tick.
      if (_player.Motion.y > -0.5f)
      {
        _player.MovingEntityComponent.FallDistance = 1f;
      }
      var viewVector = _camera.Forward;
      var pitch = MathU.DeltaAngle(0f, _player.Rotation.x) * 0.01745329f;
      var horizontalViewVectorMagnitude = viewVector.ToV2ByAxis(Vector3.up).magnitude;
      var horizontalMotionMagnitude = _player.Motion.ToV2ByAxis(Vector3.up).magnitude;
      var value = MathU.Cos(pitch);
      // Lift is cos squared of pitch, reduced when the view vector is shorter than 0.4; level
      // flight gives value 1 and a net vertical change of -0.08 + 0.06 = -0.02 per tick.
      value = value * value * MathU.Min(1f, viewVector.magnitude / 0.4f);
      _player.Motion = new Vector3(_player.Motion.x, _player.Motion.y + -0.08f + value * 0.06f, _player.Motion.z);
      if (_player.Motion.y < 0f && horizontalViewVectorMagnitude > 0f)
      {
        // While descending, a tenth of the downward speed, weighted by lift, is turned into speed
        // along the horizontal view direction and taken off the descent.
        var horizontalDelta = _player.Motion.y * -0.1f * value;
        _player.Motion += new Vector3(viewVector.x * horizontalDelta / horizontalViewVectorMagnitude, horizontalDelta, viewVector.z * horizontalDelta / horizontalViewVectorMagnitude);
      }
      if (pitch < 0f)
      {
        // A negative pitch trades horizontal speed for vertical, adding 3.2 times the horizontal
        // amount upward.
        var horizontalDelta = horizontalMotionMagnitude * -MathU.Sin(pitch) * 0.04f;
        _player.Motion += new Vector3(-viewVector.x * horizontalDelta / horizontalViewVectorMagnitude, horizontalDelta * 3.2f, -viewVector.z * horizontalDelta / horizontalViewVectorMagnitude);
      }
      if (horizontalViewVectorMagnitude > 0f)
      {
        // Horizontal motion is steered 10% per tick toward the view direction while keeping the
        // horizontal speed measured before these changes.
        _player.Motion += new Vector3(
          ((viewVector.x / horizontalViewVectorMagnitude * horizontalMotionMagnitude) - _player.Motion.x) * 0.1f,
          0f,
          ((viewVector.z / horizontalViewVectorMagnitude * horizontalMotionMagnitude) - _player.Motion.z) * 0.1f);
      }
      _player.Motion = new Vector3(_player.Motion.x * 0.99f, _player.Motion.y * 0.98f, _player.Motion.z * 0.99f);
      OnMoveEntity(_player.Motion);
      if (_player.IsCollidedHorizontally)
      {
        // Hitting a wall while gliding records a fall of ten times the horizontal speed minus 3;
        // speed 0.5 gives 2, and speeds of 0.3 or less record nothing.
        var newFallDistance = (_player.NextPosition - _player.Position).ToV2ByAxis(Vector3.up).magnitude * 10f - 3f;
        if (newFallDistance > 0f)
        {
          _player.MovingEntityComponent.SetLastFallDistance(newFallDistance);
        }
      }
    }

    private void ProcessMotionOnLadderOrVines ()
    {
      var motionX = MathU.Clamp(_player.Motion.x, -0.15f, 0.15f);
      var motionZ = MathU.Clamp(_player.Motion.z, -0.15f, 0.15f);

      var motionY = _player.Motion.y;
      // Climbing resets the fall distance and caps descent at 0.15 per tick.
      _player.MovingEntityComponent.FallDistance = 0f;
      if (_player.Motion.y < -0.15f)
      {
        motionY = -0.15f;
      }
      // Sneaking on a ladder or vines stops any descent.
      if (_player.IsSneaking && _player.Motion.y < 0f)
      {
        motionY = 0f;
      }
      if (!_player.IsGrounded)
      {
        motionX *= 0.5f;
        motionZ *= 0.5f;
      }
      var finalMotion = new Vector3(motionX, motionY, motionZ);
      _player.Motion = finalMotion;

      if (_player.IsCollidedHorizontally)
      {
        // Pushing against a wall while on a ladder or vines climbs at 0.2 per tick.
        _player.Motion = new Vector3(_player.Motion.x, 0.2f, _player.Motion.z);
      }
    }

    /// <summary>
    /// The caller passes the forward input first and it is forwarded unchanged to MoveFlying, so
    /// the first parameter carries the forward input despite its name.
    /// </summary>
    private void ProcessMovementInFluids (float strafe, float forward, bool isInWater)
    {
      var posY = _player.Position.y;
      MoveFlying(strafe, forward, 0.02f);
      OnMoveEntity(_player.Motion);
      // Water damps motion to 80% per tick and lava to 50%.
      _player.Motion *= isInWater ? 0.8f : 0.5f;
      if (_player.IsGravity)
      {
        // With gravity, moving forward while the block above the player's cell is water rises 0.02
        // per tick; any other case sinks 0.02.
        if (!MathU.Approximately(strafe, 0f, 1e-06f) && MathU.Sign(strafe) > 0f && _player.Map.GetBlockMaterial(_player.Position3I.X, _player.Position3I.Y + 1, _player.Position3I.Z) == BlockMaterial.Water)
        {
          _player.Motion = new Vector3(_player.Motion.x, _player.Motion.y + 0.02f, _player.Motion.z);
        }
        else
        {
          _player.Motion = new Vector3(_player.Motion.x, _player.Motion.y - 0.02f, _player.Motion.z);
        }
      }
      else if (_player.IsMoveDown)
      {
        _player.Motion = new Vector3(_player.Motion.x, _player.Motion.y - 0.02f, _player.Motion.z);
      }
      // The vertical offset adds back any height change since the method began, which MoveEntity
      // handlers may cause; if the raised box is clear of blocks and liquid, the player is pushed
      // up at 0.3 to climb out.
      if (_player.IsCollidedHorizontally && IsOffsetPositionInLiquid(_player.Motion.x, _player.Motion.y + 0.6f - _player.Position.y + posY, _player.Motion.z))
      {
        _player.Motion = new Vector3(_player.Motion.x, 0.3f, _player.Motion.z);
      }
    }
  }
}
