/*
 * Three delay mechanisms numbered 0 to 2, and Auto is the default value.
 */
namespace Seldavik.Api.Common.Enums
{
    public enum DelayMechanism
    {
        Auto = 0, E2E = 1, P2P = 2
    }
}
