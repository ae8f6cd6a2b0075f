/*
 * Scaling reporting type Internal, adding no data or conversion of its own.
 */
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Scalings
{
    [System.Serializable]
    public class InternalScaling : Scaling
    {
        public override ScalingType ScalingType =>
            ScalingType.Internal;
    }
}
