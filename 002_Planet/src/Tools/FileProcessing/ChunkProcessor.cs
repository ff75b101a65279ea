using System;
using System.Collections.Generic;
using System.IO;
using LibNbt.Tags;
using Planet.Enums;
using Planet.Scripts.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Service.ChunkContent;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Biome;
using Planet.Tools.Map;
using Zenjector.Interface;

namespace Planet.Tools.FileProcessing
{
    /// <summary>
    /// Reads and writes the chunks of the current save in its region files (32 × 32 chunks a
    /// file, see NbtFileProcessor). A chunk is a "Level" compound holding xPos and zPos, the block
    /// ids, metadata and light as byte arrays in the chunk's own block order, the biomes by
    /// x * 16 + z, LightPopulated, the Entities list and the TileEntities list. Each call works
    /// on processors of its own, so loading and saving may run on different threads.
    /// </summary>
    public class ChunkProcessor : FileBase, IChunkProcessor
    {
        /// <summary>
        /// A region file covers 32 × 32 chunks, and its header holds one 4-byte entry per chunk
        /// slot, so the header is 1024 ints, or 4096 bytes.
        /// </summary>
        private const int RegionSize = 32;
        private const int HeaderInts = RegionSize * RegionSize;

        private readonly IBiomeLibrary _biomeLibrary;
        private readonly IBlockDataFactory _blockDataFactory;
        private readonly IChunkContentFactory _chunkContentFactory;
        private readonly ISingleplayerEntityFactory _entityFactory;
        private readonly ITileEntityService _tileEntityService;

        public ChunkProcessor(IBlockDataFactory blockDataFactory, IChunkContentFactory chunkContentFactory,
            IBiomeLibrary biomeLibrary, ISingleplayerEntityFactory entityFactory, ITileEntityService tileEntityService)
        {
            _blockDataFactory = blockDataFactory;
            _chunkContentFactory = chunkContentFactory;
            _biomeLibrary = biomeLibrary;
            _entityFactory = entityFactory;
            _tileEntityService = tileEntityService;
        }

        public event Action<ISingleplayerEntity, NbtCompound> EntityLoading;

        public event Action<Vector2i, List<NbtTag>> EntitySaving;

        /// <summary>
        /// The largest chunk x and z written in any region file of the save (the map spans 0 up to
        /// them); null when the save holds no chunk.
        /// </summary>
        public Vector2i? GetMapSize()
        {
            // A save that has not been written yet has no region directory, so there is no size to
            // report.
            var regionDirectory = SavedGame?.RegionDirectory;
            if (regionDirectory == null || !regionDirectory.Exists)
                return null;

            Vector2i? size = null;
            foreach (var file in regionDirectory.GetFiles("r.*.*.mcr"))
            {
                // The name must split into exactly four parts, such as "r.-1.2.mcr" giving "r",
                // "-1", "2" and "mcr". Negative file coordinates parse as well, and any other name
                // is skipped.
                var parts = file.Name.Split('.');
                int fileX, fileZ;
                if (parts.Length != 4 || !int.TryParse(parts[1], out fileX) || !int.TryParse(parts[2], out fileZ))
                    continue;

                byte[] header;
                // The header is read under the file's lock so that a save running on another
                // thread cannot be caught halfway through writing it.
                lock (NbtFileProcessor.GetFileLocker(new Vector2i(fileX, fileZ)))
                {
                    header = ReadHeader(file.FullName);
                }

                for (var slot = 0; slot < HeaderInts; slot++)
                {
                    // Each entry is a big-endian int. A zero entry means no chunk was ever written
                    // to that slot.
                    var offset = (header[slot * 4] << 24) | (header[slot * 4 + 1] << 16) | (header[slot * 4 + 2] << 8) |
                                 header[slot * 4 + 3];
                    if (offset == 0)
                        continue;

                    // Slots run x-first within a row. For example, slot 33 in file r.1.0 gives x =
                    // 32 + 33 % 32 = 33 and z = 0 + 33 / 32 = 1.
                    var x = fileX * RegionSize + slot % RegionSize;
                    var z = fileZ * RegionSize + slot / RegionSize;
                    // The x and z maximums are taken independently, so the result may name a chunk
                    // that was never written.
                    size = size == null
                        ? new Vector2i(x, z)
                        : new Vector2i(Math.Max(size.Value.X, x), Math.Max(size.Value.Z, z));
                }
            }

            return size;
        }

