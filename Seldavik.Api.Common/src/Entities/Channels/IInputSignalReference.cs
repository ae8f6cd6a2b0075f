/*
 * Declares two settable strings, one referencing an input module and one an input signal.
 */
namespace Seldavik.Api.Common.Entities.Channels
{
    public interface IInputSignalReference
    {
        string InputModuleReference { get; set; }
        string InputSignalReference { get; set; }
    }
}
