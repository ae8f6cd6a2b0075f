/*
 * Matches statuses by origin, meaning the original ID plus connector, channel and signal identity,
 * and finds or replaces them in a list by that match.
 */
using System.Collections.Generic;

namespace Seldavik.Api.Common.Entities.Statuses
{
	public static class DeviceStatusExtensions
	{
		/// <summary>
		/// Subtype and Value are not compared, and two missing (null) parts count as equal.
		/// </summary>
		public static bool HasSameSource(this DeviceStatus thisStatus, DeviceStatus status)
		{
			if (thisStatus.OriginalID != status.OriginalID)
			{
				return false;
			}

			var thisUniqueId = thisStatus.Connector?.GetUniqueID();
			var uniqueId = status.Connector?.GetUniqueID();
			if (thisUniqueId != uniqueId)
			{
				return false;
			}
			thisUniqueId = thisStatus.Channel?.GetUniqueID();
			uniqueId = status.Channel?.GetUniqueID();
			if (thisUniqueId != uniqueId)
			{
				return false;
			}
			thisUniqueId = thisStatus.Signal?.GetUniqueID();
			uniqueId = status.Signal?.GetUniqueID();
			if (thisUniqueId != uniqueId)
			{
				return false;
			}
			return true;
		}

		public static DeviceStatus FindStatusWithSameSource(this List<DeviceStatus> statusList, DeviceStatus status)
		{
			return statusList.Find(x => x.HasSameSource(status));
		}
		public static void ReplaceStatusWithSameSource(this List<DeviceStatus> statusList, DeviceStatus status)
		{
			// Only the first match is replaced; with no match the list stays unchanged and the
			// status is not added.
			var index = statusList.FindIndex(x => x.HasSameSource(status));
			if (index >= 0)
			{
				statusList[index] = status;
			}
		}
	}
}
