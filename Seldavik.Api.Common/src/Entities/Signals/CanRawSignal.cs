using Seldavik.Api.Common.Entities.Values;
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.Common.Entities.Signals
{
    /// <summary>
    /// Stores one CAN RAW type signal including its measurement values with raw CAN messages.
    /// </summary>
    public abstract class CanRawSignal : GenericSignal<CanRawMessage>
    {
        public override void SetGenericMeasurementValues(double[] timeStamps, double[] measurementValues,
            MeasurementValueState[] states, int numberOfValuesToAdd)
        {          
            // Each message takes 10 doubles: timestamp, header, and 8 payload doubles. For example
            // 30 values give 3 messages, and any remainder is dropped.
            var numberOfCmValues = numberOfValuesToAdd / 10;

            var cmValues = new CanRawMessage[numberOfCmValues];
            var timeStampValues = new double[numberOfCmValues];
            var statusValues = new MeasurementValueState[numberOfCmValues];

            // The loop runs over the whole 10-value records within numberOfValuesToAdd, so the array
            // may be longer than the values in use.
            for (int i = 0; i < numberOfCmValues * 10; i = i + 10)
            {
                var timeStamp = measurementValues[i];
                var id = measurementValues[i + 1];
                var payload = new []
                {
                    measurementValues[i + 2],
                    measurementValues[i + 3],
                    measurementValues[i + 4],
                    measurementValues[i + 5],
                    measurementValues[i + 6],
                    measurementValues[i + 7],
                    measurementValues[i + 8],
                    measurementValues[i + 9]
                };
                cmValues[i/10] = new CanRawMessage(timeStamp, id, payload);
                timeStampValues[i/10] = timeStamp;
                // Raw messages are always marked Valid; the states passed in are not used.
                statusValues[i/10] = MeasurementValueState.Valid;
            }

            AddValuesToCircularBuffer(cmValues, timeStampValues, statusValues, numberOfCmValues); 
        }
    }
}
