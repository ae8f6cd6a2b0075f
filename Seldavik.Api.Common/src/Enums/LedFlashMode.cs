/*
 * LED flash colours, where Off is zero and is therefore the default value.
 */
namespace Seldavik.Api.Common.Enums
{
    public enum LedFlashMode
    {
        Off = 0,
        Green = 1,
        Yellow = 2,
        Red = 3
    }
}
