/*
 * Digital level Low or High, where LOW is an alias equal to Low.
 */
namespace Seldavik.Api.Common.Enums
{
    public enum DigitalValueType
    {
        Low = 0, High = 1, LOW = Low
    }
}
