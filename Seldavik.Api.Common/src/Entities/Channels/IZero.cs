/*
 * Gives implementers a single readable and writable property of type Zero.
 */
namespace Seldavik.Api.Common.Entities.Channels
{
    public interface IZero
    {
        Zero Zero { get; set; }
    }
}
