namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>
    /// Call setValue with E_TRIGGER_OPERATION_MODE
    /// </summary>
    public enum TriggerOperationMode
    {
        /// <summary>
        /// Off. 6713
        /// </summary>
        StandAlone = 6713,

        /// <summary>
        /// Slave. 6712
        /// </summary>
        TriggerSlave = 6712,

        /// <summary>
        /// Master. 6711
        /// </summary>
        TriggerMaster = 6711,
    }
}
