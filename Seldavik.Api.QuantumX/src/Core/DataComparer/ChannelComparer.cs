/*
 * Sorts two channels by connector position, then by the simple name of each channel's runtime
 * type, then by XML address position; the first comparison that is not zero decides the result.
 */
using global::Seldavik.Api.Common.Entities.Channels;
using global::Seldavik.Api.QuantumX.Channels;

namespace Seldavik.Api.QuantumX.Core.DataComparer
{	
	internal static class ChannelComparer
	{
		internal static int CompareChannels(Channel channel1, Channel channel2)
		{
			// Both arguments must implement IQuantumXChannel, or these casts throw
			// InvalidCastException.
			var quantumXChannel = (IQuantumXChannel)channel1;
			var otherQuantumXChannel = (IQuantumXChannel)channel2;

			int result = quantumXChannel.ConnectorPosition.CompareTo(otherQuantumXChannel.ConnectorPosition);
			if (result != 0) { return result; }

			result = channel1.GetType().Name.CompareTo(channel2.GetType().Name);
			if (result != 0) { return result; }

			result = quantumXChannel.XmlAddressPosition.CompareTo(otherQuantumXChannel.XmlAddressPosition);
			return result;
		}
	}
}
