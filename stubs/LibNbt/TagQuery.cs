// Stand-in for the LibNbt library (namespace LibNbt.Queries): a path of tag names such as "//Data/Player".
using System.Collections.Generic;

namespace LibNbt.Queries
{
    public class TagQuery
    {
        private readonly string _query;

        /// <summary>
        /// "/A/B" names the tag asked (A) and then its child B; "//Data" names an unnamed root and its
        /// child Data; an empty query names the tag asked.
        /// </summary>
        public TagQuery(string query)
        {
            _query = query ?? string.Empty;
            Parts = new List<string>();
            if (_query.Length > 0)
            {
                var parts = _query.Split('/');
                for (int i = 1; i < parts.Length; i++)
                {
                    Parts.Add(parts[i]);
                }
            }
        }

        internal List<string> Parts { get; private set; }

        public override string ToString()
        {
            return _query;
        }
    }
}
