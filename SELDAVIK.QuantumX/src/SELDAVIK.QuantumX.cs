/*
 * Declares plain data carriers: internal structs that each pair an unsigned 64-bit timestamp with
 * one numeric value of a different type, a public struct holding a timestamp, a value and a status
 * code, and a two-state mode enum.
 */
using System;

namespace SELDAVIK.QuantumX
{
    #region AsyncTypes

    internal struct AsyncDouble
    {
        /// <summary>
        /// Every Async struct uses an unsigned 64-bit timestamp, whereas MeasurementValue stores
        /// its timestamp as a double.
        /// </summary>
        public UInt64 Timestamp;
        public double value;
    }
    internal struct AsyncFloat
    {
        public UInt64 Timestamp;
        public float value;
    }

    internal struct AsyncINT64
    {
        public UInt64 Timestamp;
        public Int64 value;
    }

    internal struct AsyncUINT64
    {
        public UInt64 Timestamp;
        public UInt64 value;
    }

    internal struct AsyncINT32
    {
        public UInt64 Timestamp;
        public int value;
    }

    internal struct AsyncUINT32
    {
        public UInt64 Timestamp;
        public UInt32 value;
    }

    #endregion

    #region EventArgs

    //EventArgs Async measurement data
    public struct MeasurementValue
    {
        public double TimeStamp;
        public Double Value;
        public int Status;

        /// <summary>
        /// Copies all three arguments unchanged; a default MeasurementValue instead has zero in
        /// every field.
        /// </summary>
        public MeasurementValue(double TimeStamp, Double Value, int Status)
        {
            this.TimeStamp = TimeStamp;
            this.Value = Value;
            this.Status = Status;
        }
    }

    /// <summary>
    /// modes of the extended sample rate feature
    /// Disable/enable
    /// </summary>
    public enum eExtendedSampleRateModes
    {
        /// <summary>
        /// Off is 0, so a default-initialized value of this enum reads as Off.
        /// </summary>
        Off = 0,
        On = 1,
    }


    #endregion
}
