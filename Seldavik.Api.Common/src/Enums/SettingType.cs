/*
 * Gives each kind of setting that a problem can concern a readable word or phrase, stored as the
 * string additional value on each enum member. The upper-case names such as DEVICE or ZERO are
 * aliases with the same number and the same text as their mixed-case partners. Either spelling
 * therefore yields one value and one message word. The numbers run from 0 to 50 without gaps.
 */
using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.Common.Enums
{
    /// <summary>
    /// The kind of setting a problem is about. The additional value is the text the problem
    /// messages show for it.
    /// </summary>
    [AdditionalValueType(typeof(string))]
    public enum SettingType
    {
        /// <summary>
        /// None is 0, so it is also what default(SettingType) or an unassigned field holds.
        /// </summary>
        [AdditionalValue("none")]
        None = 0,
        [AdditionalValue("common setting")]
        Common = 1,
        [AdditionalValue("generic setting")]
        Generic = 2,
        [AdditionalValue("device")]
        Device = 3,
        /// <summary>
        /// DEVICE has Device's number 3, and .NET may report either name for that value. The text
        /// is kept the same, so a message does not depend on which name is found.
        /// </summary>
        [AdditionalValue("device")]
        DEVICE = Device,
        [AdditionalValue("connector")]
        Connector = 4,
        [AdditionalValue("connector")]
        CONNECTOR = Connector,
        [AdditionalValue("channel")]
        Channel = 5,
        [AdditionalValue("channel")]
        CHANNEL = Channel,
        [AdditionalValue("signal")]
        Signal = 6,
        [AdditionalValue("signal")]
        SIGNAL = Signal,
        [AdditionalValue("sensor")]
        Sensor = 7,
        [AdditionalValue("sensor")]
        SENSOR = Sensor,
        [AdditionalValue("zero")]
        Zero = 8,
        [AdditionalValue("zero")]
        ZERO = Zero,
        [AdditionalValue("time source")]
        TimeSource = 9,
        [AdditionalValue("time source")]
        TIMESOURCE = TimeSource,
        /// <summary>
        /// TimeSourcePriorities has no upper-case alias; only the members from Device to TimeSource
        /// have one.
        /// </summary>
        [AdditionalValue("time source priorities")]
        TimeSourcePriorities = 10,
        [AdditionalValue("filter")]
        Filter = 11,
        [AdditionalValue("sample rate")]
        SampleRate = 12,
        [AdditionalValue("scaling")]
        Scaling = 13,
        [AdditionalValue("beginning of the scaling")]
        ScalingBegin = 14,
        [AdditionalValue("scaling specific setting")]
        ScalingSpecific = 15,
        [AdditionalValue("formula")]
        Formula = 16,
        [AdditionalValue("range")]
        Range = 17,
        [AdditionalValue("range value")]
        RangeValue = 18,
        [AdditionalValue("value")]
        Value = 19,
        [AdditionalValue("decimal position")]
        DecimalPosition = 20,
        [AdditionalValue("format")]
        Format = 21,
        [AdditionalValue("calibration mode")]
        CalibrationMode = 22,
        [AdditionalValue("hardware")]
        Hardware = 23,
        [AdditionalValue("software")]
        Software = 24,
        [AdditionalValue("application")]
        Application = 25,
        [AdditionalValue("core")]
        Core = 26,
        [AdditionalValue("additional feature")]
        AdditionalFeature = 27,
        [AdditionalValue("assignment")]
        Assignment = 28,
        [AdditionalValue("connection")]
        Connection = 29,
        [AdditionalValue("connection info")]
        ConnectionInfo = 30,
        [AdditionalValue("communication")]
        Communication = 31,
        [AdditionalValue("buffered setting")]
        Buffered = 32,
        [AdditionalValue("read")]
        Read = 33,
        [AdditionalValue("write")]
        Write = 34,
        [AdditionalValue("get")]
        Get = 35,
        [AdditionalValue("set")]
        Set = 36,
        /// <summary>
        /// The member is named Execute but its text reads execution, so a message shows the noun
        /// rather than the member name.
        /// </summary>
        [AdditionalValue("execution")]
        Execute = 37,
        [AdditionalValue("module specific setting")]
        ModuleSpecific = 38,
        [AdditionalValue("channel setting")]
        ChannelSetting = 39,
        [AdditionalValue("channel state")]
        ChannelState = 40,
        [AdditionalValue("connector state")]
        ConnectorState = 41,
        [AdditionalValue("signal state")]
        SignalState = 42,
        [AdditionalValue("sensor setting")]
        SensorSetting = 43,
        [AdditionalValue("sensor specific setting")]
        SensorSpecific = 44,
        [AdditionalValue("filter setting")]
        FilterSetting = 45,
        [AdditionalValue("device sync signal")]
        DeviceSyncSignal = 46,
        [AdditionalValue("extended sample rate mode")]
        ExtendedSampleRateMode = 47,
        /// <summary>
        /// The three TEDS members keep TEDS in capitals in their text, unlike the lower-case words
        /// of every other member.
        /// </summary>
        [AdditionalValue("TEDS activation")]
        TedsActivation = 48,
        [AdditionalValue("TEDS data")]
        TedsData = 49,
        /// <summary>
        /// TedsParameterization is the highest value, 50, so a member added after it without an
        /// explicit number would take 51.
        /// </summary>
        [AdditionalValue("TEDS parameterization")]
        TedsParameterization = 50
    }
}
