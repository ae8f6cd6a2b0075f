namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// What the devices accept, by output type.
    /// </summary>
    public static class Device
    {
        /// <summary>
        /// The source signal formats an output of the given type accepts as input.
        /// </summary>
        /// <param name="outputType">The output type.</param>
        /// <param name="device">The device when its own limits are known, else null.</param>
        public static eSourceSignalFormats GetAcceptedSourceSignalFormats(eOutputType outputType, object device)
        {
            // Only the synchronous formats: a math output is computed from the sampled signals.
            return (outputType == eOutputType.UNKNOWN) ? eSourceSignalFormats.NONE : eSourceSignalFormats.AllStandard;
        }
    }
}
