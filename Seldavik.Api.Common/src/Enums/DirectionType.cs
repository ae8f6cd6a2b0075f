/*
 * Direction In or Out, with Input and Output as equal-valued aliases.
 */
namespace Seldavik.Api.Common.Enums
{
    public enum DirectionType
    {
        In = 0,
        Out = 1,
        Input = In,
        Output = Out
    }
}
