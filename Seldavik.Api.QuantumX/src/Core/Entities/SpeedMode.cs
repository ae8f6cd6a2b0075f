using Seldavik.Api.QuantumX.Enums;

namespace Seldavik.Api.QuantumX.Core.Entities
{
  /// <summary>
  /// The available speed modes of the MX Spider.
  /// </summary>
  public class SpeedMode
  {
    private int _maxChannels;

    /// <summary>
    /// Gets or sets the speed mode type of this <see cref="SpeedMode"/> instance.
    /// </summary>
    public MxfsSpeedModeType SpeedModeType { get; set; }

    /// <summary>
    /// Gets the maximum count of channels of this <see cref="SpeedMode"/> instance.
    /// </summary>
    public int MaxChannels
    {
      get
      {
        return _maxChannels;
      }
      // Only this assembly can set the channel limit, so callers outside it see it as read-only.
      internal set
      {
        _maxChannels = value;
      }
    }

    public override string ToString()
    {
      // The speed mode appears by its enum name, e.g. "High-speed mode with maximum of 8
      // channels".
      return string.Format("{0}-speed mode with maximum of {1} channels",
        SpeedModeType,
        MaxChannels);
    }
  }
}
