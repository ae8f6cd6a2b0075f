/*
 * Two spacing modes; Synchronous, DecimateValues and None are all equal to Equidistant.
 */
namespace Seldavik.Api.Common.Enums
{
    public enum SynchronousMode
    {
        Equidistant = 0, 
        NonEquidistant = 1,
        Synchronous = Equidistant, DecimateValues = Equidistant, None = Equidistant,
        Asynchronous = NonEquidistant
    }
}
