/*
 * Wraps an NBT root compound and answers path queries against it through LibNbt's TagQuery. Coords
 * reads the Level/xPos and Level/zPos ints once and caches them. The processor uses Coords as its
 * dictionary key, so trees without those tags, such as the level settings file, are stored at
 * (0,0).
 */
using System.Collections.Generic;
using LibNbt.Queries;
using LibNbt.Tags;
using Planet.Tools.Map;

namespace Planet.Tools.FileProcessing
{
    public class NbtFile
    {
        private Vector2i? _coords;

        public Vector2i Coords
        {
            get
            {
                // Computed on the first read only; later changes to xPos or zPos in RootTag are
                // not reflected.
                _coords = _coords ?? new Vector2i(XPos, ZPos);
                return _coords.Value;
            }
        }

        public NbtCompound RootTag { get; set; }

        private int XPos
        {
            get
            {
                var xPos = 0;
                try
                {
                    // A missing path may throw KeyNotFoundException or return null; both cases
                    // give 0.
                    var nbtInt = Query<NbtInt>("//Level/xPos");
                    xPos = nbtInt != null ? nbtInt.Value : 0;
                }
                catch (KeyNotFoundException)
                {
                }

                return xPos;
            }
        }

        private int ZPos
        {
            get
            {
                var zPos = 0;
                try
                {
                    var nbtInt = Query<NbtInt>("//Level/zPos");
                    zPos = nbtInt != null ? nbtInt.Value : 0;
                }
                catch (KeyNotFoundException)
                {
                }

                return zPos;
            }
        }

        public NbtFile()
        {
            RootTag = new NbtCompound();
        }

        public NbtFile(NbtCompound rootTag)
        {
            RootTag = rootTag;
        }

        /// <summary>
        /// Returns true whenever Query does not throw, even when it returns null; any exception
        /// gives false.
        /// </summary>
        public bool Contains<T>(string query) where T : NbtTag
        {
            try
            {
                Query<T>(query);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Contains(string query)
        {
            try
            {
                Query(query);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public NbtTag Query(string query)
        {
            return Query<NbtTag>(query);
        }

        public T Query<T>(string query) where T : NbtTag
        {
            // The query text is parsed again on every call.
            var q = new TagQuery(query);
            return RootTag.Query<T>(q);
        }
    }
}
