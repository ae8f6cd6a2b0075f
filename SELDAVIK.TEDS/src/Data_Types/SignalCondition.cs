using System;
using System.Runtime.InteropServices;

using SELDAVIK.TEDS.Interfaces;

namespace SELDAVIK.TEDS.Data_Types
{
    // dummy namespace descriptor to get doxygen recognize our main namespace - otherwise the Doxyfile wouldn't need
    // to contain any EXTENSION_MAPPING of *.cs files to **.dox
    // http://stackoverflow.com/questions/2624937/is-there-a-way-to-put-namespace-documentation-comments-in-c-sharp
    /// <summary>
    /// Namespace containing all classes required to encapsulate TEDS-Data in C#
    /// </summary>
    internal class NamespaceDoc { }

    /// <summary>
    /// Signal conditioning
    /// </summary>
    [Serializable()]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None), 
    Guid("13D99FFF-87E3-42F8-988F-25CE911739D2")]
    public class SignalConditioning : ISignalConditioning
    {
        /// <summary>
        /// Indication of which signal conditioning properties are in use
        /// </summary>
        public eSignalConditioningUsage SignalConditioningUsage { get; set; }

        /// <summary>
        /// Type of a lowpass filter (e.g. Bessel)
        /// </summary>
        public string LowpassFilterCharact { get; set; }

        /// <summary>
        /// Cutoff frequency of a lowpass filter
        /// </summary>
        public double LowpassFilterFreq { get; set; }

        /// <summary>
        /// Cutoff frequency of a highpass filter
        /// </summary>
        public double HighpassFilterFreq { get; set; }

        /// <summary>
        /// Sensor output [Electrical_Units] with no load
        /// </summary>
        public double ZeroValue { get; set; }

        /// <summary>
        /// Sensor output [Electrical_Units] with a defined dummy load
        /// </summary>
        public double TaraValue { get; set; }

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public SignalConditioning() { }

        #endregion
    }
}
