/*
 * UI language choice; Default is zero, the value an unset field holds.
 */
namespace SELDAVIK.QuantumX
{
    public enum eUILanguage
    {
        Default = 0,
        English = 1,
        German = 2,
    }
}
