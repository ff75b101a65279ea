/*
 * Detects an iron-golem build around a given block by testing a fixed table of eight offsets and
 * block ids in each RotateDirection orientation. The first orientation where every offset holds
 * its listed id wins. Its matched positions plus the checked block go into BlocksForRemove, and
 * MobSpawnPosition is set from the orientation's Y. Check must run before BlocksForRemove is read,
 * since the list is null until the first call and replaced on each call.
 */
using System;
using System.Collections.Generic;
using Planet.Model.Map;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.SinglePlayer.MobPatternChecker
{
    internal class IronGolemPatternChecker :
        IMobPatternChecker,
        IReleasable
    {
        private readonly IMap _map;

        /// <summary>
        /// Each entry pairs an offset from the checked block with the block id expected there.
        /// Every offset has equal X and Z and uses Y for height, and the horizontal orientations
        /// move that Y into X or Z.
        /// </summary>
        private readonly List<Couple<Vector3i, byte>> _golemBlocksPattern =
            new List<Couple<Vector3i, byte>>
            {
                new Couple<Vector3i, byte>(new Vector3i(-1, 0, -1), 0x00),
                new Couple<Vector3i, byte>(new Vector3i(1, 0, 1), 0x00),
                new Couple<Vector3i, byte>(new Vector3i(-1, -1, -1), 0x2A),
                new Couple<Vector3i, byte>(new Vector3i(0, -1, 0), 0x2A),
                new Couple<Vector3i, byte>(new Vector3i(1, -1, 1), 0x2A),
                new Couple<Vector3i, byte>(new Vector3i(-1, -2, -1), 0x00),
                new Couple<Vector3i, byte>(new Vector3i(0, -2, 0), 0x2A),
                new Couple<Vector3i, byte>(new Vector3i(1, -2, 1), 0x00),
            };

        /// <summary>
        /// Holds the last spawn position; a successful Check overwrites it, and the spawn offset
        /// from the checked block is a fixed 2 along the body.
        /// </summary>
        private Vector3 _mobSpawnPosition = new Vector3(0, 2, 0);

        public IronGolemPatternChecker(IMap map)
        {
            _map = map;
        }

        public List<Vector3i> BlocksForRemove { get; private set; }

        public pMapEntityType MapEntityType
        {
            get { return pMapEntityType.IRON_GOLEM; }
        }

        public Vector3 MobSpawnPosition
        {
            get { return _mobSpawnPosition; }
            private set { _mobSpawnPosition = value; }
        }

        public bool Check(Vector3i worldPosition)
        {
            // A fresh list per call; a failed orientation clears its partial matches, so the list
            // is empty when Check returns false.
            BlocksForRemove = new List<Vector3i>();

            return CheckPattern(worldPosition);
        }

        /// <summary>
        /// Holds nothing to release and returns null.
        /// </summary>
        public IList<IReleasable> Release()
        {
            return null;
        }

        private bool CheckPattern(Vector3i worldPosition)
        {
            // Orientations are tried in Enum.GetValues order, which sorts by underlying value;
            // that order decides which match wins when several fit.
            foreach (RotateDirection rotateDirection in Enum.GetValues(typeof(RotateDirection)))
            {
                Vector3i rotate = Rotate(rotateDirection);
                bool success = true;

                // Forward, Back, Left and Right have non-zero Y and multiply each offset by the
                // rotation vector; the four horizontal orientations have Y zero.
                if (rotate.Y != 0)
                {
                    foreach (Couple<Vector3i, byte> golemBlock in _golemBlocksPattern)
                    {
                        Vector3i tempWorldPosition = worldPosition + golemBlock.First*rotate;

                        // The first mismatch stops this orientation; positions matched so far stay
                        // in the list until cleared below.
                        if (_map.GetBlockData(tempWorldPosition).Id == golemBlock.Second)
                        {
                            BlocksForRemove.Add(tempWorldPosition);
                            continue;
                        }

                        success = false;
                        break;
                    }
                }
                else
                {
                    foreach (Couple<Vector3i, byte> golemBlock in _golemBlocksPattern)
                    {
                        Vector3i handledGolemPosition = Vector3i.Zero;
                        // The offset's Y moves into X or Z and is scaled by that component. For
                        // example, offset (0, -2, 0) becomes (-2, 0, 0) with HorizontalRight (1,
                        // 0, 0) and (2, 0, 0) with HorizontalLeft. A rotation with all components
                        // zero leaves every offset at Zero, so each entry tests the checked block
                        // itself.
                        if (rotate.X != 0)
                        {
                            handledGolemPosition = new Vector3i(golemBlock.First.Y*rotate.X, 0, golemBlock.First.Z);
                        }
                        if (rotate.Z != 0)
                        {
                            handledGolemPosition = new Vector3i(golemBlock.First.X, 0, golemBlock.First.Y*rotate.Z);
                        }

                        Vector3i tempWorldPosition = worldPosition + handledGolemPosition;
                        if (_map.GetBlockData(tempWorldPosition).Id == golemBlock.Second)
                        {
                            BlocksForRemove.Add(tempWorldPosition);
                            continue;
                        }

                        success = false;
                        break;
                    }
                }

                if (success)
                {
                    // The checked block is added without its id being compared, so a success lists
                    // nine positions.
                    BlocksForRemove.Add(worldPosition);

                    // Offsets the spawn Y by a fixed 2 along the body, independent of earlier
                    // successes.
                    MobSpawnPosition = new Vector3(worldPosition.X, (worldPosition.Y - 2*rotate.Y), worldPosition.Z);

                    return true;
                } 

                BlocksForRemove.Clear();
            }

            return false;
        }

        /// <summary>
        /// Any value without a case maps to Zero.
        /// </summary>
        private Vector3i Rotate(RotateDirection rotate)
        {
            switch (rotate)
            {
                case RotateDirection.Forward:
                    return new Vector3i(1, 1, 0);
                case RotateDirection.Back:
                    return new Vector3i(0, 1, 1);
                case RotateDirection.Left:
                    return new Vector3i(1, -1, 0);
                case RotateDirection.Right:
                    return new Vector3i(0, -1, 1);
                case RotateDirection.HorizontalRight:
                    return new Vector3i(1, 0, 0);
                case RotateDirection.HorizontalForward:
                    return new Vector3i(0, 0, 1);
                case RotateDirection.HorizontalLeft:
                    return new Vector3i(-1, 0, 0);
                case RotateDirection.HorizontalBack:
                    return new Vector3i(0, 0, -1);
                default:
                    return Vector3i.Zero;
            }
        }
    }
}
