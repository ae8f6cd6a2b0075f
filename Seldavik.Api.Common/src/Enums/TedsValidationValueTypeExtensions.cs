/*
 * Sorts TEDS validation results into connected, used, error and warning groups, each through a
 * switch over the same enum. The groups overlap: every value that counts as an error or a warning
 * also counts as connected. The pressure request values also count as used: above-amp is an error
 * as well, and below-amp is a warning as well. A value not listed in a switch returns false from
 * that method.
 */
namespace Seldavik.Api.Common.Enums
{
    public static class TedsValidationValueTypeExtensions
    {
        /// <summary>
        /// True for all ten listed states, including the error states and TedsDataNotUsed, so a
        /// checksum error still reports a connected TEDS.
        /// </summary>
        public static bool IsTedsConnected(this TedsValidationValueType tedsValidationValue)
        {
            switch (tedsValidationValue)
            {
                case TedsValidationValueType.TedsConnected:
                case TedsValidationValueType.TedsValid:
                case TedsValidationValueType.TedsChecksumError:
                case TedsValidationValueType.TedsDataEmpty:
                case TedsValidationValueType.TedsDataNotSupportedByConnector:
                case TedsValidationValueType.TedsDataParamBusy:
                case TedsValidationValueType.TedsDataNotUsed:
                case TedsValidationValueType.TedsValidRequestPressureEqualAmp:
                case TedsValidationValueType.TedsValidRequestPressureBelowAmp:
                case TedsValidationValueType.TedsValidRequestPressureAboveAmp:
                    return true;
                default:
                    return false;
            }
        }
        
        /// <summary>
        /// Narrower than IsTedsConnected: TedsDataNotUsed and the checksum, empty, unsupported and
        /// busy states are connected but return false here.
        /// </summary>
        public static bool IsTedsUsed(this TedsValidationValueType tedsValidationValue)
        {
            switch (tedsValidationValue)
            {
                case TedsValidationValueType.TedsConnected:
                case TedsValidationValueType.TedsValid:
                case TedsValidationValueType.TedsValidRequestPressureEqualAmp:
                case TedsValidationValueType.TedsValidRequestPressureBelowAmp:
                case TedsValidationValueType.TedsValidRequestPressureAboveAmp:
                    return true;
                default:
                    return false;
            }
        }
        
        /// <summary>
        /// TedsValidRequestPressureAboveAmp returns true both here and from IsTedsUsed.
        /// </summary>
        public static bool IsTedsError(this TedsValidationValueType tedsValidationValue)
        {
            switch (tedsValidationValue)
            {
                case TedsValidationValueType.TedsChecksumError:
                case TedsValidationValueType.TedsDataEmpty:
                case TedsValidationValueType.TedsDataNotSupportedByConnector:
                case TedsValidationValueType.TedsValidRequestPressureAboveAmp:
                    return true;
                default:
                    return false;
            }
        }
        
        /// <summary>
        /// TedsValidRequestPressureBelowAmp is a warning while also counting as used;
        /// TedsValidRequestPressureEqualAmp is neither an error nor a warning.
        /// </summary>
        public static bool IsTedsWarning(this TedsValidationValueType tedsValidationValue)
        {
            switch (tedsValidationValue)
            {
                case TedsValidationValueType.TedsDataParamBusy:
                case TedsValidationValueType.TedsValidRequestPressureBelowAmp:
                    return true;
                default:
                    return false;
            }
        }
    }
}
