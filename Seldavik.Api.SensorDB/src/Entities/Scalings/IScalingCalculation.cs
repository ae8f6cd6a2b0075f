namespace Seldavik.Api.SensorDB.Entities.Scalings
{
    /// <summary>
    /// Interface for CalculateEngineeringValue().
    /// </summary>
    public interface IScalingCalculation
    {
        /// <summary>
        /// Maximum electrical input value.
        /// </summary>
        /// <value>Electrical input maximum.</value>
        decimal MaxElectricalRange { get; }

        /// <summary>
        /// Calculates an engineering (output) value based on the given electrical input value and the configured scaling table.
        /// </summary>
        /// <param name="electricalValue">The electrical value to convert.</param>
        /// <returns>The calculated engineering value</returns>
        decimal CalculateEngineeringValue(decimal electricalValue);
    }
}
