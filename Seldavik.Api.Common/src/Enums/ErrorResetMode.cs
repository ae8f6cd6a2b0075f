/*
 * Off shares -1 with NotSupported, so the two compare equal.
 */
namespace Seldavik.Api.Common.Enums
{
    public enum ErrorResetMode
    {
        NotSupported = -1, OnRead = 0, Delayed = 1, Off = NotSupported
    }
}