        /// <summary>
        /// First: the chunks found in the region files; Second: the asked coordinates with no
        /// chunk written, which the caller generates instead.
        /// </summary>
        public Couple<IndexedDictionary<Vector2i, IChunkContent>, List<Vector2i>> LoadChunks(IList<Vector2i> coords)
        {
            var loaded = new IndexedDictionary<Vector2i, IChunkContent>();
            var missing = new List<Vector2i>();

            // Grouping the coordinates by region file means each file is opened and locked only
            // once, however many of its chunks are asked for.
            var byFile = new Dictionary<Vector2i, List<Vector2i>>();
            foreach (var coord in coords)
            {
                var fileCoords = GetFileCoords(coord);
                List<Vector2i> list;
                if (!byFile.TryGetValue(fileCoords, out list))
                    byFile.Add(fileCoords, list = new List<Vector2i>());
                list.Add(coord);
            }

            foreach (var pair in byFile)
            {
                var path = SavedGame.RegionDirectory.FullName + GetFileName(pair.Key);
                var processor = new NbtFileProcessor();
                // Only the file read happens under the lock. The chunks are decoded after the lock
                // is released.
                lock (NbtFileProcessor.GetFileLocker(pair.Key))
                {
                    // When the file does not exist, the processor stays empty, and every
                    // coordinate in the group ends up in missing.
                    if (File.Exists(path))
                    {
                        using (var stream = File.OpenRead(path))
                        {
                            processor.LoadFile(stream, false, pair.Value.ToArray());
                        }
                    }
                }

                foreach (var coord in pair.Value)
                {
                    NbtFile nbtFile;
                    // The coordinates must be distinct, because IndexedDictionary.Add throws on a
                    // key it already holds. The loaded entries keep the order of the groups and
                    // then the order of the asked coordinates.
                    if (processor.NbtFiles.TryGetValue(coord, out nbtFile))
                        loaded.Add(coord, ReadChunk(nbtFile.RootTag));
                    else
                        missing.Add(coord);
                }
            }

            return new Couple<IndexedDictionary<Vector2i, IChunkContent>, List<Vector2i>>(loaded, missing);
        }

        public IList<IReleasable> Release()
        {
            // Clearing the events drops every subscriber, so no view or service is kept alive
            // through this processor.
            EntityLoading = null;
            EntitySaving = null;
            // A null result means there is nothing further to release.
            return null;
        }

        /// <summary>
        /// Writes the chunks into their region files, the entities the EntitySaving subscribers
        /// add with them, and returns the positions written.
        /// </summary>
        public List<Vector2i> SaveChunks(List<SavedChunkData> chunks)
        {
            // All chunks go through one processor, which groups them by region file when it saves.
            var processor = new NbtFileProcessor();
            foreach (var chunk in chunks)
            {
                var nbtFile = processor.CreateFile(chunk.Position);
                nbtFile.RootTag.Tags.Add(WriteChunk(chunk));
            }

            return processor.SaveFile(SavedGame.RegionDirectory.FullName);
        }

        /// <summary>
        /// If the file is shorter than 4096 bytes, the unread bytes stay zero, and those slots
        /// count as empty.
        /// </summary>
        private static byte[] ReadHeader(string path)
        {
            var header = new byte[HeaderInts * 4];
            using (var stream = File.OpenRead(path))
            {
                var read = 0;
                int count;
                // Stream.Read may return fewer bytes than asked for, so the loop keeps reading
                // until the buffer is full or the stream ends.
                while (read < header.Length && (count = stream.Read(header, read, header.Length - read)) > 0)
                    read += count;
            }

            return header;
        }

        private IChunkContent ReadChunk(NbtCompound root)
        {
            var level = root.Get<NbtCompound>("Level");
            var ids = level.Get<NbtByteArray>("Blocks").Value;
            var data = level.Get<NbtByteArray>("Data").Value;
            var light = level.Get<NbtByteArray>("Light").Value;
            var biomes = level.Get<NbtByteArray>("Biomes").Value;

            var content = _chunkContentFactory.Create();
            var blocks = content.Blocks;
            // Only as many blocks are copied as both the chunk and the stored array hold. Any
            // blocks beyond that keep the content's initial values.
            var count = Math.Min(blocks.Length, ids.Length);
            for (var i = 0; i < count; i++)
                blocks[i] = _blockDataFactory.CreateBlockData(ids[i], data[i], light[i]);

            // The biome at x, z is stored at x * SIZE_Z + z, for example x = 2, z = 3 at index 35
            // when SIZE_Z is 16. WriteChunk uses the same layout.
            for (var x = 0; x < Chunk.SIZE_X; x++)
                for (var z = 0; z < Chunk.SIZE_Z; z++)
                    content.Biomes[x][z] = biomes[x * Chunk.SIZE_Z + z];

            content.AroundDependDataCalculated = level.Get<NbtByte>("LightPopulated").Value != 0;
            // This must run after the blocks are filled, because the heights are computed from
            // them.
            CalculateHeights(content);

            IBiomeGenBase centerBiome;
            // The centre column's biome sets the climate of the whole chunk. A biome id the
            // library does not know falls back to Plains.
            if (!_biomeLibrary.BiomesList.TryGetValue(content.Biomes[Chunk.SIZE_X / 2][Chunk.SIZE_Z / 2], out centerBiome))
                centerBiome = _biomeLibrary.BiomesList[(int) BiomeType.Plains];
            content.Temperature = centerBiome.Temperature;
            content.CanPrecipitate = centerBiome.IsCanPrecipitate;

            var entities = level.Get<NbtList>("Entities");
            foreach (var tag in entities.Tags)
            {
                var entityTag = tag as NbtCompound;
                // Entities store their id under "Id", while tile entities use "id". Each key must
                // stay as the reader expects.
                var entityId = entityTag?.Get<NbtString>("Id");
                EntityType entityType;
                // An id that matches no EntityType, or for which the factory creates nothing,
                // causes that entity to be dropped without error. The subscribers read the rest of
                // the tag.
                if (entityId == null || !Enum.TryParse(entityId.Value, out entityType))
                    continue;

                var entity = _entityFactory.CreateEntity(entityType);
                if (entity != null)
                    EntityLoading?.Invoke(entity, entityTag);
            }

            // The chunk's block entities (chests, furnaces, signs...) go back to the tile entity
            // service, which keeps them while the chunk is loaded.
            var tileEntities = level.Get<NbtList>("TileEntities");
            foreach (var tag in tileEntities.Tags)
            {
                var tileEntityTag = tag as NbtCompound;
                var tileEntityId = tileEntityTag?.Get<NbtString>("id");
                TileEntityType tileEntityType;
                if (tileEntityId == null || !Enum.TryParse(tileEntityId.Value, out tileEntityType))
                    continue;

                var tileEntity = _tileEntityService.CreateTileEntity(tileEntityType);
                if (tileEntity == null)
                    continue;
                tileEntity.ReadfromNbtFile(tileEntityTag);
                // The tile entity is registered at the chunk and block position read from its own
                // tag, not at the chunk being loaded.
                _tileEntityService.Add(tileEntity, tileEntity.ChunkPosition, tileEntity.BlockPosition);
            }

            return content;
        }

