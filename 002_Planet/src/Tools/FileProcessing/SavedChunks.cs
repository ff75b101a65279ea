/*
 * Keeps an in-memory set of chunk coordinates and stores it in the save's chunk file as NBT. Load
 * fills the set from that file, or seeds a default block when a saved map has no file; Add merges
 * chunks reported as changed; Save writes the whole set back through the shared NBT processor,
 * using the file registered under the zero key. Load and Save both use that processor entry, so
 * the file Load reads is the one Save updates.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Enums;
using Planet.Tools.Map;
using Zenjector.Interface;

namespace Planet.Tools.FileProcessing
{
    public class SavedChunks : FileBase, ISavedChunks, IReleasable
    {
        private readonly INbtFileProcessor _nbtFileProcessor;
        private readonly HashSet<Vector2i> _savedChunks;

        public bool Exists => SavedGame.SavedChunks.Exists;

        public SavedChunks(INbtFileProcessor nbtFileProcessor)
        {
            _nbtFileProcessor = nbtFileProcessor;
            _savedChunks = new HashSet<Vector2i>();
        }

        public IList<IReleasable> Release()
        {
            return null;
        }

        public void Add(List<Vector2i> changedChunks)
        {
            for (var i = 0; i < changedChunks.Count; i++)
            {
                _savedChunks.Add(changedChunks[i]);
            }
        }

        /// <summary>
        /// Adds to the existing set rather than replacing it, and returns that same instance, so
        /// the caller also sees later Add calls.
        /// </summary>
        public HashSet<Vector2i> Load(SingleplayerMapType mapType)
        {
            if (Exists)
            {
                var fc = LoadFile(SavedGame.SavedChunks.FullName);
                _nbtFileProcessor.LoadFile(fc.Contents, true, Vector2i.Zero);

                // Each entry is an inner list of two integers, X then Z, matching what Save
                // writes.
                foreach (var tag in _nbtFileProcessor.NbtFiles[Vector2i.Zero].Query<NbtList>("//Data/Coords").Tags)
                {
                    var x = (NbtInt)((NbtList)tag).Tags[0];
                    var z = (NbtInt)((NbtList)tag).Tags[1];
                    _savedChunks.Add(new Vector2i(x.Value, z.Value));
                }
            } else if (mapType == SingleplayerMapType.Saved)
            {
                // With no chunk file on a saved map, coordinates 0 to 9 on both axes are added,
                // 100 chunks in all.
                for (var i = 0; i<10; ++i)
                {
                    for (var j = 0; j < 10; ++j)
                    {
                        _savedChunks.Add(new Vector2i(i, j));   
                    }
                }
            }

            return _savedChunks;
        }

        public void Save()
        {
            // An empty set writes nothing, leaving any existing file on disk as it was.
            if (_savedChunks.Count == 0)
            {
                return;
            }

            var tagList = new NbtList("Coords");
            foreach (var v in _savedChunks)
            {
                tagList.Tags.Add(new NbtList(null, new List<NbtTag> {
                    new NbtInt(null, v.X),
                    new NbtInt(null, v.Z)
                }, NbtTagType.TAG_Int));
            }

            NbtFile nbtFile;
            // Reuses the file that Load read when present and replaces only its Coords list;
            // otherwise a new file with a Data compound is built.
            if (!_nbtFileProcessor.NbtFiles.TryGetValue(Vector2i.Zero, out nbtFile))
            {
                nbtFile = _nbtFileProcessor.CreateFile(default(Vector2i));
                nbtFile.RootTag.Tags.Add(new NbtCompound("Data", new List<NbtTag> { tagList }));
            }
            else
            {
                nbtFile.RootTag.Query<NbtCompound>("//Data").Set("Coords", tagList);
            }

            _nbtFileProcessor.SaveCompressedFile(SavedGame.SavedChunks.FullName);
        }

        public bool Contains (Vector2i coord)
        {
            return _savedChunks.Contains(coord);
        }
    }
}
