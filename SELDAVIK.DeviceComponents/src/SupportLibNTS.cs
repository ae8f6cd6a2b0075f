using System;
using System.Windows.Forms;


namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// max load interface
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IMaxElectricalSensor
    {
        /// <summary>
        /// uncalibrated max load
        /// </summary>
        double? MaxElectrical { get; set; }
    }
}

namespace System20
{
    /// <summary>
    /// encacsulates a method that has one parameter and returns a value of the type specified by the TResult parameter.
    /// </summary>
    /// <typeparam name="T">The type of the parameter of the method that this delegate encapsulates.</typeparam>
    /// <typeparam name="TResult">The type of the return value of the method that this delegate encapsulates.</typeparam>
    /// <param name="arg">The parameter of the method that this delegate encapsulates.</param>
    /// <returns></returns>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate TResult Func<in T, out TResult>(T arg);
}
