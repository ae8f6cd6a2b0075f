/*
 * Exposes an optional maximum electrical value that can be read and set.
 */
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace SELDAVIK.DeviceComponents
{
    [ComVisible(false)]
    public interface IMaxElectricalSensor
    {
        double? MaxElectrical {get; set;}
    }
}