        /// <summary>
        /// The height of each column is one above its highest non-empty block, as the map
        /// generator counts it.
        /// </summary>
        private static void CalculateHeights(IChunkContent content)
        {
            var blocks = content.Blocks;
            for (var x = 0; x < Chunk.SIZE_X; x++)
            {
                for (var z = 0; z < Chunk.SIZE_Z; z++)
                {
                    var y = Chunk.SIZE_Y - 1;
                    // Blocks are indexed as z + (y << SIZE_X_BITS) + (x << SIZE_YZ_BITS). The scan
                    // stops at y = 0, so a column with no blocks at all still gets a height of 1.
                    while (y > 0 && blocks[z + (y << Chunk.SIZE_X_BITS) + (x << Chunk.SIZE_YZ_BITS)].IsEmpty)
                        --y;
                    content.HeightMap[x][z] = (short) (y + 1);
                }
            }
        }

        private NbtCompound WriteChunk(SavedChunkData chunk)
        {
            var count = chunk.BlockData.Length;
            var ids = new byte[count];
            var data = new byte[count];
            var light = new byte[count];
            for (var i = 0; i < count; i++)
            {
                ids[i] = chunk.BlockData[i].Id;
                data[i] = chunk.BlockData[i].Metadata;
                light[i] = chunk.BlockData[i].Light;
            }

            var biomes = new byte[Chunk.SIZE_X * Chunk.SIZE_Z];
            for (var x = 0; x < Chunk.SIZE_X; x++)
                for (var z = 0; z < Chunk.SIZE_Z; z++)
                    biomes[x * Chunk.SIZE_Z + z] = chunk.Biomes[x][z];

            var entities = new List<NbtTag>();
            // Entities are written only if an EntitySaving subscriber adds them to the list. With
            // no subscriber, the chunk is saved with an empty Entities list.
            EntitySaving?.Invoke(chunk.Position, entities);

            var tileEntities = new List<NbtTag>();
            // A chunk with no tile entities may give null, which is read as an empty list. The
            // array copy is what the loop runs over.
            foreach (var tileEntity in _tileEntityService.GetTileEntitiesByChunk(chunk.Position)?.ToArray() ?? new ISingleplayerTileEntity[0])
            {
                var tileEntityTag = new NbtCompound();
                tileEntity.WriteToNbtFile(tileEntityTag);
                tileEntities.Add(tileEntityTag);
            }

            // The tag names and the 0/1 LightPopulated value must match what ReadChunk looks up.
            // The readers look tags up by name, so the order of the tags here does not matter.
            return new NbtCompound("Level", new List<NbtTag>
            {
                new NbtInt("xPos", chunk.Position.X),
                new NbtInt("zPos", chunk.Position.Z),
                new NbtByteArray("Blocks", ids),
                new NbtByteArray("Data", data),
                new NbtByteArray("Light", light),
                new NbtByteArray("Biomes", biomes),
                new NbtByte("LightPopulated", (byte) (chunk.LightCalculated ? 1 : 0)),
                new NbtList("Entities", entities, NbtTagType.Compound),
                new NbtList("TileEntities", tileEntities, NbtTagType.Compound)
            });
        }
    }
}
