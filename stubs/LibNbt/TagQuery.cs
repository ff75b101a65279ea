// Stand-in for the LibNbt library (namespace LibNbt.Queries): a path of tag names such as "//Data/Player".
using System;
using System.Collections.Generic;

namespace LibNbt.Queries
{
    public class TagQuery
    {
        private readonly string _query;

        /// <summary>"/A/B": the tag asked, named A, then its child B; "//A/B": a tag named A at any depth; "": the tag asked.</summary>
        public TagQuery(string query)
        {
            _query = query ?? string.Empty;
            FromAnyDepth = _query.StartsWith("//");
            Parts = new List<string>(_query.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
        }

        internal bool FromAnyDepth { get; private set; }

        internal List<string> Parts { get; private set; }

        public override string ToString()
        {
            return _query;
        }
    }
}
