/*
 * Device sync state, with -1 when the device can't report it.
 */
namespace Seldavik.Api.Common.Enums
{
    public enum DeviceSyncValueType
    {
        NotSupported = -1,
        NotInSync = 0,
        InSync = 1,
    }
}
