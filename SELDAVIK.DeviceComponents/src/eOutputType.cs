using System.Windows.Forms;


namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// output channel type 
    /// </summary>
    public enum eOutputType
    {
        /// <summary>
        /// unknown
        /// </summary>
        UNKNOWN = -1,    // this value can not be used for storage; tells only UI to load the xml string via CUtils

        /// <summary>
        /// Stored as a number in XML, so existing members must keep their values and new ones can
        /// only be added at the end.
        /// </summary>
        AnalogOut = 0,   // never change, xml value !!!

        CanBus,

        Ethercat,

        DigitalIO,

        Profinet,

        XcpOnEthernet,

        MathRMS,

        MathRotationalVibration,

        MathAngleDifference,

        MathAddMultiply,

        MathMatrix,

        MathPID,

        MathPidModeDynamic,

        MathLogic,

        PeakAnalogSignal,

        PeakControlInput,

        LimitSwitch
    }
}
