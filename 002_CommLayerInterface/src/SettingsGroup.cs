using System;
using System.Linq;

namespace CommLayerInterface
{
    /// <summary>
    /// A named list of item values; equality needs the same name and the same values in the same
    /// order.
    /// </summary>
    public sealed class SettingsGroup : IEquatable<SettingsGroup>
    {
        public string Name { get; set; }

        public ItemValue[] Values { get; set; }

        public bool Equals(SettingsGroup other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Values are compared by length first, then element by element; a null Values matches
            // only another null Values.
            return string.Equals(Name, other.Name) && (ReferenceEquals(Values, other.Values)
                || (Values != null && other.Values != null && Values.Length == other.Values.Length && Values.SequenceEqual(other.Values)));
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return Equals((SettingsGroup)obj);
        }

        public override int GetHashCode()
        {
            // Multiplying by 397 spreads the name hash before mixing; the Values part uses the
            // array contents, in order.
            return ((Name != null ? Name.GetHashCode() : 0)*397) 
                ^ (Values != null ? Values.Aggregate(0, (h, v) => (h * 31) ^ (v != null ? v.GetHashCode() : 0)) : 0);
        }
    }
}
