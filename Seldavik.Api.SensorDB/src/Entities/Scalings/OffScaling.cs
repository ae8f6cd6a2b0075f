/*
 * Scaling reporting type Off, with no data or conversion of its own.
 */
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Scalings
{
    [System.Serializable]
    public class OffScaling : Scaling
    {
        public override ScalingType ScalingType =>
            ScalingType.Off;
    }
}
