using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Scalings
{
    /// <summary>
    /// Used when a Type is read from a device which is not supported by the api.
    /// </summary>
    public class NotSupportedOutputScaling : OutputScaling
    {
         /// <summary>
        /// Type of the scaling
        /// </summary>
        public override OutputScalingType ScalingType
        {
            // Fixed value; this type stands for any scaling type read from a device that the api
            // does not know.
            get { return OutputScalingType.NotSupported; }
        }
    }
}
