/*
 * Tracks a player's food points (HungerLevel), saturation and exhaustion, and turns them into
 * health changes. Activity methods add exhaustion; each time it passes 4.0 it resets and costs one
 * saturation point, or one food point once saturation is gone. Eating raises both levels, and
 * saturation never ends above HungerLevel. A handler on the time controller's Tick, tracked by
 * _isTick, acts every 80 ticks: it heals 1 when food is 17 or more and harms 1 when food is 0.
 * Health changes go out through ChangeHealth, and food changes go out as a player-updated event.
 * In peaceful mode the levels stay untouched and only the tick is started.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Model.Network.Protobuf.Event;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Network;
using Planet.Service.Singleplayer.Difficulty;
using Planet.Service.Tools;
using protocol;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Food
{

    public class SingleplayerHunger : BaseEntityComponent, ISingleplayerHunger
    {
        private readonly ISingleplayerFoodService _foodService;
        private readonly IGameDifficulty _gameDifficulty;
        private readonly IProcessEventService _processEventService;
        private readonly IToolsService _toolsService;
        /// <summary>
        /// Holds distance reported by Moved that has not been charged yet; Move charges it one unit
        /// at a time.
        /// </summary>
        private float _dist;
        private ISingleplayerPlayer _entity;
        private float _exhaustionLevel;
        private int _foodTickTimer;
        private bool _isTick;
        /// <summary>
        /// Mirrors whether TimeControllerOnTick is subscribed; most paths check it before adding or
        /// removing the handler.
        /// </summary>
        private int _saturationLevel;

        public SingleplayerHunger(IToolsService toolsService,
                                  IProcessEventService processEventService,
                                  ISingleplayerFoodService foodService,
                                  IGameDifficulty gameDifficulty )
        {
            _toolsService = toolsService;
            _foodService = foodService;
            _gameDifficulty = gameDifficulty;
            _processEventService = processEventService;
            HungerLevel = 20;
            _saturationLevel = 20;
        }

        #region Implementation of ISingleplayerHunger

        public event System.Action<int> ChangeHealth;

        public void Eat(int id)
        {
            if (_gameDifficulty.PeacefulMode)
            {
                if (!_isTick)
                {
                    _isTick = true;
                    _toolsService.TimeController.Tick += TimeControllerOnTick;
                }
                return;
            }

            // Stats are always looked up with metadata 0.
            var stat = _foodService.GetStat(id, 0);

            // Example: with food 18 and saturation 17, an item worth 4 food and 5 saturation gives
            // food 20 (22 clamped) and saturation 20 (22 clamped to the new food level).
            HungerLevel = (short) UnityEngine.MathU.Clamp(HungerLevel + stat.FoodLevel, 0, 20);
            _saturationLevel = (int)
                               UnityEngine.MathU.Clamp(_saturationLevel + stat.SaturationLevel, 0,
                                                        HungerLevel);
            {
                // Food from 1 to 16 stops regeneration; reaching 17 or more while injured starts
                // it with a fresh timer. Initialize must already have set _entity.
                if (_isTick && (HungerLevel > 0 && HungerLevel < 17))
                {
                    _isTick = false;
                    _toolsService.TimeController.Tick -= TimeControllerOnTick;
                }
                else if (!_isTick && HungerLevel >= 17 && _entity.Health < _entity.MaxHealth)
                {
                    _isTick = true;
                    _foodTickTimer = 0;
                    _toolsService.TimeController.Tick += TimeControllerOnTick;
                }
            }

            _processEventService.ProcessMyPlayerUpdatedEvent(new pPlayer {food_points = HungerLevel});
        }

        public void Hunger(int amount)
        {
            if (_gameDifficulty.PeacefulMode)
            {
                if (!_isTick)
                {
                    _isTick = true;
                    _toolsService.TimeController.Tick += TimeControllerOnTick;
                }
                return;
            }

            // The level is clamped at zero, so an amount larger than HungerLevel leaves it at
            // zero and the zero check below starts starvation.
            HungerLevel = (short) System.Math.Max(HungerLevel - amount, 0);
            _saturationLevel = (int)
                               UnityEngine.MathU.Clamp(_saturationLevel, 0, HungerLevel);
            {
                // Dropping to 0 starts the timer for starvation damage, and landing between 1 and
                // 16 stops a running timer.
                if (!_isTick && HungerLevel == 0)
                {
                    _isTick = true;
                    _foodTickTimer = 0;
                    _toolsService.TimeController.Tick += TimeControllerOnTick;
                }
                else if (_isTick && HungerLevel > 0 && HungerLevel < 17)
                {
                    _isTick = false;
                    _toolsService.TimeController.Tick -= TimeControllerOnTick;
                }
            }

            _processEventService.ProcessMyPlayerUpdatedEvent(new pPlayer {food_points = HungerLevel});
        }

        public void LoadFromNbt(NbtCompound compound)
        {
            HungerLevel = compound.Get<NbtShort>("Hunger").Value;
            _saturationLevel = compound.Get<NbtShort>("Saturation").Value;
            _exhaustionLevel = compound.Get<NbtFloat>("Exhaustion").Value;

            // At food 0, or 17 and up, the tick starts at once. If health is full, the first tick
            // unsubscribes it again.
            if (HungerLevel == 0 || HungerLevel >= 17)
            {
                _isTick = true;
                _toolsService.TimeController.Tick += TimeControllerOnTick;
            }
        }

        public void Move(pMovementType type)
        {
            switch (type)
            {
                case pMovementType.SPRINTING:
                    // Sprinting and jumping add exhaustion on every call. The other charged types
                    // spend one unit of _dist per call and do nothing while _dist is 1 or less.
                    // Example: after Moved(2.5), two walking calls add 0.01 each and leave _dist
                    // at 0.5, and a third adds nothing.
                    ChangeHunger(0.4f);
                    break;

                case pMovementType.JUMPING:
                    ChangeHunger(0.2f);
                    break;

                case pMovementType.SWIMMING:
                    if (_dist > 1)
                    {
                        _dist--;
                        ChangeHunger(0.009f);
                    }
                    break;

                case pMovementType.FLYING:
                    if (_dist > 1)
                    {
                        _dist--;
                        ChangeHunger(0.1f);
                    }
                    break;

                case pMovementType.WALKING:
                case pMovementType.SNEAKING:
                    if (_dist > 1)
                    {
                        _dist--;
                        ChangeHunger(.01f);
                    }
                    break;
            }
        }

        public void Moved(float dist)
        {
            _dist += dist;
        }

        public void Punch()
        {
            ChangeHunger(0.3f);
        }

        public void RemoveBlock()
        {
            ChangeHunger(0.025f);
        }

        public void Reset()
        {
            // Exhaustion, _dist and the tick subscription are left as they are.
            HungerLevel = 20;
            _saturationLevel = 20;
        }

        public void SaveToNbt(List<NbtTag> tags)
        {
            tags.Add(new NbtShort("Hunger", HungerLevel));
            tags.Add(new NbtShort("Saturation", (short) _saturationLevel));
            tags.Add(new NbtFloat("Exhaustion", _exhaustionLevel));
        }

        /// <summary>
        /// Kept in the range 0 to 20 by Eat, Reset and LoadFromNbt. Hunger(int) keeps it at or above 0.
        /// </summary>
        public short HungerLevel { get; private set; }

        #endregion

        #region Overrides of BaseEntityComponent

        public override void Initialize(ILivingEntity owner)
        {
            // base.Initialize is not called, so Owner stays unset; this component works through
            // _entity, which must be a player.
            _entity = (ISingleplayerPlayer) owner;
            _entity.DamagePlayer += EntityOnDamagePlayer;
        }

        public override IList<IReleasable> Release()
        {
            // Drops all ChangeHealth listeners and detaches from the clock and the player; _isTick
            // is left unchanged.
            ChangeHealth = null;
            _toolsService.TimeController.Tick -= TimeControllerOnTick;
            _entity.DamagePlayer -= EntityOnDamagePlayer;
            _entity = null;
            return base.Release();
        }

        #endregion

        #region Private methods

        private void EntityOnDamagePlayer(long? id, pDamageType pDamageType)
        {
            // Taking damage while food is 17 or more starts regeneration if it is not already
            // running.
            if (!_isTick && HungerLevel >= 17 && _entity.Health < _entity.MaxHealth)
            {
                _isTick = true;
                _foodTickTimer = 0;
                _toolsService.TimeController.Tick += TimeControllerOnTick;
            }
        }

        private void TimeControllerOnTick()
        {
            _foodTickTimer++;
            // Stops when food is above 0 and health is full, or when the player is dead. At food 0
            // it keeps running while the player is alive, even at full health.
            if ((HungerLevel != 0 && _entity.Health >= _entity.MaxHealth) || !_entity.IsAlive)
            {
                _foodTickTimer = 0;
                _isTick = false;
                _toolsService.TimeController.Tick -= TimeControllerOnTick;
            }
            else if (_foodTickTimer == 80)
            {
                // At food 0 the player loses 1 health only while above 1, so starvation never
                // takes the last point. At food 17 or more while injured the player gains 1
                // health, and ChangeHunger(6) passes 4.0 at once, costing a saturation or food
                // point; in peaceful mode that cost is skipped.
                if (
                    ((HungerLevel == 0 && _entity.Health > 1) ||
                     (HungerLevel >= 17 && _entity.Health < _entity.MaxHealth)))
                {
                    var diff =
                        HungerLevel == 0
                            ? -1
                            : HungerLevel < 17
                                  ? 0
                                  : 1;
                    if (diff > 0)
                    {
                        ChangeHunger(6);
                    }
                    OnChangeHp(diff);
                }

                // The timer restarts after every 80th tick, whether or not health changed.
                _foodTickTimer = 0;
            }
        }

        private void ChangeHunger(float diff)
        {
            if (_gameDifficulty.PeacefulMode)
            {
                if (!_isTick)
                {
                    _isTick = true;
                    _toolsService.TimeController.Tick += TimeControllerOnTick;
                }
                return;
            }

            // Example: exhaustion 3.9 plus a 0.3 punch gives 4.2, which resets to 0. If any
            // saturation is left, it takes a point and returns without an update event; otherwise
            // food drops by 1 and is reported.
            _exhaustionLevel += diff;
            {
                if (_exhaustionLevel > 4.0f)
                {
                    _exhaustionLevel = 0.0f;

                    if (_saturationLevel > 0)
                    {
                        _saturationLevel--;
                        return;
                    }

                    if (HungerLevel > 0)
                    {
                        HungerLevel--;
                    }

                    // The same start and stop rules as Hunger(int) apply: food 0 starts the timer,
                    // and food from 1 to 16 stops it.
                    if (!_isTick && HungerLevel == 0)
                    {
                        _isTick = true;
                        _foodTickTimer = 0;
                        _toolsService.TimeController.Tick += TimeControllerOnTick;
                    }
                    else if (_isTick && HungerLevel > 0 && HungerLevel < 17)
                    {
                        _isTick = false;
                        _toolsService.TimeController.Tick -= TimeControllerOnTick;
                    }

                    _processEventService.ProcessMyPlayerUpdatedEvent(new pPlayer {food_points = HungerLevel});
                }
            }
        }

        private void OnChangeHp(int diff)
        {
            var handler = ChangeHealth;
            handler?.Invoke(diff);
        }

        #endregion
    }
}
