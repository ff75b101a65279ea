/*
 * Reads and writes NBT trees in two layouts. The compressed layout is a gzip stream of compound
 * tags placed one after another, used for the level file. The region layout is a 32×32 grid file:
 * sector 0 holds 1024 big-endian offset ints, sector 1 holds 1024 timestamps, and each chunk
 * occupies whole 4096-byte sectors as a length int, a version byte and compressed data. Loaded
 * trees go into NbtFiles, keyed by their Coords. For region saves, SaveFile opens the file into
 * _saveStream and ReadOffsets builds the free-sector map; Write, SetOffset, SetTimestamp and
 * WriteArray all work on that open stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.GZip;
using LibNbt;
using LibNbt.Tags;
using Planet.Tools.Map;

namespace Planet.Tools.FileProcessing
{
    public class NbtFileProcessor : INbtFileProcessor
    {
        private const int SectorBytes = 4096;

        /// <summary>
        /// 1024 ints per sector, one for each chunk slot in a 32×32 region.
        /// </summary>
        private const int SectorInts = SectorBytes/4;

        /// <summary>
        ///     Sizes and offsets for sectors within the file (4KiB sectors, 1024 max).
        ///     Bits 0-7 are length of sector, bits 8-31 are offset within file. Each offset is
        ///     measured in sectors of 4KB
        /// </summary>
        private readonly int[] _offsets;

        /// <summary>
        /// One last-modified value per slot, read from sector 1 and updated by SetTimestamp in
        /// seconds since the Unix epoch.
        /// </summary>
        private int[] _chunkTimestamps;

        /// <summary>
        ///     Amount that the file size has changed since being read. During writes we move things around
        ///     so have to update the amount the size has changed.
        /// </summary>
        private int _sizeDelta;

        /// <summary>
        /// One flag per whole sector of the open file, true when the sector is free. ReadOffsets
        /// builds it and Write grows it when the file is extended.
        /// </summary>
        private List<bool> _sectorFree;

        /// <summary>
        /// Each LoadFile call with a non-null stream replaces this with a fresh dictionary, so
        /// earlier trees are dropped.
        /// </summary>
        public Dictionary<Vector2i, NbtFile> NbtFiles { get; private set; }

        public NbtFileProcessor()
        {
            NbtFiles = new Dictionary<Vector2i, NbtFile>();
            _offsets = new int[SectorInts];
        }

        public virtual void LoadFile(Stream stream, bool compressed, params Vector2i[] pos)
        {
            if (stream == null)
            {
                // A null stream, as from a missing file, leaves NbtFiles untouched.
                return;
            }

            NbtFiles = new Dictionary<Vector2i, NbtFile>();
            // could be very memory inefficient (especially for compressed flags)
            if (pos.Length == 0)
            {
                // With no positions given, every slot is loaded: 1024 pairs with x outer and z
                // inner, so index 33 is (1,1).
                pos = new Vector2i[SectorInts];
                int ctr = 0;
                for (int x = 0; x < 32; x++)
                {
                    for (int z = 0; z < 32; z++)
                    {
                        pos[ctr++] = new Vector2i(x, z);
                    }
                }
            }

            // decompress and convert to a memory stream for faster seeking
            if (compressed)
            {
                // The whole input is copied into memory, inflated in this branch, so
                // LoadFileInternal can seek to 0 and, for regions, to each chunk.
                using (var zStr = new GZipInputStream((stream)))
                using (var mStr = new MemoryStream((int) stream.Length))
                {
                    var buf = new byte[SectorBytes];
                    int read;
                    while ((read = zStr.Read(buf, 0, buf.Length)) != 0)
                    {
                        mStr.Write(buf, 0, read);
                    }

                    LoadFileInternal(mStr, true, pos);
                }
            }
            else
            {
                // Same copy without inflation; any header sectors ReadOffsets appends go to this
                // copy, not to the caller's stream.
                using (var mStr = new MemoryStream((int) stream.Length))
                {
                    var buf = new byte[SectorBytes];
                    int read;
                    while ((read = stream.Read(buf, 0, buf.Length)) != 0)
                    {
                        mStr.Write(buf, 0, read);
                    }

                    LoadFileInternal(mStr, false, pos);
                }
            }
        }

        private void LoadFileInternal(Stream stream, bool compressed, params Vector2i[] positions)
        {
            stream.Seek(0, SeekOrigin.Begin);
            if (!compressed)
            {
                // Only the region layout has the offset and timestamp tables.
                ReadOffsets(stream);
            }

            for (int i = 0; i < positions.Length; i++)
            {
                var p = positions[i];
                // Masking with 31 turns world chunk coordinates into the slot inside the region,
                // e.g. (33, -1) becomes (1, 31).
                var localpos = new Vector2i(p.X & 31, p.Z & 31);

                Stream file;
                if (!compressed)
                {
                    var offset = GetOffset(localpos.X, localpos.Z);
                    // An offset of 0 marks an empty slot; GetOffset also returns 0 for an index
                    // outside the table.
                    if (offset == 0)
                    {
                        continue;
                    }

                    // The high 24 bits give the sector index, so offset 0x302 seeks to sector 3,
                    // byte 12288; the low byte (the sector count) is not used here.
                    var sectorIdx = offset >> 8;
                    stream.Seek(sectorIdx*SectorBytes, SeekOrigin.Begin);
                    int len = ReadInt(stream);
                    stream.ReadByte(); // version (unused)
                    // len counts the version byte too, so len - 1 data bytes must remain in the
                    // stream.
                    if (len < 1 || len - 1 > stream.Length - stream.Position)
                    {
                        throw new Exception("Chunk length is out of range: " + p);
                    }

                    var buf = new byte[len - 1];
                    stream.Read(buf, 0, buf.Length);
                    file = new ZInputStream(new MemoryStream(buf, true));
                }
                else
                {
                    file = stream;
                }

                var type = file.ReadByte();
                // In compressed mode the same stream is reused for every position, so each
                // iteration reads the next tag tree in sequence until the stream ends.
                if (compressed && type == -1)
                {
                    break;
                }

                // Every tree must start with type byte 10, a compound; anything else aborts the
                // whole load.
                if (type != 10) // TAG_Compound
                {
                    throw new Exception("File format does not start with a TAG_Compound: " + p);
                }

                var tag = new NbtCompound();
                tag.ReadTag(file);
                var nbtFile = new NbtFile(tag)
                {
                };

                // The key comes from the tree's own xPos and zPos, not from the requested
                // position, and a later tree with the same key replaces the earlier one.
                if (NbtFiles.ContainsKey(nbtFile.Coords))
                {
                    NbtFiles[nbtFile.Coords] = nbtFile;
                }
                else
                {
                    NbtFiles.Add(nbtFile.Coords, nbtFile);
                }
            }
        }

        private int GetOffset(int x, int z)
        {
            // The slot index is x + 32·z, so (5, 2) gives 69.
            int s = x + (z*32);
            if (s >= _offsets.Length || s < 0)
            {
                return 0;
            }

            return _offsets[s];
        }

        private void ReadOffsets(Stream fileSteam)
        {
            _chunkTimestamps = new int[SectorInts];

            // Seeks to the end so that a short file can be extended in place with header sectors.
            fileSteam.Seek(fileSteam.Length, SeekOrigin.Begin);
            int fileLength;
            // A file shorter than one sector gets 2048 zero ints appended, two empty header
            // sectors, and _sizeDelta grows by 8192.
            if (fileSteam.Length < SectorBytes)
            {
                for (int k = 0; k < SectorInts; k++)
                {
                    WriteInt(0, fileSteam);
                }

                for (int k = 0; k < SectorInts; k++)
                {
                    WriteInt(0, fileSteam);
                }

                _sizeDelta += SectorBytes * 2;
            }

            if ((fileSteam.Length & 4095L) != 0L)
            {
                for (int k = 0; k < (fileSteam.Length & 4095L); k++)
                {
                    WriteInt(0, fileSteam);
                }
            }

            // Counts whole sectors by integer division, so a 20480-byte file gives 5 flags.
            fileLength = (int) fileSteam.Length/SectorBytes;
            _sectorFree = new List<bool>(fileLength);
            for (int k = 0; k < fileLength; k++)
            {
                _sectorFree.Add(true);
            }

            // Sectors 0 and 1 hold the offset and timestamp tables; marking them taken makes
            // Write's free-run search pass over them.
            _sectorFree[0] = false;
            _sectorFree[1] = false;
            fileSteam.Seek(0, SeekOrigin.Begin);

            for (int k = 0; k < SectorInts; k++)
            {
                int offset = ReadInt(fileSteam);
                _offsets[k] = offset;
                // Mark sectors as "off limit"
                if (offset != 0 && (offset >> 8) + (offset & 0xFF) <= _sectorFree.Count)
                {
                    // For example, offset 0x502 marks sectors 5 and 6 as taken; an entry whose
                    // range runs past the last sector marks nothing.
                    for (int sectorNum = 0; sectorNum < (offset & 0xFF); sectorNum++)
                    {
                        _sectorFree[(offset >> 8) + sectorNum] = false;
                    }
                }
            }

            // After 1024 ints the stream sits at byte 4096, so this loop reads the timestamp table
            // in sector 1.
            for (int k = 0; k < SectorInts; k++)
            {
                int lastModified = ReadInt(fileSteam);
                _chunkTimestamps[k] = lastModified;
            }
        }

        private int ReadInt(Stream file)
        {
            int ch1 = file.ReadByte();
            int ch2 = file.ReadByte();
            int ch3 = file.ReadByte();
            int ch4 = file.ReadByte();
            // ReadByte returns -1 past the end, and adding 256 turns that into 255, so a truncated
            // read yields 0xFF bytes instead of throwing.
            if (ch1 < 0)
            {
                ch1 += 256;
            }

            if (ch2 < 0)
            {
                ch2 += 256;
            }

            if (ch3 < 0)
            {
                ch3 += 256;
            }

            if (ch4 < 0)
            {
                ch4 += 256;
            }

            // Big-endian: the bytes 00 00 03 02 give 770.
            return (ch1 << 24) + (ch2 << 16) + (ch3 << 8) + ch4;
        }

        private void WriteInt(int v, Stream file)
        {
            // Writes the most significant byte first, the inverse of ReadInt.
            file.WriteByte((byte) ((v >> 24) & 0xFF));
            file.WriteByte((byte) ((v >> 16) & 0xFF));
            file.WriteByte((byte) ((v >> 8) & 0xFF));
            file.WriteByte((byte) (v & 0xFF));
        }

        /// <summary>
        /// Scratch buffer shared by both save paths; it holds the bytes of the last tree that was
        /// serialized.
        /// </summary>
        protected byte[] FileContents { get; set; }

        public void SaveCompressedFile(string fileName)
        {
            using (var stream = new MemoryStream())
            {
                // The output is built in memory first, so the target file is created only after
                // every tree has been serialized.
                SaveCompressedFile(stream);

                stream.Seek(0, SeekOrigin.Begin);
                var fi = new FileInfo(fileName);
                if (fi.Directory != null && !fi.Directory.Exists)
                {
                    fi.Directory.Create();
                }

                // File.Create truncates any existing file before the copy.
                using (FileStream fs = File.Create(fileName))
                {
                    byte[] buf = new byte[SectorBytes];
                    int read;
                    while ((read = stream.Read(buf, 0, buf.Length)) != 0)
                    {
                        fs.Write(buf, 0, read);
                    }
                }
            }
        }

        public void SaveCompressedFile(Stream fileStream)
        {
            // compress and save to file/stream
            var lstNbtFiles = new List<NbtFile>(NbtFiles.Values);
            // Each tree is gzipped separately and appended, so several trees produce gzip members
            // placed back to back.
            foreach (var nbtFile in lstNbtFiles)
            {
                // Trees with a null root are skipped.
                if (nbtFile.RootTag != null)
                {
                    using (var nbtStream = new MemoryStream())
                    {
                        byte[] buf = new byte[SectorBytes];
                        nbtFile.RootTag.WriteTag(nbtStream);

                        nbtStream.Seek(0, SeekOrigin.Begin);
                        using (var fileMemStream = new MemoryStream())
                        {
                            // The gzip stream is closed before ToArray, so the copied bytes
                            // include the finished compressed data.
                            using (var compr = new GZipOutputStream(fileMemStream))
                            {
                                int read;
                                while ((read = nbtStream.Read(buf, 0, buf.Length)) != 0)
                                {
                                    compr.Write(buf, 0, read);
                                }
                            }

                            FileContents = fileMemStream.ToArray();
                        }
                    }

                    // Writes in 4096-byte slices, and the last slice takes whatever bytes remain.
                    for (int sectorSpan = 0; sectorSpan < FileContents.Length; sectorSpan += SectorBytes)
                    {
                        int bytes = SectorBytes;
                        if (sectorSpan + bytes > FileContents.Length)
                        {
                            bytes = FileContents.Length - sectorSpan;
                        }

                        fileStream.Write(FileContents, sectorSpan, bytes);
                    }
                }
            }
        }

        public List<Vector2i> SaveFile(string dirName)
        {
            // Region file names start with "/", so the directory "save" and region (0,-1) give
            // "save/r.0.-1.mcr".
            _dirName = dirName;
            var di = new DirectoryInfo(_dirName);
            if (!di.Exists)
            {
                di.Create();
            }

            // Keys are world chunk coordinates; each maps to a region file by a shift of five and
            // to a slot by masking with 31.
            var positions = new List<Vector2i>(NbtFiles.Keys);
            var savedPositions = new List<Vector2i>(positions.Count);

            foreach (var p in positions)
            {
                SLogger.Log(SLogger.LogComponents.IO, () => "NBT - SaveFile - _saveStream.Open();", false);
                var rosfn = FileBase.GetFileName(FileBase.GetFileCoords(p));
                // GetFileLocker returns the same static object for every coordinate, so region
                // saves from all processors run one at a time, not just per file.
                lock (GetFileLocker(FileBase.GetFileCoords(p)))
                {
                    SLogger.Log(SLogger.LogComponents.IO,
                        () => "SaveFile GetSaveStream fileName - locked: " + rosfn, false);
                    // Positions whose tree has a null root are left out of the result.
                    if (NbtFiles.ContainsKey(p) && NbtFiles[p].RootTag != null)
                    {
                        try
                        {
                            // Opening the file also rereads its offset table and rebuilds the
                            // free-sector map that Write relies on.
                            _saveStream = GetSaveStream(p);

                            // Bytes written to this writer go through a ChunkBuffer for the slot;
                            // the writer is disposed before the finally block closes _saveStream.
                            using (var stream = GetChunkDataOutputStream(new Vector2i(p.X & 31, p.Z & 31)))
                            {
                                SaveFile(stream, NbtFiles[p]);
                                savedPositions.Add(p);
                            }
                        }
                        finally
                        {
                            _saveStream.Close();
                            SLogger.Log(SLogger.LogComponents.IO, () => "NBT - Write - _saveStream.Close();",
                                false);
                        }
                    }

                    SLogger.Log(SLogger.LogComponents.IO,
                        () => "SaveFile GetSaveStream fileName - released: " + rosfn, false);
                }
            }

            return savedPositions;
        }

        public static object GetFileLocker(Vector2i coord)
        {
            return FileNameLocker;
        }

        /// <summary>
        ///     Save NBT file to file stream
        /// </summary>
        /// <param name="fileStream"> File stream to save </param>
        /// <param name="nbtFile"> NBT file to save </param>
        private void SaveFile(BinaryWriter fileStream, NbtFile nbtFile)
        {
            if (nbtFile.RootTag != null)
            {
                using (var nbtStream = new MemoryStream())
                {
                    nbtFile.RootTag.WriteTag(nbtStream);
                    FileContents = new byte[nbtStream.Length];
                    var buf = new byte[nbtStream.Length];
                    int read;
                    int ptr = 0;
                    int len = buf.Length;

                    nbtStream.Seek(0, SeekOrigin.Begin);
                    while (ptr < nbtStream.Length && (read = nbtStream.Read(buf, ptr, len)) != 0)
                    {
                        Buffer.BlockCopy(buf, 0, FileContents, ptr, read);
                        ptr += read;
                    }
                }
            }

            int i = 0;
            // For example, 10000 bytes are written as slices of 4096, 4096 and 1808.
            int bytes = SectorBytes > FileContents.Length ? FileContents.Length : SectorBytes;
            for (; i < FileContents.Length; i += SectorBytes)
            {
                if (i + bytes > FileContents.Length)
                {
                    bytes = FileContents.Length - i;
                }

                fileStream.Write(FileContents, i, bytes);
            }
        }

        /// <summary>
        ///     Write a file
        /// </summary>
        /// <param name="x">X coordinate</param>
        /// <param name="z">Z coordinate</param>
        /// <param name="data">Data to write</param>
        /// <param name="length">Data length</param>
        public void Write(int x, int z, byte[] data, int length)
        {
            SLogger.Log(SLogger.LogComponents.IO, () => "NBT - Write - begin", false);

            int offset = GetOffset(x, z);
            int sectorNumber = offset >> 8;
            int offsetSectors = offset & 0xFF;
            // For example, a length of 5000 gives (5005 / 4096) + 1 = 2 sectors, which also covers
            // the 5-byte length and version header.
            int sectorsNeeded = ((length + 5)/SectorBytes) + 1; // + 5 == chunk header length
            // The sector count must fit in the offset's low byte, so a chunk needing 256 or more
            // sectors returns without anything being written.
            if (sectorsNeeded >= 256) // max number of sectors = 256
            {
                return;
            }

            // try to write to the sector we currently were in (if we had one)
            if (sectorNumber != 0 && offsetSectors == sectorsNeeded)
            {
                // The sector count is the same as before, so the chunk is overwritten in place and
                // the offset stays unchanged.
                WriteArray(sectorNumber, data, length);
            }
            else
            {
                // find an empty space
                if (_sectorFree == null)
                {
                    _sectorFree = new List<bool>(sectorsNeeded);
                }

                if (_chunkTimestamps == null)
                {
                    _chunkTimestamps = new int[SectorInts];
                }

                // free the current sector
                for (int j = 0; j < offsetSectors; j++)
                {
                    // The old sectors are released before the search, so the chunk may land on
                    // part of its previous place.
                    _sectorFree[sectorNumber + j] = true;
                }

                // The scan starts at the first free flag and tracks runs. For example, flags
                // taken, taken, free, taken, free, free with 2 needed restart at index 4, stop at
                // index 5 with a run of 2, and choose sector 4.
                int sectorIdx = _sectorFree.IndexOf(true);
                int consecutive = 0;
                if (sectorIdx != -1)
                {
                    // find consecutive sectors
                    for (int i = sectorIdx; i < _sectorFree.Count; i++)
                    {
                        if (consecutive != 0)
                        {
                            if (_sectorFree[i])
                            {
                                consecutive++;
                            }
                            else
                            {
                                consecutive = 0;
                            }
                        }
                        else if (_sectorFree[i])
                        {
                            sectorIdx = i;
                            consecutive = 1;
                        }

                        if (consecutive >= sectorsNeeded)
                        {
                            break;
                        }
                    }
                }

                if (consecutive >= sectorsNeeded)
                {
                    // found a large enough space. write to it.
                    sectorNumber = sectorIdx;
                    // The offset packs the sector and the count, e.g. sector 4 with 2 sectors is
                    // (4 << 8) | 2 = 1026.
                    SetOffset(x, z, (sectorNumber << 8) | sectorsNeeded);
                    for (int i = 0; i < sectorsNeeded; i++)
                    {
                        _sectorFree[sectorNumber + i] = false;
                    }

                    WriteArray(sectorNumber, data, length);
                }
                else
                {
                    // No free run is long enough, so zero sectors are appended at the end of the
                    // file and the chunk goes there; the map and _sizeDelta grow by the same
                    // amount.
                    _saveStream.Seek(_saveStream.Length, SeekOrigin.Begin);
                    sectorNumber = _sectorFree.Count; // new sector
                    for (int i = 0; i < sectorsNeeded; i++)
                    {
                        // sectorsNeeded of EMPTY_SECTOR
                        _saveStream.Write(EmptySector, 0, EmptySector.Length);
                        _sectorFree.Add(false);
                    }

                    _sizeDelta += SectorBytes*sectorsNeeded;

                    WriteArray(sectorNumber, data, length);
                    SetOffset(x, z, (sectorNumber << 8) | sectorsNeeded);
                }
            }

            //setTimestamp
            SetTimestamp(x, z, (int) (DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()/1000L));
        }

        private void SetTimestamp(int x, int z, int value)
        {
            _chunkTimestamps[x + (z*32)] = value;
            // The timestamp table starts at byte 4096, so slot 69 lives at byte 4372.
            _saveStream.Seek(SectorBytes + (((x + (z*32))*4)), SeekOrigin.Begin);
            WriteInt(value, _saveStream);
        }

        private void SetOffset(int x, int z, int offset)
        {
            _offsets[x + (z*32)] = offset;
            // The offset table starts at byte 0, so slot 69 lives at byte 276.
            _saveStream.Seek((x + (z*32))*4, SeekOrigin.Begin);
            WriteInt(offset, _saveStream);
        }

        private void WriteArray(int sectorNumber, byte[] data, int length)
        {
            _saveStream.Seek(sectorNumber*4096, SeekOrigin.Begin);
            // Matches what LoadFileInternal reads: a big-endian length that counts the version
            // byte, then the version byte 2, then the data.
            WriteInt(length + 1, _saveStream); // chunk length
            _saveStream.WriteByte(VersionDeflate); // chunk version number
            _saveStream.Write(data, 0, length); // chunk data
        }

        private BinaryWriter GetChunkDataOutputStream(Vector2i pos)
        {
            // Positions outside 0–31 on either axis throw.
            if (OutOfBounds(pos))
            {
                throw new IndexOutOfRangeException("OutOfBounds");
            }

            // Wraps a ChunkBuffer for this slot and this processor in a ZOutputStream.
            return new BinaryWriter(new ZOutputStream(new ChunkBuffer(pos, this), 9));
        }

        private static bool OutOfBounds(Vector2i pos)
        {
            return pos.X < 0 || pos.X >= 32 || pos.Z < 0 || pos.Z >= 32;
        }

        public NbtFile CreateFile(Vector2i coords = default(Vector2i))
        {
            // The default coordinates are (0,0), the key the level file uses; an existing tree is
            // returned rather than replaced, so its tags are kept.
            if (NbtFiles.ContainsKey(coords))
            {
                return NbtFiles[coords];
            }

            NbtFiles.Add(coords, new NbtFile());
            return NbtFiles[coords];
        }

        /// <summary>
        /// Static, so all instances share it; GetFileLocker returns it as the lock object.
        /// </summary>
        private static readonly Dictionary<string, object> FileNameLocker = new Dictionary<string, object>();

        private const int BufferSize = 4096; //4 Kb
        private const byte VersionDeflate = 2;
        private const int ChunkHeaderSize = 5;

        /// <summary>
        /// A zero-filled sector used to extend region files.
        /// </summary>
        private static readonly byte[] EmptySector = new byte[SectorBytes];

        private string _dirName;

        /// <summary>
        /// The region file open for the current SaveFile position; it is set only there and closed
        /// in that method's finally block.
        /// </summary>
        private Stream _saveStream;

        private FileStream GetSaveStream(Vector2i coords)
        {
            string fileName = FileBase.GetFileName(FileBase.GetFileCoords(coords));
            var mode = FileMode.OpenOrCreate;
            var access = FileAccess.ReadWrite;
            // OpenOrCreate with read/write access; a new file starts empty, and ReadOffsets then
            // gives it the two header sectors.
            FileStream fs = File.Open(_dirName + fileName, mode, access);

            ReadOffsets(fs);

            return fs;
        }
    }
}
