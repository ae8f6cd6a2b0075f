using System;
using System.Runtime.InteropServices;

namespace SELDAVIK.TEDS.Data_Types
{
    /// <summary>
    /// Enum defines whether S2 ist enable or not
    /// </summary>
    [ComVisible(true), Guid("13D99FFF-87E3-42F8-988F-25CE91173B02")]
    public enum eS2Enable
    {
        /// <summary>
        /// S2 not used
        /// </summary>
        Off = 0,

        /// <summary>
        /// S2 reset after dynamic event
        /// </summary>
        Dynamic = 1,

        /// <summary>
        /// S2 resettable any time
        /// </summary>
        Static = 2
    }
}
