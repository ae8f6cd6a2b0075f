namespace Seldavik.Api.Common.Entities.TimeSources
{
	/// <summary>
	/// Time source that is not supported.
	/// </summary>
	public class NotSupportedTimeSource : TimeSource
	{
	}
}
