/*
 * Data contract for one fixture type; every property is a DataMember, so all of them take part in
 * serialization. CloudDatabaseHandler stores and reads back every field except FixtureTypeId and
 * DeviceTypes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DatabaseHandler.EcoFactoryLink
{
    [DataContract]
    public class FixtureType
    {
        [DataMember]
        public string FixtureTypeId { get; set; }

        [DataMember]
        public string CommercialName { get; set; }

        [DataMember]
        public int MinLumenOutput { get; set; }

        [DataMember]
        public int MaxLumenOutput { get; set; }

        [DataMember]
        public int NominalPower { get; set; }

        [DataMember]
        public int NominalAoc { get; set; }

        [DataMember]
        public int Variant { get; set; }

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public string OemCustomData1 { get; set; }

        [DataMember]
        public string OemCustomData2 { get; set; }

        [DataMember]
        public string OemCustomData3 { get; set; }

        [DataMember]
        public string Uid12Nc { get; set; }

        /// <summary>
        /// Serialized but never written to the FixtureType table, so it is null on objects returned
        /// by GetFixtureTypes.
        /// </summary>
        [DataMember]
        public List<string> DeviceTypes { get; set; }
    }
}
