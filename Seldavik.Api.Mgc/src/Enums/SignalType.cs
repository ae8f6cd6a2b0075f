namespace Seldavik.Api.Mgc.Enums
{
	/// <summary>
	/// Call getValue with E_SIGNAL_TYPE.
	/// </summary>
	public enum SignalType
	{
		/// <summary>
		/// 16 (E_SIGNAL_TYPE_STANDARD_SIGNAL)
		/// </summary>
		StandardSignal = 16,

		/// <summary>
		/// 32 (E_SIGNAL_TYPE_MODE_SIGNAL)
		/// </summary>
		ModeSignal = 32,

		/// <summary>
		/// 64 (E_SIGNAL_TYPE_MODE_DEPENDENT_SIGNAL)
		/// </summary>
		ModeDependentSignal = 64
	}
}
