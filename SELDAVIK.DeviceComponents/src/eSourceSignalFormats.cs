using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// the signal formats which can be put on source 
    /// </summary>
    [Flags]
    [TypeConverter(typeof(LocalizedEnumConverter<eSourceSignalFormats>))]
    public enum eSourceSignalFormats
    {
        /// <summary>
        /// NONE is zero, so it adds nothing when combined and cannot be tested with HasFlag.
        /// </summary>
        NONE = 0,  // start with 1

        UINT32 = 1 << 0,


        INT32 = 1 << 1,


        UINT64 = 1 << 2,


        INT64 = 1 << 3,         // max bit value for int's


        /// <summary>
        /// The floating-point bits come directly after the integer bits, so Integer and
        /// Floatingpoint are adjacent masks.
        /// </summary>
        REAL32 = 1 << 4,    // compress and shift it otherwise the integer and float bit seperation differs from nax2


        REAL64 = 1 << 5,

        NIL = 1 << 6,


        /// <summary>
        /// Boolean
        /// </summary>
        BOOLEAN = 1 << 7,


        /// <summary>
        /// UINT8
        /// </summary>
        UINT8 = 1 << 8,


        /// <summary>
        /// Each async flag is its standard flag shifted left by 15, e.g. UINT32 bit 0 becomes bit
        /// 15; the Async masks below depend on this.
        /// </summary>
        ASYNC_UINT32 = 1 << 15,


        ASYNC_INT32 = 1 << 16,


        ASYNC_UINT64 = 1 << 17,


        ASYNC_INT64 = 1 << 18,


        ASYNC_REAL32 = 1 << 19,


        ASYNC_REAL64 = 1 << 20,


        /// <summary>
        /// BOOLEAN bit 7 shifted by 15 is bit 22, which matches this value so AllStandardAsync
        /// includes it.
        /// </summary>
        ASYNC_BOOLEAN = 1 << 22,


        /// <summary>
        /// 1 &lt;&lt; 31 is the sign bit of int, so this value is negative; its name is UNKNOWN, so
        /// it is not written to XML.
        /// </summary>
        UNKNOWN = 1 << 31,

        /// <summary>
        /// all integers
        /// </summary>
        Integer = UINT32 | INT32 | UINT64 | INT64,

        /// <summary>
        /// all integers async
        /// </summary>
        IntegerAsync = Integer << 15,

        /// <summary>
        /// all floatingpoints
        /// </summary>
        Floatingpoint = REAL32 | REAL64,

        /// <summary>
        /// all floatingpoints async
        /// </summary>
        FloatingpointAsync = Floatingpoint << 15,


        /// <summary>
        /// allstandard includes general standards like boolean
        /// </summary>
        AllStandard = Integer | Floatingpoint | NONE | BOOLEAN,


        /// <summary>
        /// all standards async
        /// </summary>
        AllStandardAsync = AllStandard << 15,

        /// <summary>
        /// all
        /// </summary>
        All = AllStandard | AllStandardAsync
    }
}
