/*
 * Sign tile entity holding a single title string. SetTitle stores the title and immediately pushes
 * a block-entity update through the process-event service. That update carries the title, the
 * chunk coordinates and the packed block position. The title is saved under "Title" in NBT and
 * restored only when that tag exists, so data without it keeps the empty default.
 */
using LibNbt.Tags;
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Service.Network;
using Planet.Tools.Map;
using protocol;

namespace Planet.Model.Singleplayer.TileEntity
{
    public class SingleplayerSignTileEntity : SingleplayerTileEntity, ISingleplayerSignTileEntity
    {
        private readonly IProcessEventService _processEventService;
        
        public override string Id => TileEntityType.Sign.ToString();
        public string Title { get; private set; }
        public override bool HasInventory => false;
        public override pBlockEntityType Type => pBlockEntityType.SIGN;

        public SingleplayerSignTileEntity(IProcessEventService processEventService)
        {
            _processEventService = processEventService;
            // The title starts empty rather than null, so WriteToNbtFile always has a string to
            // write.
            Title = string.Empty;
        }
        
        public void SetTitle(string title)
        {
            Title = title;
            ApplyChange();
        }

        /// <summary>
        /// An update is sent on every call, even if the title did not change. block_index packs
        /// BlockPosition, which is the chunk-local position stored by SetPosition.
        /// </summary>
        public override void ApplyChange()
        {
            _processEventService.ProcessBlockEntityUpdatedEvent(new pBlockEntity
            {
                sign = new pSign
                {
                    title = Title
                },
                chunk_position = new pChunkPosition
                {
                    x = ChunkPosition.X,
                    z = ChunkPosition.Z
                },
                block_index = TDLBlockParser.PackPos(BlockPosition),
                type = pBlockEntityType.SIGN
            });
        }

        public override void ReadfromNbtFile(NbtCompound tileEntityCompound)
        {
            base.ReadfromNbtFile(tileEntityCompound);
            if (tileEntityCompound.Tags.Exists(t => t.Query<NbtString>("/Title") != null))
            {
                Title = tileEntityCompound.Get<NbtString>("Title").Value;
            }
        }

        public override void WriteToNbtFile(NbtCompound tileEntityCompound)
        {
            base.WriteToNbtFile(tileEntityCompound);
            tileEntityCompound.Tags.Add(new NbtString("Title", Title));
        }
    }
}
