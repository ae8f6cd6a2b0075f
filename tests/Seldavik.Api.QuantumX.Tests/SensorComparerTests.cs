using System.Collections.Generic;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.QuantumX.Channels;
using Seldavik.Api.QuantumX.Core.DataComparer;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Xunit;

namespace Seldavik.Api.QuantumX.Tests
{
    /// <summary>
    /// The comparison of the user's sensors with the ones read back from the device.
    /// </summary>
    public class SensorComparerTests
    {
        [Fact]
        public void ChannelsWithoutSensorAndSensorsWithoutScaling_AreComparedWithoutThrowing()
        {
            var problems = new List<Problem>();
            // A user channel without sensor takes nothing from the device's sensor.
            var analogIn = new QuantumXAnalogInChannel();
            SensorComparer.CompareAndTakeChanges(analogIn, new QuantumXAnalogInChannel { Sensor = new VoltageSensor() }, null, problems);
            Assert.Null(analogIn.Sensor);
            Assert.Empty(problems);

            // An FBG sensor that the device's channel lacks is reported, not thrown.
            SensorComparer.CompareAndTakeChanges(new QuantumXFbgChannel { Sensor = new FbgWavelengthSensor() }, new QuantumXFbgChannel(), null, problems);
            Assert.NotEmpty(problems);
            Assert.All(problems, problem => Assert.IsType<TypeNotSupportedError>(problem));

            // A user sensor without scaling has no range to narrow.
            var fbgWithoutScaling = new FbgStrainGaugeSensor();
            SensorComparer.CompareAndTakeChanges(fbgWithoutScaling, new FbgStrainGaugeSensor { Scaling = new InternalScaling() }, null, problems);
            Assert.Null(fbgWithoutScaling.Scaling);
        }
    }
}
