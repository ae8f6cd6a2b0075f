/*
 * LED display modes: normal, or blinking in one of three colours.
 */
namespace SELDAVIK.QuantumX
{
    public enum eLedMode : int
    {
        Normal = 0,
        Blink_Green = 1,
        Blink_Orange = 2,
        Blink_Red = 3
    }
}
