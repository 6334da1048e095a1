/*
 * Builds a list of legacy diagnostics values from an XML description, then asks a device node for
 * each value's memory-bank field and stores the raw numbers as the replies arrive.
 * GetDiagnosticsStructureFromXml runs first, and its result is passed to
 * ReadDiagnosticsValuesFromDriver. That method registers each value under a key and issues one
 * read per value. Each reply reaches Instance_DataChanged, which rebuilds the key from the memory
 * layout, decodes the bytes with the first byte least significant, and stores the result on the
 * matching value. A count of outstanding replies, shared by the request and callback paths, raises
 * ReadDone when it reaches zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;

namespace FeatureDiagnostics
{
    /// <summary>
    /// Holds per-batch state in the key dictionary and the outstanding count, so only one read
    /// batch should be in flight at a time; starting a new batch discards the previous batch's
    /// registrations.
    /// </summary>
    [Obsolete]
    public class DiagnosticsLegacyReader
    {
        private readonly IMemoryBankLoader _memoryBankLoader;
        /// <summary>
        /// Maps the node, memory bank and SwName of each requested value to the value object that
        /// the reply must update.
        /// </summary>
        private readonly Dictionary<DcDataKey, DiagnosticsLegacyValue> _keyDictionary;
        /// <summary>
        /// Counts replies still expected for the current batch; it is set to the number of
        /// requested values and decremented only when a reply matches a registered key.
        /// </summary>
        private int _messageQueueLength;

        /// <summary>
        /// Raised with the event arguments of the callback that brought the outstanding count to
        /// zero.
        /// </summary>
        public event EventHandler<DataChangedEventArgs> ReadDone;

        public DiagnosticsLegacyReader(IMemoryBankLoader memoryBankLoader)
        {
            _memoryBankLoader = memoryBankLoader;
            _keyDictionary = new Dictionary<DcDataKey, DiagnosticsLegacyValue>();
        }

        public IList<DiagnosticsLegacyValue> GetDiagnosticsStructureFromXml(string diagnosticsFile)
        {
            IList<DiagnosticsLegacyValue> returnValue = new List<DiagnosticsLegacyValue>();
            // Any failure inside the block, including a Single call finding zero or several
            // matches, is rethrown as an XmlException that keeps only the original message.
            try
            {
                var xDoc = XDocument.Parse(diagnosticsFile);

                // Each direct ValueItem child of a MessageQueue element describes one diagnostics
                // value, with shared settings plus a nested ValueItem carrying the concrete type.
                var topFlat = xDoc.Descendants("MessageQueue").Elements("ValueItem").ToList();
                foreach (var topElem in topFlat)
                {
                    var memBank = topElem.Descendants("MemoryBank").Single().Value;
                    var displayUnit = topElem.Descendants("DisplayUnit").Single().Value;
                    var mathOperator = topElem.Descendants("MathOperator").Single().Value;
                    int alterationFactorInt;
                    // A missing number or one that is not an integer leaves AlterationFactor null
                    // instead of failing the parse.
                    var alterationFactor = int.TryParse(topElem.Descendants("AlterationFactor").Single().Value, out alterationFactorInt) ? (int?)alterationFactorInt : null;
                    var elements = topElem.Descendants("ValueItem").ToList();
                    // Exactly one nested ValueItem may carry a Type attribute; none or more than
                    // one makes Single throw.
                    var outerType = topElem.Descendants("ValueItem").Select(o => o.Attribute("Type")).Single(o => o != null).Value;

                    switch (outerType)
                    {
                        case (nameof(SingleDiagnosticsLegacyValue)):
                            {
                                var diagVal = ExtractSingleDiagVal(elements.Descendants(nameof(SingleDiagnosticsLegacyValue)).Single());
                                diagVal.MemoryBank = memBank;
                                diagVal.DisplayUnit = displayUnit;
                                diagVal.MathOperator = mathOperator;
                                diagVal.AlterationFactor = alterationFactor;
                                returnValue.Add(diagVal);
                                break;
                            }
                            
                        case (nameof(BitCollectionDiagnosticsLegacyValue)):
                        {
                            var bitCollection = new BitCollectionDiagnosticsLegacyValue
                            {
                                MemoryBank = memBank,
                                DisplayUnit = displayUnit,
                                MathOperator = mathOperator,
                                BitValues = new List<BitSingleDiagnosticsLegacyValue>(),
                                AlterationFactor = alterationFactor,
                            };
                            var bitColl = elements.Descendants(nameof(BitCollectionDiagnosticsLegacyValue)).ToList();
                            bitCollection.SwName = bitColl.Descendants("SwName").Select(n => n.Value).Single(o => o != null);
                            foreach (var bitValue in bitColl.Elements("ValueItem"))
                            {
                                var bit = new BitSingleDiagnosticsLegacyValue
                                {
                                    DisplayName = bitValue.Descendants("DisplayName").Select(n => n.Value).Single(o => o != null),
                                    DisplayBit = int.Parse(bitValue.Descendants("DisplayBit").Select(n => n.Value).Single(o => o != null)),
                                };
                                bitCollection.BitValues.Add(bit);
                            }
                            returnValue.Add(bitCollection);
                            break;
                        }
            
                        case (nameof(ListDiagnosticsLegacyValue)):
                        {
                            var listValue = new ListDiagnosticsLegacyValue
                            {
                                MemoryBank = memBank,
                                DisplayUnit = displayUnit,
                                AlterationFactor = alterationFactor,
                                MathOperator = mathOperator
                            };
                            var diagValItems = elements.Descendants(nameof(ListDiagnosticsLegacyValue)).ToList();
                            listValue.DisplayName = diagValItems.Descendants("DisplayName").Select(n => n.Value).Single(o => o != null);
                            listValue.SwName = diagValItems.Descendants("SwName").Select(n => n.Value).Single(o => o != null);
                            var subDiagValItems = diagValItems.Elements("Entries").ToList();
                            // Each Entries element becomes one list item whose DriverValue stays
                            // null until FillListItems assigns it from a reply.
                            listValue.ListItems = subDiagValItems.Select(listItem => new DiagnosticsLegacyValueListItem
                            {
                                DisplayName = listItem.Value,
                                DriverValue = null
                            }).ToList();
                            returnValue.Add(listValue);
                            break;
                        }
                        default:
                            // Unrecognised types are turned into an XmlException by the catch
                            // below.
                            throw new Exception("Unknown diagnostics value type " + outerType);
                    }
                }
            }
            catch(Exception e)
            {
                throw new XmlException("Invalid DiagnosticsLegacy: " + e.Message);
            }
            return returnValue;
        }

        public void ReadDiagnosticsValuesFromDriver(IList<DiagnosticsLegacyValue> diagnosticsValues, NetworkNode node)
        {
            // Clearing the map and resetting the count means replies to earlier batches are
            // matched only if their key is registered again here.
            _keyDictionary.Clear();
            _messageQueueLength = diagnosticsValues.Count;
            foreach (var diagValue in diagnosticsValues)
            {
                var memoryBank = diagValue.MemoryBank;
                var structName = diagValue.SwName;

                var key = new DcDataKey { Node = node, DataContainer = memoryBank, Field = structName };
                // Dictionary.Add throws if an equal key is already present, so each value in one
                // batch must resolve to a distinct node, bank and field key.
                _keyDictionary.Add(key, diagValue);
                // Instance_DataChanged is passed as the completion callback, so results are
                // applied there rather than returned here.
                _memoryBankLoader.DataContainerRead(node, memoryBank, structName, Instance_DataChanged, null);
            }
        }

        private static SingleDiagnosticsLegacyValue ExtractSingleDiagVal(XElement singleNode)
        {
            return new SingleDiagnosticsLegacyValue
            {
                DisplayName = singleNode.Descendants(nameof(SingleDiagnosticsLegacyValue.DisplayName)).Select(n => n.Value).Single(o => o != null),
                SwName = singleNode.Descendants(nameof(SingleDiagnosticsLegacyValue.SwName)).Select(n => n.Value).Single(o => o != null),
            };
        }

        /// <summary>
        /// Returns a copy of length bytes starting at from, after checking that the whole range
        /// lies inside the array.
        /// </summary>
        private static IEnumerable<byte> SelectBytes(byte[] array, int from, int length)
        {
            if (array == null) throw new ArgumentNullException("array", "Invalid (null) reference");
            if (array.Length == 0) throw new ArgumentException("Array is EMPTY!");
            if (from < 0 || from > (array.Length - 1)) throw new ArgumentException("Parameter 'from' is outside the array!");
            if (length < 1) throw new ArgumentException("Parameter 'length' must be 4!");
            if ((from + length) > array.Length) throw new ArgumentException("Combination of 'from' and 'length' is too long!");

            var selected = new byte[length];
            Array.Copy(array, from, selected, 0, length);
            return selected;
        }

        /// <summary>
        /// Splits the reply evenly across the list items in order. For example, 8 bytes and 2 items
        /// give 4 bytes each: item 0 reads bytes 0 to 3 and item 1 reads bytes 4 to 7.
        /// </summary>
        private static void FillListItems(ListDiagnosticsLegacyValue listValue, byte[] data)
        {
            // A length that is not a whole multiple of the item count throws, with SwName as the
            // parameter name.
            if (data.Length % listValue.ListItems.Count != 0)
            {
                throw new ArgumentException("The dataitem count does not match with the dataitems in the diagnostics", listValue.SwName);
            }
            int listItemsLength = 0;
            int iter = 0;
            if (data.Length > 0)
            {
                listItemsLength = data.Length / listValue.ListItems.Count;
            }
            else
            {
                // Empty data leaves every item's DriverValue unchanged.
                return;
            }
            do
            {
                var bytes = SelectBytes(data, iter * listItemsLength, listItemsLength);
                listValue.ListItems[iter].DriverValue = ParseDriverValue(bytes);
                iter += 1;
            } while (iter < listValue.ListItems.Count);
        }

        /// <summary>
        /// Treats the first byte as least significant. For example, bytes 0x01, 0x02 are reversed
        /// to 0x02, 0x01, giving 0x02 and then 0x0201, or 513.
        /// </summary>
        private static uint ParseDriverValue(IEnumerable<byte> data)
        {
            var reversed = data.Reverse();
            uint adder = 0;
            foreach (var item in reversed)
            {
                // Shifting left discards the top bits, so with more than four bytes only the first
                // four bytes of data survive in the result.
                adder = (adder << 8) + item;
            }
            return adder;
        }

        private void Instance_DataChanged(object sender, DataChangedEventArgs eventArgs)
        {
            var message = eventArgs.CommunicationMessage;
            if (message != null)
            {
                // Looks up the reply's data container and address in the memory layout; DCName and
                // Identifier must equal the MemoryBank and SwName used in the request for the
                // lookup to succeed.
                var key = new DcDataKey
                {
                    Node = message.Node,
                    DataContainer = _memoryBankLoader.MemoryLayout.GetItem((int)message.DC, (int)message.Addr).DCName,
                    Field = _memoryBankLoader.MemoryLayout.GetItem((int)message.DC, (int)message.Addr).Identifier,
                };
                uint retVal = ParseDriverValue(message.Data);
                DiagnosticsLegacyValue diagElement;

                if (_keyDictionary.TryGetValue(key, out diagElement))
                {
                    var diagVal = diagElement as SingleDiagnosticsLegacyValue;
                    var listVal = diagElement as ListDiagnosticsLegacyValue;
                    var bitCollVal = diagElement as BitCollectionDiagnosticsLegacyValue;
                    if (diagVal != null)
                    {
                        diagVal.DriverValue = retVal;
                    }
                    else if (listVal != null)
                    {
                        FillListItems(listVal, message.Data);
                    }
                    else if (bitCollVal != null)
                    {
                        // Every bit entry receives the same whole decoded value, not an individual
                        // bit.
                        foreach (var bit in bitCollVal.BitValues)
                        {
                            bit.DriverValue = retVal;
                        }
                    }

                    _messageQueueLength--;
                }
            }
            // Checked after every callback, including a null message or one that matched no key,
            // so ReadDone fires whenever the count is zero at that point. A batch with no values
            // issues no reads and never raises it.
            if (_messageQueueLength == 0)
            {
                OnReadDone(eventArgs);
            }
        }

        private void OnReadDone(DataChangedEventArgs e)
        {
            // Reads the event field once into a local variable, so the null check and the
            // invocation use the same handler list.
            var handler = ReadDone;
            handler?.Invoke(this, e);
        }
    }
}
