/*
 * Three element kinds; Count follows with value 3, matching the kinds before it.
 */
using System.Windows.Forms;


namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// tachy elements
    /// </summary>
    public enum eElementType
    {
        LinTablePoints,
        PolynomialSegments,
        PolynomialCoefficients,
        Count,
    }
}
