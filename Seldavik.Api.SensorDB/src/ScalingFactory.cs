/*
 * Turns a ScalingType value into a new instance of the matching Scaling subclass, so callers get
 * the right scaling object from a type code. Six types, the standardized and Simple variants,
 * share NotSupportedScaling, and any value without a case throws.
 */
using System;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB
{
    public static class ScalingFactory
    {
        public static Scaling CreateScaling(ScalingType scalingType)
        {
            // The null start value is never returned, because every case either assigns a new
            // object or throws.
            Scaling scaling = null;
            switch (scalingType)
            {
                // These six labels fall through to one shared result, so each yields a
                // NotSupportedScaling instead of its own type.
                case ScalingType.NotSupported:
                case ScalingType.TwoPointStandardized:
                case ScalingType.TowPointPlusOneStandardized:
                case ScalingType.FourPointStandardized:
                case ScalingType.FourPointPlusOneStandardized:
                case ScalingType.Simple:
                    scaling = new NotSupportedScaling();
                    break;
                case ScalingType.TwoPoint:
                    scaling = new TwoPointScaling();
                    break;
                case ScalingType.ZeroSpan:
                    scaling = new ZeroSpanScaling();
                    break;
                case ScalingType.Table:
                    scaling = new TableScaling();
                    break;
                case ScalingType.Polynomial:
                    scaling = new PolynomialScaling();
                    break;
                case ScalingType.Gage:
                    scaling = new GageFactorScaling();
                    break;
                case ScalingType.Internal:
                    scaling = new InternalScaling();
                    break;
                case ScalingType.CanBus:
                    scaling = new CanBusScaling();
                    break;
                case ScalingType.Off:
                    scaling = new OffScaling();
                    break;
                // Any value without a case lands here, including integers cast to ScalingType that
                // match no member, so the method never returns null.
                default:
                    throw new NotImplementedException(string.Format("No implementation for scaling type: {0} in ScalingFactory", scalingType));
            }
            // Each call builds a new object, so callers never share one instance.
            return scaling;
        }
    }
}
