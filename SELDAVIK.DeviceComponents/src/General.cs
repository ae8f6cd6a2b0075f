using System.Runtime.InteropServices;
using System.ComponentModel;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Pack = 1 keeps the native layout without padding between fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct stSigList
    {
        /// <summary>
        /// Count of valid entries in SigID, at most 64.
        /// </summary>
        public uint NumberOfSignals;

        /// <summary>
        /// SizeConst makes the marshaller copy exactly 64 elements inline, so SigID must hold at
        /// least 64 entries before marshalling to native code.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]   // constant array without pointers
        public uint[] SigID;
    }

    /// <summary>
    /// Control of reading TEDS
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter<eTedsUsage>))]
    public enum eTedsUsage
    {
        /// <summary>
        /// Don't use TEDS
        /// </summary>
        NO = 0,
        /// <summary>
        /// Use available TEDS for configuration
        /// </summary>
        AUTO = 1,
        /// <summary>
        /// All channels (where TEDS can be connected) have to have a proper TEDS
        /// </summary>
        REQUIRED = 2
    }
}
