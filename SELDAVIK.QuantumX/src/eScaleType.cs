/*
 * Scaling type, stored as 0 for none, 1 for electrical and 2 for physical.
 */
namespace SELDAVIK.QuantumX 
{
    using SELDAVIK.DeviceComponents;


    using System.Runtime.CompilerServices;

    public enum eScaleType
    {
        SCALETP_NONE = 0,
        SCALETP_ELECTRICAL = 1,
        SCALETP_PHYS = 2
    }
}
