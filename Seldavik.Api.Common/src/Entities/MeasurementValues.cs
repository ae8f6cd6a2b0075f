namespace Seldavik.Api.Common.Entities
{
    /// <summary>
    /// Measurement value received from device
    /// </summary>
    public class MeasurementValues : Values.MeasurementValuesBase<double>
    {
		/// <summary>
		/// constructor
		/// </summary>
		public MeasurementValues()
		{}
    }
}
