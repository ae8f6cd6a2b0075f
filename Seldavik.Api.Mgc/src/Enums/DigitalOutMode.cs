namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>
    /// Available values for the DigitalOut function mode. 
    /// </summary>
    public enum DigitalOutMode
    {
        /// <summary>
        /// The codes are not in declaration order; Adjustable is 1942 and LinkedToSignal is 1941.
        /// </summary>
        LogicalCombination = 1940,

        Adjustable = 1942,

        /// <summary>linked to signal</summary>
        LinkedToSignal = 1941
    }
}
