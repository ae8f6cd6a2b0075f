using System;

namespace Seldavik.Api.Common.Entities.Values
{
    /// <summary>
    /// Stores a inbound CAN message with header and payload.
    /// </summary>
    public class CanRawMessage
    {
        /// <summary>
        /// Contains the payload in bytes. 8 for CX and 64 for FX.
        /// </summary>
        public byte[] Payload { get; } = new byte[64];

        /// <summary>
        /// Creates a new raw CAN message
        /// </summary>
        /// <param name="timestamp">measured timestamp</param>
        /// <param name="header">measured header information</param>
        /// <param name="payload">measured payload information (1-8 or 1-64 elements)</param>
        public CanRawMessage(double timestamp, double header, double[] payload)
        {
            Timestamp = timestamp;

            // Reinterprets the bits of the double as a 64-bit integer instead of converting the
            // number, so the header bits arrive unchanged.
            Header = BitConverter.ToUInt64(BitConverter.GetBytes(header), 0);

            // Each double carries 8 payload bytes, so 8 doubles fill the 64-byte Payload; more
            // than 8 entries would run past the end and Array.Copy throws.
            for (var i = 0; i < payload.Length; i++)
            {
                var payloadBytes = BitConverter.GetBytes(payload[i]);
                // Element i lands at byte offset i * 8; for example payload[2] fills bytes 16 to
                // 23.
                Array.Copy(payloadBytes, 0, Payload, i * 8, 8);
            }
        }

        /// <summary>
        /// The timestamp of the message
        /// </summary>
        public double Timestamp { get; }

        /// <summary>
        /// Header of the message
        /// </summary>
        public ulong Header { get; }
    }
}
