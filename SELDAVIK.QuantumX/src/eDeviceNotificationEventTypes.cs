/*
 * Notification event kinds; Unknown is zero, so an unset value reads as Unknown.
 */
namespace SELDAVIK.QuantumX
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public enum eDeviceNotificationEventTypes : int
    {
        Unknown = 0,
        Added = 1,
        Changed = 2,
        Removed = 3,
    }
}
