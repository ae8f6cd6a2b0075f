/*
 * Scaling reporting type NotSupported, adding no data or conversion of its own.
 */
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Scalings
{
    [System.Serializable]
    public class NotSupportedScaling : Scaling
    {
        public override ScalingType ScalingType =>
            ScalingType.NotSupported;
    }
}
