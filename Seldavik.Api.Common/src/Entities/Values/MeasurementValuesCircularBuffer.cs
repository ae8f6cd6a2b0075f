namespace Seldavik.Api.Common.Entities.Values
{
    /// <summary>
    /// Circular buffer with always latest data, data can be added and removed from the buffer simultaneously
    /// </summary>
    internal class MeasurementValuesCircularBuffer : MeasurementValuesCircularBufferBase<double>
    {
        #region Constructor

        /// <summary>
        /// Constructor, creates a circular buffer 
        /// </summary>
        /// <param name="bufferSize">
        /// Defines the whole buffer size.
        /// </param>
        internal MeasurementValuesCircularBuffer(int bufferSize):base(bufferSize)
        {

        }

        #endregion Constructor

    }
}
