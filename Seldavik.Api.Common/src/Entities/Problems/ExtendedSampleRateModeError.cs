using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Utils;
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Problems
{
    /// <summary>
    /// Class for SampleRateMode errors caused by sending SetExtendedSampleRate asynchronously to an amplifier. Extended errors are transmitted within ErrorCodeKeys.
    /// </summary>
    public class ExtendedSampleRateModeError : Error
    {
        /// <summary>
        /// Message of the error.
        /// </summary>
        public override string Message { get { return GetMessage(); } }

        /// <summary>
        /// ErrorCodeKey belonging to the error.
        /// </summary>
        public string ErrorCodeKey { get; private set; }

        /// <summary>
        /// An extended error based on an ExtendedSampleRateMode command
        /// </summary>
        /// <param name="device">Device, which has thrown the error.</param>
        /// <param name="errorCodeKey">Key yielding more information about the occurred error. Please refer to the documentation for further information.</param>
        public ExtendedSampleRateModeError(Device device, string errorCodeKey)
            : base(device, Enums.SettingType.ExtendedSampleRateMode)
        {
            // The SettingType is always ExtendedSampleRateMode for this error, fixed in the base
            // call, so callers cannot pass another one.
            ErrorCodeKey = errorCodeKey;
        }
        /// <summary>
        /// An extended error based on an ExtendedSampleRateMode command
        /// </summary>
        /// <param name="device">Device, which has thrown the error.</param>
        /// <param name="connector">Connector, which has thrown the error.</param>
        /// <param name="errorCodeKey">Key yielding more information about the occurred error. Please refer to the documentation for further information.</param>
        public ExtendedSampleRateModeError(Device device, Connector connector, string errorCodeKey)
            : base(device, connector, Enums.SettingType.ExtendedSampleRateMode)
        {
            ErrorCodeKey = errorCodeKey;
        }

        /// <summary>
        /// The message carries no ErrorCodeKey; the detail comes only from OriginalMessage, which
        /// is appended after the setting name, so a null or empty OriginalMessage leaves just the
        /// first sentence.
        /// </summary>
        private string GetMessage()
        {
            // The cast to object makes the call pick the params-array overload of string.Format
            // explicitly instead of relying on overload resolution.
            return string.Format("Setting the '{0}' failed. {1}", (object)EnumConverter<SettingType>.ToAdditionalValueFromValue((int)SettingType), OriginalMessage);
        }
    }
}
