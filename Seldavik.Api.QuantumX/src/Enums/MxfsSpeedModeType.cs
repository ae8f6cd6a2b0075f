namespace Seldavik.Api.QuantumX.Enums
{
  /// <summary>
  /// The available MX Spider speed modes.
  /// </summary>
  public enum MxfsSpeedModeType
  {
    /// <summary>
    /// High speed.
    /// </summary>
    High = 1,

    /// <summary>
    /// Low speed.
    /// </summary>
    Low = 2
  }
}
