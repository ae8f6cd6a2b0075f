/*
 * Spectrum kinds start at 1, so zero has no name; ConnectedSensor equals Fiber.
 */
namespace Seldavik.Api.Common.Enums
{
    public enum FbgSpectrumType
    {
        Fiber = 1, Etalon = 2, GasCell = 3, ConnectedSensor = Fiber
    }
}
