/*
 * Checks that the device parameter classes survive a round trip through XML. FilledObjects pairs
 * each object, set away from its defaults, with a fresh object of the same type. The theory
 * requires that Clone gives identical XML and that the filled XML differs from the fresh one, so a
 * value lost in cloning, or a class that writes nothing, fails. The other facts read hand-written
 * XML through constructors or ConvertFromXML. They cover missing elements, a wrong root, an empty
 * string, wrapper elements, Count and the culture. FilledFiberChannel builds a channel with every
 * child set, for the theory and for read-back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using SELDAVIK.DeviceComponents;
using Xunit;

namespace SELDAVIK.DeviceComponents.Tests
{
    /// <summary>
    /// The parameter classes written to XML and read back.
    /// </summary>
    public class XmlParamTests
    {
        /// <summary>
        /// Each row holds a filled object and a fresh object of the same type. The fresh one is the
        /// baseline that the filled XML must differ from.
        /// </summary>
        public static IEnumerable<object[]> FilledObjects()
        {
            var logic = new Logic();
            logic.Type.ActiveType = eLogicTypes.XOR;
            logic.StateOnError = eLogicalStates.LOG_1;
            // Count is raised before Inputs[2] is used. Logic_CountInXml_SizesTheInputs checks
            // that the count sizes the inputs.
            logic.Count = 3;
            logic.Inputs[2].SignalReference = "Math_Index3.Signal1";
            logic.Signals[1].SignalName = "Logic out";
            yield return new object[] { logic, new Logic() };

            var onError = new AnalogOutOnError();
            onError.ActiveType = eAnalogOutOnErrorMode.FixValue;
            // NegInvalid is set to -2.25, away from the -10 default checked in
            // ConvertFromXML_MissingElements_KeepTheirDefaults, so a dropped element would show up
            // in the comparison.
            onError.FixValue.PosInvalid = 5.5;
            onError.FixValue.NegInvalid = -2.25;
            yield return new object[] { onError, new AnalogOutOnError() };

            yield return new object[] { new OpticalStraingage { KFactor = 0.78 }, new OpticalStraingage() };
            yield return new object[] { new OpticalTemperature { CalibrationFactorS0 = 1, CalibrationFactorS3 = -0.5 }, new OpticalTemperature() };
            yield return new object[] { new OpticalAccelerometer { CalibrationFactorS = 12.5 }, new OpticalAccelerometer() };
            yield return new object[] { new OpticalGeneric { CalibrationFactorS1 = 3, CalibrationFactorS2 = 4 }, new OpticalGeneric() };
            yield return new object[] { new OpticalWavelength { Type = eWavelengthValueTypes.ABSOLUTE }, new OpticalWavelength() };

            var ethercat = new EtherCatReceiveChannel(3) { Active = eActive.ACTIVE, SignalName = "Rx 4" };
            ethercat.ScalingType.Gain = 2.5;
            ethercat.ScalingType.Offset = -1;
            ethercat.OutputUnit.UserText = "N";
            ethercat.AsyncSignal.MaxRepTime = 0.5;
            yield return new object[] { ethercat, new EtherCatReceiveChannel() };

            var connector = new FiberConnector { DetectionThreshold = 0.3, FiberChannels = new[] { FilledFiberChannel(0), FilledFiberChannel(1) } };
            yield return new object[] { connector, new FiberConnector() };

            // This object is filled by parsing XML rather than by setters, so the theory also
            // covers values that arrived through reading.
            yield return new object[] { new FiberInfo("<Fiber><HardwareRevision>2</HardwareRevision><FPGAVersion>1.4</FPGAVersion><FPGADate>2019-03-01</FPGADate></Fiber>"), new FiberInfo() };

            var speedMode = new SampleRateSpeedMode();
            speedMode.Request.Mode = eSampleRateSpeedModes.High;
            yield return new object[] { speedMode, new SampleRateSpeedMode() };
        }

        [Theory]
        [MemberData(nameof(FilledObjects))]
        public void ConvertToXML_ThenClone_ReadsBackTheSameValues(IXmlParamSupport filled, IXmlParamSupport fresh)
        {
            // The XML is taken from the original before cloning, so the comparison below really
            // sets the clone against its source.
            string xml = filled.ConvertToXML();

            var copy = (IXmlParamSupport)filled.Clone();

            Assert.Equal(xml, copy.ConvertToXML());
            Assert.NotEqual(fresh.ConvertToXML(), xml);
        }

        [Fact]
        public void DataRateDomain_Clone_KeepsTheRequest()
        {
            // DataRateDomain is checked outside the theory, on the Request value itself as well as
            // on its XML.
            var domain = new DataRateDomain { Request = eDataRateDomain.DECIMAL };

            var copy = (DataRateDomain)domain.Clone();

            Assert.Equal(eDataRateDomain.DECIMAL, copy.Request);
            Assert.Equal(domain.ConvertToXML(), copy.ConvertToXML());
        }

        [Fact]
        public void FiberChannel_ReadBack_KeepsEveryChild()
        {
            // Index 2 gives Number 2 and the name "FBG &B <3>". The & and < must be escaped when
            // written and unescaped when read for the name to come back equal.
            var channel = new FiberChannel(FilledFiberChannel(2).ConvertToXML());

            Assert.Equal(2, channel.Number);
            Assert.Equal(eActive.ACTIVE, channel.Active);
            Assert.Equal("FBG &B <3>", channel.ChannelName);
            Assert.Equal("um/m", channel.OutputUnit.UserText);
            Assert.Equal(1520.0, channel.DetectionRange.WavelengthLow);
            Assert.Equal(1550.5, channel.Sensor.RefWavelength);
            Assert.Equal(100.0, channel.SyncSignal.OutputRate);
            Assert.Equal(0.25, channel.ZeroOffset.Offset);
            Assert.Equal(eActive.ACTIVE, channel.TestSignal.Active);
        }

        [Fact]
        public void ConvertFromXML_MissingElements_KeepTheirDefaults()
        {
            // Only PosInvalid is present, so NegInvalid keeps its default of -10.
            var fixValue = new AnalogOutOnErrorFixValue("<FixValue><PosInvalid>3</PosInvalid></FixValue>");
            // With no TestSignal element the property stays null. Sensor, also missing, still
            // exists with RefWavelength 0.
            var channel = new FiberChannel("<FiberChannel address=\"1\"><ChannelName>x</ChannelName></FiberChannel>");
            // An empty Scaling element gives a gain of 1, not 0.
            var scaling = new ScalingType("<Scaling/>");

            Assert.Equal(3.0, fixValue.PosInvalid);
            Assert.Equal(-10.0, fixValue.NegInvalid);
            Assert.Equal(eActive.UNKNOWN, channel.Active);
            Assert.Null(channel.TestSignal);
            Assert.Equal(0.0, channel.Sensor.RefWavelength);
            Assert.Equal(1.0, scaling.Gain);
        }

        [Fact]
        public void ConvertFromXML_OtherRootOrEmpty_ResetsToDefaults()
        {
            // Values are set first so that the asserts show a reset to 0, not merely untouched
            // values. The WavelengthLow of 5 under the wrong root is ignored.
            var range = new DetectionRange { WavelengthLow = 1, WavelengthHigh = 2 };
            var domain = new DataRateDomain();

            range.ConvertFromXML("<Other><WavelengthLow>5</WavelengthLow></Other>");
            // An empty string resets Request to UNKNOWN instead of throwing.
            domain.ConvertFromXML("");

            Assert.Equal(0.0, range.WavelengthLow);
            Assert.Equal(0.0, range.WavelengthHigh);
            Assert.Equal(eDataRateDomain.UNKNOWN, domain.Request);
        }

        [Fact]
        public void SampleRateSpeedMode_ReadsRequestAndCurrentWrappers()
        {
            // Request and Current are wrapper elements; Current is read into CurrentState. Mode 2
            // reads as Low and 1 as High, so the element holds a number.
            var speedMode = new SampleRateSpeedMode(
                "<SpeedMode><Request><Mode>2</Mode></Request><Current><Mode>1</Mode><MaxChannels>4</MaxChannels></Current></SpeedMode>");

            Assert.Equal(eSampleRateSpeedModes.Low, speedMode.Request.Mode);
            Assert.Equal(eSampleRateSpeedModes.High, speedMode.CurrentState.Mode);
            Assert.Equal(4, speedMode.CurrentState.MaxChannels);
        }

        [Fact]
        public void Logic_CountInXml_SizesTheInputs()
        {
            var logic = new Logic("<Logic><Count>3</Count><Input><SignalReference>a</SignalReference></Input>"
                + "<Input><SignalReference>b</SignalReference></Input><Input><SignalReference>c</SignalReference></Input></Logic>");

            Assert.Equal(3, logic.Count);
            Assert.Equal("c", logic.Inputs[2].SignalReference);
            // AcceptedSourceSignalFormats is AllStandard even though the XML has no such element.
            Assert.Equal(eSourceSignalFormats.AllStandard, logic.Inputs[0].AcceptedSourceSignalFormats);
            // Signals has two entries whatever the Count, here 3.
            Assert.Equal(2, logic.Signals.Length);
        }

        [Fact]
        public void Numbers_AreWrittenAndReadWithPoint_WhateverTheCulture()
        {
            // The culture belongs to the thread, so it is saved and restored in finally to keep
            // other tests on that thread unaffected.
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            try
            {
                // German formatting uses a comma for the decimal separator, so writing by the
                // current culture would give "1510,25". The assert demands the point.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                var range = new DetectionRange { WavelengthLow = 1510.25 };

                string xml = range.ConvertToXML();

                Assert.Contains("<WavelengthLow>1510.25</WavelengthLow>", xml);
                Assert.Equal(1510.25, new DetectionRange(xml).WavelengthLow);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        /// <summary>
        /// The index sets Number, and index plus one goes into the name: 0 gives "FBG &amp;B
        /// &lt;1&gt;".
        /// </summary>
        private static FiberChannel FilledFiberChannel(int index)
        {
            var channel = new FiberChannel { Number = index, Active = eActive.ACTIVE, ChannelName = "FBG &B <" + (index + 1) + ">" };
            channel.OutputUnit.UserText = "um/m";
            channel.DetectionRange.WavelengthLow = 1520.0;
            channel.DetectionRange.WavelengthHigh = 1530.0;
            channel.Sensor.RefWavelength = 1550.5;
            channel.SyncSignal.SignalName = "Strain";
            channel.SyncSignal.OutputRate = 100.0;
            channel.ZeroOffset.Offset = 0.25;
            // TestSignal can be null, as the missing-element test shows, so it is given an object
            // of its own.
            channel.TestSignal = new TestSignal { Active = eActive.ACTIVE };
            return channel;
        }
    }
}
