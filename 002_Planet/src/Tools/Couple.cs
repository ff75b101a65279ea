using System;
using System.Collections.Generic;
using System.Globalization;

namespace Planet.Tools
{
    /// <summary>
    /// Two values kept together. As text it is "First:Second" (for example a server address and
    /// its port, "example.org:443"), which Parse reads back. Two couples are equal when their
    /// First and Second values are, so an address read twice compares equal.
    /// </summary>
    public class Couple<T1, T2>
    {
        private const char Separator = ':';

        public Couple()
        {
        }

        public Couple(T1 first, T2 second)
        {
            First = first;
            Second = second;
        }

        public T1 First { get; private set; }

        public T2 Second { get; private set; }

        public void Set(T1 first, T2 second)
        {
            First = first;
            Second = second;
        }

        /// <summary>
        /// Reads "First:Second", split at the last ':'. Returns false and keeps the old values when
        /// the text has no ':' or a part does not convert.
        /// </summary>
        public bool Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            int index = text.LastIndexOf(Separator);
            if (index < 0)
            {
                return false;
            }
            try
            {
                var first = (T1) Convert.ChangeType(text.Substring(0, index), typeof(T1), CultureInfo.InvariantCulture);
                var second = (T2) Convert.ChangeType(text.Substring(index + 1), typeof(T2), CultureInfo.InvariantCulture);
                First = first;
                Second = second;
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (InvalidCastException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        public static bool operator ==(Couple<T1, T2> a, Couple<T1, T2> b)
        {
            return ReferenceEquals(a, b) || !ReferenceEquals(a, null) && a.Equals(b);
        }

        public static bool operator !=(Couple<T1, T2> a, Couple<T1, T2> b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            var other = obj as Couple<T1, T2>;
            return !ReferenceEquals(other, null) &&
                   EqualityComparer<T1>.Default.Equals(First, other.First) &&
                   EqualityComparer<T2>.Default.Equals(Second, other.Second);
        }

        public override int GetHashCode()
        {
            return EqualityComparer<T1>.Default.GetHashCode(First) * 397 ^ EqualityComparer<T2>.Default.GetHashCode(Second);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", First, Separator, Second);
        }
    }
}
