/*
 * Obsolete serialized page of luminaire types; the Order values fix the member order as
 * TotalItems, LastItemIndex, then the list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DatabaseHandler.EcoFactoryLink
{
    [DataContract]
    [Obsolete]
    public class LuminaireTypesCollection
    {
        [DataMember(Order = 1)]
        [Obsolete]
        public int TotalItems { get; set; }

        [DataMember(Order = 2)]
        [Obsolete]
        public int LastItemIndex { get; set; }

        [DataMember(Order = 3)]
        [Obsolete]
        public List<LuminaireType> LuminaireTypes { get; set; }
    }
}
