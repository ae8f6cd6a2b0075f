/*
 * Here zero is NotSupported; LinTable is an alias of Table and None of Off.
 */
namespace Seldavik.Api.Common.Enums
{
    public enum OutputScalingType
    {
        NotSupported = 0, Table = 1, Off = 2, LinTable = Table, None = Off
    }
}
