/*
 * Models a cauldron that has no inventory and holds a packed RGB colour plus a metadata value.
 * ChangeData mixes the incoming colour with the current one, stores the metadata and calls
 * ApplyChange. ApplyChange sends the state as a block entity update event. NBT read/write saves
 * and loads both values.
 */
using LibNbt.Tags;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Service.Network;
using protocol;
using UnityEngine;
using Zenject;

namespace Planet.Model.Singleplayer.TileEntity
{
    public class SingleplayerCauldronTileEntity : SingleplayerTileEntity, ISingleplayerCauldronTileEntity
    {
        private readonly IProcessEventService _processEventService;

        public override string Id
        {
            get
            {
                return TileEntityType.Cauldron.ToString();
            }
        }

        public int Metadata { get; private set; }

        public int RGB { get; private set; }

        public SingleplayerCauldronTileEntity(IProcessEventService processEventService)
        {
            _processEventService = processEventService;
        }

        public override bool HasInventory
        {
            get
            {
                return false;
            }
        }

        public override pBlockEntityType Type
        {
            get
            {
                return pBlockEntityType.CAULDRON;
            }
        }

        /// <summary>
        /// The order matters. ColorMix reads the old Metadata, so it must run before Metadata is
        /// overwritten.
        /// </summary>
        public void ChangeData(int metadata, int rgb)
        {
            RGB = ColorMix(rgb);
            Metadata = metadata;
            ApplyChange();
        }

        public void ResetColor()
        {
            RGB = 0;
            Metadata = 0;
            ApplyChange();
        }

        public override void ApplyChange()
        {
            // Sends an update event carrying the chunk coordinates, the packed block index and the
            // colour/metadata. The item type is always 373.
            _processEventService.ProcessBlockEntityUpdatedEvent(new pBlockEntity
            {
                cauldron = new pCauldron
                {
                    potion = new pItem
                    {
                        rgb = RGB,
                        metadata = Metadata,
                        type = 373
                    }
                },
                chunk_position = new pChunkPosition
                {
                    x = ChunkPosition.X,
                    z = ChunkPosition.Z
                },
                block_index = TDLBlockParser.PackPos(BlockPosition),
                type = pBlockEntityType.CAULDRON
            });
        }

        public override void ReadfromNbtFile(NbtCompound tileEntityCompound)
        {
            base.ReadfromNbtFile(tileEntityCompound);

            // RGB is optional in saved data and defaults to 0. Metadata must be present.
            if (tileEntityCompound.Tags.Exists(t => t.Query<NbtInt>("/RGB") != null))
            {
                RGB = tileEntityCompound.Get<NbtInt>("RGB").Value;
            }
            else
            {
                RGB = 0;
            }

            Metadata = tileEntityCompound.Get<NbtInt>("Metadata").Value;
        }

        public override void WriteToNbtFile(NbtCompound tileEntityCompound)
        {
            base.WriteToNbtFile(tileEntityCompound);

            tileEntityCompound.Tags.Add(new NbtInt("RGB", RGB));
            tileEntityCompound.Tags.Add(new NbtInt("Metadata", Metadata));
        }

        /// <summary>
        /// Decides how a new colour combines with the current one. The new colour replaces the
        /// current one when metadata is non-zero, when the cauldron has no colour yet, or when it
        /// holds the default water colour. Otherwise each channel is averaged and the current alpha
        /// is kept. For example, (200,100,0) and (100,50,50) give (150,75,25).
        /// </summary>
        public int ColorMix(int rgb)
        {
            if (Metadata != 0)
            {
                return rgb;
            }

            if (RGB == 0 && rgb != 0)
            {
                return rgb;
            }
            if ((RGB == 0 && rgb == 0) || (RGB == BlockColors.PackColor(BlockColors.DefaultCauldronWaterColor) && rgb != 0))
            {
                return rgb;
            }

            Color32 rgbColor = BlockColors.ExtractColor(RGB);
            Color32 color = BlockColors.ExtractColor(rgb);

            return BlockColors.PackColor(new Color32((byte)((rgbColor.r + color.r) / 2), (byte)((rgbColor.g + color.g) / 2), (byte)((rgbColor.b + color.b) / 2), rgbColor.a));
        }
    }
}
