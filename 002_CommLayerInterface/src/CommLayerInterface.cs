using System;
using System.Xml.Serialization;
using Utility;
using NetworkLayout;

using System.ComponentModel;

namespace CommLayerInterface
{
    /// <summary>
    /// Data container to contain a value and possibly information about valid set of values.
    /// </summary>
    public sealed partial class ItemValue : IEquatable<ItemValue>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemValue"/> class.
        /// </summary>
        public ItemValue()
        {
            // Defaults match the DefaultValue attributes below, so a new item accepts the full
            // unsigned 16-bit range of 0 to 65535 and starts out valid.
            MaxValue = ushort.MaxValue;
            MinValue = 0;
            IsValid = true;
        }

        #region Public properties
        /// <summary>
        /// Gets or sets the name of the item.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// The value of the item.
        /// </summary>
        public string Value
        {
            get;
            set;
        }

        /// <summary>
        /// Type of item value.
        /// </summary>
        [XmlIgnore]
        public SettingsType ItemType
        {
            get;
            set;
        }

        /// <summary>
        /// Choosen item/value.
        /// Only used when one of the values in the list should be shown e.g. a combobox.
        /// </summary>
        [XmlIgnore]
        public ItemValue ChosenValue
        {
            get;
            set;
        }

        /// <summary>
        /// Valid set of values.
        /// </summary>
        [XmlIgnore]
        public ItemValue[] Items
        {
            get;
            set;
        }

        /// <summary>
        /// Maximum value of key.
        /// Only used on numeric input values.
        /// </summary>
        [XmlIgnore]
        [DefaultValue(UInt16.MaxValue)]
        public int MaxValue
        {
            get;
            set;
        }

        /// <summary>
        /// Minimum value of key.
        /// Only used on numeric input values.
        /// </summary>
        [XmlIgnore]
        [DefaultValue(0)]
        public int MinValue
        {
            get;
            set;
        }

        /// <summary>
        /// Is the value valid.
        /// Only used on numeric input values.
        /// </summary>
        [XmlIgnore]
        [DefaultValue(true)]
        public bool IsValid
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the xml items.
        /// </summary>
        /// <value>The xml items.</value>
        public ItemValue[] XmlItems
        {
            get
            {
                // When a choice has been made, only that one item is written out, as a one-element
                // array. Otherwise the whole list of valid values is written.
                return ChosenValue != null
                           ? new[] { ChosenValue }
                           : Items;
            }

            set
            {
                // On read, a one-element array is always taken as the saved choice. So a list
                // holding exactly one valid value comes back as ChosenValue and Items is left
                // unchanged.
                if (value.Length == 1)
                {
                    ChosenValue = value[0];
                }
                else
                {
                    Items = value;
                }
            }
        }
        #endregion Public properties

        #region Object overrides
        /// <summary>
        /// Compares the same fields as GetHashCode: ChosenValue by value, Items by array reference.
        /// </summary>
        public bool Equals(ItemValue other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return string.Equals(Name, other.Name) && string.Equals(Value, other.Value) && ItemType == other.ItemType &&
                   Equals(ChosenValue, other.ChosenValue) && Equals(Items, other.Items) &&
                   MaxValue == other.MaxValue && MinValue == other.MinValue && IsValid == other.IsValid;
        }

        public override bool Equals(object obj)
        {
            // A null or a different runtime type is never equal, and the same reference always is.
            // Field comparison is left to Equals(ItemValue).
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((ItemValue)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Fields are combined with the multiplier 397 inside an unchecked block, so
                // overflow wraps instead of throwing.
                int hashCode = (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Value != null ? Value.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int)ItemType;
                hashCode = (hashCode * 397) ^ (ChosenValue != null ? ChosenValue.GetHashCode() : 0);
                // Items contributes the hash of its array reference, so two arrays with equal
                // contents give different hashes.
                hashCode = (hashCode * 397) ^ (Items != null ? Items.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ MaxValue;
                hashCode = (hashCode * 397) ^ MinValue;
                hashCode = (hashCode * 397) ^ IsValid.GetHashCode();
                return hashCode;
            }
        }
        #endregion Object overrides

        /// <summary>
        /// Tries to find a matching ItemValue to load the values of 'val' into.
        /// </summary>
        /// <param name="val"></param>
        public void LoadValue(ItemValue val)
        {
            // this: "container", set values..
            if (val.Name == this.Name)
            {
                //update value
                this.Value = val.Value;
            }

            // try to find value..
            if(val.XmlItems != null)
            {
                // A one-element XmlItems is read as a saved choice. It is matched by Value against
                // the valid items, and the match is loaded recursively.
                if(val.XmlItems.Length == 1)
                {
                    // only one chosen?
                    if(Items != null)
                    {
                        // The loop does not stop at the first match. If several items share the
                        // Value, each one is loaded and the last becomes ChosenValue.
                        foreach(ItemValue currentItem in Items)
                        {
                            if(currentItem.Value == val.XmlItems[0].Value)
                            {
                                // ChosenValue points at the existing entry in Items rather than
                                // the loaded object, so the choice stays one of the valid values.
                                ChosenValue = currentItem;
                                currentItem.LoadValue(val.XmlItems[0]);
                            }
                        }
                    }
                }
                else if(Items != null && Items.Length == val.XmlItems.Length)
                {
                    // Equal-length lists are paired by position, not by name. Lists of different
                    // lengths are not loaded at all.
                    for(int i = 0; i < Items.Length; ++i)
                    {
                        ItemValue currentItem = Items[i];
                        // Find correspondance
                        currentItem.LoadValue(val.XmlItems[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Name is the display text, for example in a combobox, so an item without a name shows as
        /// empty.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Control device settings.
    /// </summary>
    public class ControlDevice
    {
        /// <summary>
        /// Gets or sets the Rest command
        /// </summary>
        public Int32 Rest { get; set; }

        /// <summary>
        /// Gets or sets the Inhibit command.
        /// </summary>
        public Int32 Inhibit { get; set; }

        /// <summary>
        /// Gets or sets the ReLight command.
        /// </summary>
        public Int32 ReLight { get; set; }

        /// <summary>
        /// Gets or sets the StartFunctionTest command.
        /// </summary>
        public Int32 StartFunctionTest { get; set; }

        /// <summary>
        /// Gets or sets the StartDurationTest command.
        /// </summary>
        public Int32 StartDurationTest { get; set; }

        /// <summary>
        /// Gets or sets the StopTest command.
        /// </summary>
        public Int32 StopTest { get; set; }
    }

    /// <summary>
    /// Lightcontrol settings.
    /// </summary>
    public class LightControl
    {
        /// <summary>
        /// Gets or sets the Up command.
        /// </summary>
        public Int32 Up { get; set; }

        /// <summary>
        /// Gets or sets the Down command.
        /// </summary>
        public Int32 Down { get; set; }

        /// <summary>
        /// Gets or sets the Max command.
        /// </summary>
        public Int32 Max { get; set; }

        /// <summary>
        /// Gets or sets the Min command.
        /// </summary>
        public Int32 Min { get; set; }

        /// <summary>
        /// Gets or sets the On command.
        /// </summary>
        public Int32 On { get; set; }

        /// <summary>
        /// Gets or sets the Off command.
        /// </summary>
        public Int32 Off { get; set; }

        /// <summary>
        ///  Gets or sets the DirectArcPower command
        /// </summary>
        public Int32 DirectArcPower { get; set; }

        /// <summary>
        /// Gets or sets the Query Actual Level command.
        /// </summary>
        public Int32 QueryActualLevel { get; set; }
    }
}
