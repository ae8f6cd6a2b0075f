/*
 * Gives implementers one settable string property that holds their unit text.
 */
namespace Seldavik.Api.Common.Entities.Channels
{
    public interface IUnit
    {
        string Unit { get; set; }
    }
}
