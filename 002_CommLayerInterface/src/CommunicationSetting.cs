/*
 * Holds an ordered array of settings groups, compared element by element, and copies values into
 * it from another setting. LoadSettings walks the source groups by index and loads values only
 * where the group at the same index here has the same name; it returns true if any step throws.
 */
using System;
using System.Linq;

namespace CommLayerInterface
{
    public sealed class CommunicationSetting : IEquatable<CommunicationSetting>
    {
        public CommunicationSetting()
        {
            // Starting with an empty array lets Groups.Count() and the hash loop run before any
            // groups are assigned.
            Groups = new SettingsGroup[0];
        }

        public SettingsGroup[] Groups { get; set; }

        public bool Equals(CommunicationSetting other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // SequenceEqual pairs groups by position using SettingsGroup equality, so the same
            // groups in another order are unequal.
            return Groups.SequenceEqual(other.Groups);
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
            return Equals((CommunicationSetting)obj);
        }

        public override int GetHashCode()
        {
            if (Groups == null)
            {
                return 0;
            }
            // Hash combines the group hashes in order, matching the element-wise Equals.
            unchecked
            {
                var hash = 17;
                foreach (var group in Groups)
                {
                    hash = hash * 31 + (group == null ? 0 : group.GetHashCode());
                }
                return hash;
            }
        }

        public bool LoadSettings(CommunicationSetting s)
        {
            var groups = s.Groups;
            try
            {
                for (var k = 0; k < groups.Length; k++)
                {
                    var group = groups[k];
                    // Source groups past this setting's count are skipped; e.g. here [A,B] and
                    // source [A,C,D] loads only A, since C's name differs from B and D has no
                    // slot.
                    if (Groups.Count() > k)
                    {
                        if (group.Name == Groups[k].Name)
                        {
                            int i;
                            for (i = 0; i < group.Values.Length; i++)
                            {
                                var settingValue = group.Values[i];
                                Groups[k].Values[i].LoadValue(settingValue);
                            }
                        }
                    }
                }
            }
            catch
            {
                // Values loaded before the exception stay loaded; a source group with more values
                // than its target lands here.
                return true;
            }
            return false;
        }
    }
}
