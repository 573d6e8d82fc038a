/*
 * Holds the fixed text keys that setup-handling code uses to name attributes. General keys sit at
 * the top level, and the nested classes group keys for a client header, a structure and a system
 * header. Nothing here changes at run time, so callers share the values without any call order.
 */
using System;

namespace SYSAVIA.Shared.Basic.BusinessLogic.SetupManager {
    public static class AttributeNames {
        /// <summary>
        /// These three are const, so their text is compiled into every caller and a change needs
        /// those callers rebuilt. The static readonly fields below are read at run time instead.
        /// </summary>
        public const string BIT_INDEX = "bitindex";
        public const string BIT_RANGE = "bitrange";
        public const string CALC_TYPE = "calctype";


        public static readonly string Active = "isActive";
        /// <summary>
        /// The key text is "bitStartPosition", not "bitPosition", so lookups must use this field
        /// rather than a literal built from its name.
        /// </summary>
        public static readonly string BitPosition = "bitStartPosition";
        public static readonly string Filters = "filters";
        public static readonly string Format = "format";
        public static readonly string Id = "id";
        public static readonly string IsNull = "isNull";
        public static readonly string ItemName = "itemName";
        public static readonly string LBound = "lbound";
        public static readonly string Length = "length";
        public static readonly string Maxvalue = "maxvalue";
        public static readonly string Minvalue = "minvalue";
        public static readonly string Name = "name";
        public static readonly string StartPosition = "startPosition";
        public static readonly string StdValue = "stdvalue";
        public static readonly string Type = "type";
        public static readonly string UBound = "ubound";
        public static readonly string Value = "value";
        public static readonly string Version = "version";


        public static class ClientHeader {
            /// <summary>
            /// Takes its value from AttributeNames.Name. The outer class is initialised first, so
            /// this is "name", and changing Name also changes this key.
            /// </summary>
            public static readonly string ClientHeaderName = AttributeNames.Name;
            public static readonly string Comment = "comment";
            public static readonly string CreatedBy = "createdBy";
            public static readonly string CreatedDate = "createdDate";
            public static readonly string Location = "location";
        }
        public static class Structure {
            public static readonly string PlcTypes = "plcTypes";
        }
        public static class SystemHeader {
            public static readonly string IpAddress = "ipAddress";
            public static readonly string KilnId = "kilnId";
            public static readonly string KilnIndex = "kilnIndex";
            public static readonly string KilnName = "kilnName";
            public static readonly string KilnType = "kilnType";
            public static readonly string PlcName = "plcName";
            public static readonly string PlcType = "plcType";
            /// <summary>
            /// Has the same text as TagNames.PlcVersion, so "plcVersion" is used both as a tag name
            /// and as an attribute name.
            /// </summary>
            public static readonly string PlcVersion = "plcVersion";
        }
    }
}
