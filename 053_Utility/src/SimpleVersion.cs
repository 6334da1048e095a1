/*
 * Holds a four-part version number set at construction and compares two instances part by part.
 */
using System;

namespace Utility
{
    public class SimpleVersion : IEquatable<SimpleVersion>
    {
        public SimpleVersion(int major, int minor, int micro, int update)
        {
            Major = major;
            Minor = minor;
            Micro = micro;
            Update = update;
        }

        public int Major { get; private set; }

        public int Minor { get; private set; }

        public int Micro { get; private set; }

        public int Update { get; private set; }

        /// <summary>
        /// A null argument compares unequal; otherwise all four parts, Major through Update, must
        /// match exactly.
        /// </summary>
        public bool Equals(SimpleVersion other)
        {
            if (other == null)
                return false;

            return Major == other.Major && Minor == other.Minor && Micro == other.Micro && Update == other.Update;

        }
    }
}
