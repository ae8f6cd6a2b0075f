/*
 * Names of Sensor and Scaling properties, used by SensorComparer to exclude properties from its
 * reflection comparison and to label range warnings.
 */
namespace Seldavik.Api.QuantumX.Constants
{
    internal class PropertyName
    {
        #region Sensor 

        internal const string SENSOR_SENSORID = "SensorID";
        internal const string SENSOR_CATEGORYPOSITIONNO = "CategoryPositionNo";
        internal const string SENSOR_ISUSERDEFINED = "IsUserDefined";
        internal const string SENSOR_LASTMODIFIEDDATE = "LastModifiedDate";

        #endregion

        #region Scaling

        internal const string SCALING_ISENGINEERINGRANGERMS = "IsEngineeringRangeRms";
        /// <summary>
        /// Max and Min are changed only by AdaptEngineeringRange, which narrows them rather than
        /// copying the device's values.
        /// </summary>
        internal const string SCALING_MAXENGINEERINGRANGE = "MaxEngineeringRange";
        internal const string SCALING_MINENGINEERINGRANGE = "MinEngineeringRange";

        #endregion
    }
}
