/*
 * Holds one scheduled memory operation (read, write, verify or copy) that XmlSerializer persists
 * as attributes, and turns its text Data into a byte array of DataSize bytes. Setting Data or
 * changing DataSize re-runs ParseData, which picks colon-separated per-byte parsing or
 * single-number parsing and reports failures through DataParseErrorOccurred. A failed parse leaves
 * DataArray holding its previous bytes. Until Data or DataSize is first set, DataArray is one zero
 * byte and not the parsed default string.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Scheduler
{
    [XmlType(TypeName = "DCItem")]
    public class DcItem : ScheduleItem
    {
        private DcItemType
            _type;

        [XmlAttribute("Type")]
        public DcItemType ItemType
        {
            get { return _type; }
            set {
                _type = value;
                InvokePropertyChanged( this, new EventArgs() );
            }
        }

        private string
            _dc = string.Empty;

        [XmlAttribute("DC")]
        public string Dc
        {
            get { return _dc; }
            set
            {
                // Null is stored as an empty string, so readers and ToString never see null;
                // Field, ToDc and ToField follow the same rule.
                _dc = value ?? string.Empty;
                InvokePropertyChanged( this, new EventArgs() );
            }
        }

        private string
            _field = string.Empty;

        [XmlAttribute("Addr")]
        public string Field
        {
            get { return _field; }
            set
            {
                _field = value ?? string.Empty;
                InvokePropertyChanged( this, new EventArgs() );
            }
        }

        private byte[]
            _data = new byte[ 1 ];

        private string
            _dataString = "FFFFFF";

        private int
            _dataSize = 1;

        private string
            _toDc = string.Empty;

        private string
            _toField = string.Empty;

        /// <summary>
        /// Set to false on every failed parse and true only after a full parse that replaces _data.
        /// </summary>
        private bool _dataCorrectlyParsed;

        public event EventHandler<ParseErrorEventArgs> DataParseErrorOccurred;

        [XmlAttribute("ToDC")]
        public string ToDc
        {
            get { return _toDc; }
            set
            {
                _toDc = value ?? string.Empty;
                InvokePropertyChanged( this, new EventArgs() );
            }
        }

        [XmlAttribute("ToAddr")]
        public string ToField
        {
            get { return _toField; }
            set
            {
                _toField = value ?? string.Empty;
                InvokePropertyChanged( this, new EventArgs() );
            }
        }


        [XmlAttribute("DataSize")]
        public int DataSize
        {
            get { return _dataSize; }
            set
            {
                // Assigning the same size does nothing, so no reparse and no error is raised for
                // it.
                if ( _dataSize != value )
                {
                    _dataSize = value;
                    ParseData();
                }
            }
        }

        [XmlAttribute("Data")]
        public string Data
        {
            get { return _dataString; }
            set
            {
                _dataString = value;
                ParseData();
                InvokePropertyChanged( this, new EventArgs() );
            }
        }

        [XmlIgnore]
        public byte[] DataArray
        {
            get { return _data; }
        }


        [XmlIgnore]
        public bool ShowMemoryBankDetails
        {
            get;
            set;
        }


        /// <summary>
        /// Returns an empty string unless ShowMemoryBankDetails is set. Otherwise it prints the
        /// type and the fields that matter for it: Read shows Dc, Write and Verify show Data, and
        /// Copy shows both source and target.
        /// </summary>
        public override string ToString()
        {
            var builder = "";

            if ( ShowMemoryBankDetails == false )
            {
                return builder;
            }

            builder += $"{ItemType}";

            switch ( ItemType )
            {
                case DcItemType.Read:
                    builder += $" at: {Field}, offset {Dc}";
                    break;
                case DcItemType.Write:
                case DcItemType.Verify:
                    builder += $" at: {Field}, offset {Data}";
                    break;
                case DcItemType.Copy:
                    builder += $" from: {Field}, offset {Dc}, to: {ToField}, offset {ToDc}";
                    break;
                default:
                    builder += $" at: {Field}";
                    break;
            }

            return builder;
        }

        /// <summary>
        /// Rejects text with more colon-separated parts than DataSize allows before any buffer is
        /// built. For example, "1:2:3" with DataSize 2 fails here. Parsing writes into a fresh
        /// array, so _data is replaced only on success.
        /// </summary>
        private void ParseData()
        {
            if ( _dataString.Contains( ":" ) && _dataString.Count( x => x == ':' ) + 1 > _dataSize )
            {
                _dataCorrectlyParsed = false;
                ReportError( string.Format( SchedulerResources.rq, _dataSize ) );
                return;
            }

            var parsedData = new byte[ _dataSize ];

            if ( _dataString.Contains( ":" ) )
            {
                if ( ParseMemoryBankData( ref parsedData ) == false )
                {
                    return;
                }
            }
            else if ( ParseSingleValueData( ref parsedData ) == false )
            {
                return;
            }

            _dataCorrectlyParsed = true;
            _data                = parsedData;
        }

        /// <summary>
        /// Each part is tried as decimal first and only then as hex. So "10" gives 10, not 16,
        /// while "FF" fails decimal and gives 255. With fewer parts than DataSize, the trailing
        /// bytes stay zero, so "1:2" at size 4 becomes 01 02 00 00.
        /// </summary>
        private bool ParseMemoryBankData( ref byte[] parsedData )
        {
            var memoryBankData = _dataString.Split( new[] { ':' } );
            for ( var index = 0; index < memoryBankData.Length; index += 1 )
            {
                if ( byte.TryParse( memoryBankData[ index ], out byte value ) )
                {
                    parsedData[ index ] = value;
                    continue;
                }

                if ( byte.TryParse( memoryBankData[ index ], System.Globalization.NumberStyles.AllowHexSpecifier, null, out value ) )
                {
                    parsedData[ index ] = value;
                    continue;
                }

                _dataCorrectlyParsed = false;
                ReportError( string.Format( SchedulerResources.rs, memoryBankData[ index ] ) );
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the text as one unsigned decimal number and stores it big-endian, right-aligned in
        /// DataSize bytes.
        /// </summary>
        private bool ParseSingleValueData( ref byte[] parsedData )
        {
            if ( !ulong.TryParse( _dataString, out var value ) )
            {
                _dataCorrectlyParsed = false;
                ReportError( string.Format( SchedulerResources.rt, _dataString ) );
                return false;
            }

            if ( CheckBounds( value, out var maxValue ) == false )
            {
                _dataCorrectlyParsed = false;
                ReportError( string.Format( SchedulerResources.rr, _dataString, maxValue ) );
                return false;
            }

            // The bytes are reversed on little-endian machines, so the most significant byte comes
            // first.
            var tempData = BitConverter.GetBytes( value );
            if ( BitConverter.IsLittleEndian )
            {
                Array.Reverse( tempData );
            }

            // For example, 258 at size 3 gives 00..00 01 02 with offset 5, and the last three
            // bytes copied are 00 01 02. At size 10 the offset is -2, so all eight bytes land from
            // index 2 and the first two stay zero.
            var offset = tempData.Length - _dataSize;
            if ( offset >= 0 )
            {
                Array.Copy( tempData, offset, parsedData, 0, _dataSize );
            }
            else
            {
                Array.Copy( tempData, 0, parsedData, -offset, tempData.Length );
            }

            return true;
        }

        /// <summary>
        /// For size 2 the mask is ulong.MaxValue &lt;&lt; 16 and maxValue is 65535, so 70000 fails.
        /// Sizes of 8 or more use a zero mask, because shifting a ulong by 64 would wrap to a shift
        /// of 0. Size 0 gives maxValue 0, so only 0 passes.
        /// </summary>
        private bool CheckBounds( ulong value, out ulong maxValue )
        {
            var mask = _dataSize >= 8 ? 0UL : ulong.MaxValue << ( _dataSize * 8 );
            maxValue = ~mask;
            return ( value & mask ) == 0;
        }

        /// <summary>
        /// With no subscribers the error is dropped silently; callers still see the false result.
        /// </summary>
        private void ReportError( string message )
        {
            if ( DataParseErrorOccurred == null )
            {
                return;
            }

            DataParseErrorOccurred( this, new ParseErrorEventArgs( message ) );
        }

        public enum DcItemType
        {
            Read = 0,
            Write = 1,
            Verify = 2,
            Copy = 3
        }
    }
}
