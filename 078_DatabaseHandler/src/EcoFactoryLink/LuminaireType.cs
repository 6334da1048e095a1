/*
 * Obsolete data contract for one luminaire type; only IdLuminaire12Nc, LuminaireVersion and
 * CreateDate are kept in the luminaire table.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DatabaseHandler.EcoFactoryLink
{
    [DataContract]
    [Obsolete]
    public class LuminaireType
    {
        [DataMember]
        [Obsolete]
        public string ConfigDateTime { get; set; }

        /// <summary>
        /// Serialized under the name IdLuminaire12NC, which differs from the property name only in
        /// the case of the trailing C.
        /// </summary>
        [DataMember(Name = "IdLuminaire12NC")]
        [Obsolete]
        public string IdLuminaire12Nc { get; set; }

        [DataMember]
        [Obsolete]
        public string DeviceName { get; set; }

        [DataMember]
        [Obsolete]
        public string LuminaireVersion { get; set; }

        [DataMember]
        [Obsolete]
        public int MinLumenOutput { get; set; }

        [DataMember]
        [Obsolete]
        public int MaxLumenOutput { get; set; }

        [DataMember]
        [Obsolete]
        public int NominalPower { get; set; }

        [DataMember(Name = "NominalAOC")]
        [Obsolete]
        public int NominalAoc { get; set; }

        [DataMember]
        [Obsolete]
        public object ImageId { get; set; }

        [DataMember]
        [Obsolete]
        public List<List<int>> CorrectionTable { get; set; }

        /// <summary>
        /// Has no DataMember, so serialization skips it; GetLuminaireTypes fills it from the
        /// Timestamp column.
        /// </summary>
        public DateTime CreateDate { get; set; }
    }
}
