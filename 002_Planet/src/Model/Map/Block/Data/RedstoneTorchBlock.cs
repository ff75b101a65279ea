/*
 * Redstone torch whose on or off state is fixed by its block id: only the RedstoneTorchOn id gives
 * power. Metadata 1 to 5 encodes the attachment direction read by GetDirection. Weak power goes
 * out in every direction except the inverse of that one, and strong power goes only through
 * Bottom.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using Planet.Model.Particles;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class RedstoneTorchBlock : TorchBlock
    {
        private readonly bool _isOn;

        public RedstoneTorchBlock(byte id) : base(id)
        {
            _isOn = id == (byte) SpawnBlocks.RedstoneTorchOn;
            CanProvidePower = true;
        }

        public override CardinalDirections GetDirection(int direction)
        {
            // Values outside 1 to 5, including 0, give None.
            switch ((byte) direction)
            {
                case 1:
                    return CardinalDirections.West;
                case 2:
                    return CardinalDirections.East;
                case 3:
                    return CardinalDirections.South;
                case 4:
                    return CardinalDirections.North;
                case 5:
                    return CardinalDirections.Bottom;
            }

            return CardinalDirections.None;
        }

        public override ParticleProperty GetParticleProperty(Vector3i pos)
        {
            var position = base.GetParticleProperty(pos).Position;
            // Particles use the base torch's particle position, and only the lit torch returns
            // one.
            return _isOn ? new ParticleProperty(position, 0, ParticleType.RedstoneTorch) : null;
        }

        public override int GetRedstoneStrength(byte metadata = 0)
        {
            return _isOn ? 15 : 0;
        }

        public override int GetStrongPower(Vector3i position, CardinalDirections direction)
        {
            // Strong power exists only through Bottom and there equals the weak power, 15 for a
            // lit torch unless Bottom is the inverse of its attachment direction.
            return direction != CardinalDirections.Bottom ? 0 : GetWeakPower(position, direction);
        }

        public override int GetWeakPower(Vector3i position, CardinalDirections direction)
        {
            if (!_isOn)
            {
                return 0;
            }

            // The metadata at this position gives the attachment side; a query from its inverse
            // gets 0, and every other direction gets 15.
            var torchDir = GetDirection(Map.GetBlockData(position).Metadata);
            return torchDir.Inverse() == direction ? 0 : 15;
        }
    }
}
