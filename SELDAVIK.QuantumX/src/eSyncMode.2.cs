namespace SELDAVIK.QuantumX
{
    using System.ComponentModel;

    using SELDAVIK.DeviceComponents;

    /// <summary>
	/// This enum is used for setting the Synchronisation mode between multiple QuantumX-MX840 modules.<br />
	/// One module needs to be set to Leader, the followers need to be configured for Follower.
	/// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter<eSyncMode>))]
	public enum eSyncMode
	{
	    /// <summary>
		/// The enum flags this value as invalid™. ;)
		/// </summary>
		[Browsable(false)]
		Unknown = -1,

		/// <summary>
		/// [de]Leader[en]Leader
		/// </summary>
		Leader = 0,

        /// <summary>
        /// [de]Master[en]Master
        /// </summary>
        [System.Obsolete("Please use Leader from now on in the spirit of anti-discrimination.")]
		Master = 0,

        /// <summary>
		/// [de]Follower[en]Follower
		/// </summary>
		Follower = 1,

        /// <summary>
        /// [de]Slave[en]Slave
        /// </summary>
        [System.Obsolete("Please use Follower from now on in the spirit of anti-discrimination.")]
		Slave = 1,

        /// <summary>
        /// [de]Einzelbetrieb[en]Single device
        /// </summary>
        Single = 2,
		
		/// <summary>
		/// [de]Nicht geändert[en]Not changed
		/// </summary>
		NotUsed = 3,
	}
}
