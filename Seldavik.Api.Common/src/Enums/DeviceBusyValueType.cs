/*
 * Device busy state, where -1 means not supported and 0 is also ClearUiBlockingLayer.
 */
namespace Seldavik.Api.Common.Enums
{
    public enum DeviceBusyValueType
    {
        NotSupported = -1, NotBusy = 0, Busy = 1,
        ClearUiBlockingLayer = NotBusy, DeviceIsBusy = Busy
    }
}
