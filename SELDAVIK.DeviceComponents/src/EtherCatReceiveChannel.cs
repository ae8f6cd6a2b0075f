/*
 * Describes one receive channel: a number, an active state, a signal name and three nested
 * parameter objects, stored as a Receive element whose address attribute carries the number.
 * ConvertToXML writes the address as the stored index plus one. ConvertFromXML resets the scalar
 * fields and tells each nested object to reset itself before parsing, so an empty input or a
 * missing Receive node yields defaults. The index is not reset, so in those cases it keeps its
 * previous value. Parse exceptions are caught and logged only when trace logging is on.
 */
using System;
using System.Text;

using SELDAVIK.DeviceComponents.BaseClasses;
using System.Runtime.InteropServices;
using System.ComponentModel;

using System.Drawing.Design;

namespace SELDAVIK.DeviceComponents
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<EtherCatReceiveChannel>))]
    public class EtherCatReceiveChannel : XmlParamIndexBase
    {
        #region Constructors

        /// <summary>
        /// Forwards number 0 to the int constructor.
        /// </summary>
        public EtherCatReceiveChannel()
            : this(0)
        {
        }

        public EtherCatReceiveChannel(int number)
            : base(number)
        {
        }

        public EtherCatReceiveChannel(string XMLString)
            : base(XMLString)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Number reads and writes the base class's mIndex directly, so it is the same value that
        /// ConvertToXML turns into the address attribute.
        /// </summary>
        [LocalizedCategory("EtherCatReceiveChannel")]
        [LocalizedDescription("CanTransmitChannel.Number.Description")]
        [LocalizedDisplayName("CanTransmitChannel.Number.DisplayName")]
        [SELDAVIKPropertyOrder(0)]
        public int Number
        {
            get
            {
                return mIndex;
            }
            set
            {
                mIndex = value;
            }
        }

        [LocalizedCategory("EtherCatReceiveChannel")]
        [LocalizedDescription("CanTransmitChannel.Active.Description")]
        [LocalizedDisplayName("CanTransmitChannel.Active.DisplayName")]
        [SELDAVIKPropertyOrder(1)]
        public eActive Active
        {
            get
            {
                return mActive;
            }
            set
            {
                mActive = value;
            }
        }

        private eActive mActive;

        [LocalizedCategory("EtherCatReceiveChannel")]
        [LocalizedDescription("EtherCatReceiveChannel.SignalName.Description")]
        [LocalizedDisplayName("EtherCatReceiveChannel.SignalName.DisplayName")]
        [SELDAVIKPropertyOrder(2)]
        public string SignalName
        {
            get
            {
                return mSignalName;
            }
            set
            {
                mSignalName = value;
            }
        }

        private string mSignalName;

        /// <summary>
        /// The nested objects are created here so that ConvertFromXML has instances to reset
        /// through ConvertFromXML(null) before it reads anything.
        /// </summary>
        private ScalingType mScalingType = new ScalingType();

        [LocalizedCategory("EtherCatReceiveChannel")]
        [LocalizedDescription("Sensor.ScalingType.Description")]
        [LocalizedDisplayName("Sensor.ScalingType.DisplayName")]
        [SELDAVIKPropertyOrder(3)]
        public ScalingType ScalingType
        {
            get
            {
                return mScalingType;
            }
            set
            {
                mScalingType = value;
            }
        }

        private OutputUnit mOutputUnit = new OutputUnit();

        [LocalizedCategory("EtherCatReceiveChannel")]
        [LocalizedDescription("Signal.OutputUnit.Description")]
        [LocalizedDisplayName("Signal.OutputUnit.DisplayName")]
        [SELDAVIKPropertyOrder(4)]
        public OutputUnit OutputUnit
        {
            get
            {
                return mOutputUnit;
            }
            set
            {
                mOutputUnit = value;
            }
        }

        private AsyncSignal mAsyncSignal = new AsyncSignal();

        [LocalizedCategory("EtherCatReceiveChannel")]
        [LocalizedDescription("CanInChannel.AsyncSignal.Description")]
        [LocalizedDisplayName("CanInChannel.AsyncSignal.DisplayName")]
        [SELDAVIKPropertyOrder(5)]
        public AsyncSignal AsyncSignal
        {
            get
            {
                return mAsyncSignal;
            }
            set
            {
                mAsyncSignal = value;
            }
        }

        #endregion Properties

        #region Methods

        public override string ConvertToXML()
        {
            StringBuilder sb = new StringBuilder();
            // The address is the index plus one; for example, Number 0 is written as address 1 and
            // Number 3 as address 4.
            sb.AppendAttributeStart("Receive", "address", mIndex + 1);
            sb.AppendElement("Active", mActive);
            sb.AppendElement("SignalName", mSignalName);
            // Each nested object appends its own XML, in the same order ConvertFromXML reads them
            // back: scaling, output unit, then async signal.
            sb.AppendObjectXML(mScalingType);
            sb.AppendObjectXML(mOutputUnit);
            sb.AppendObjectXML(mAsyncSignal);
            sb.AppendAttributeEnd("Receive");

            return sb.ToString();
        }

        /// <summary>
        /// Read xml.
        /// </summary>
        public override void ConvertFromXML(string XMLString)
        {
            // All state except mIndex is reset first, so each early return below leaves UNKNOWN, a
            // null name and reset nested objects.
            mActive = eActive.UNKNOWN;
            mSignalName = null;
            // Passing null makes each nested object take its own empty-input path.
            mScalingType.ConvertFromXML(null);
            mOutputUnit.ConvertFromXML(null);
            mAsyncSignal.ConvertFromXML(null);

            if (string.IsNullOrEmpty(XMLString))
            {
                return;
            }
            try
            {
                using (XMLTool2 xmlTool = new XMLTool2(XMLString))
                {
                    // Without a Receive element the reset defaults remain, and mIndex keeps
                    // whatever value it had before this call.
                    if (!xmlTool.SelectSurroundingNode("Receive"))
                    {
                        return;
                    }
                    xmlTool.GetAttributeValue("address", ref mIndex, true);
                    xmlTool.GetEntryValue("Active", ref mActive);
                    xmlTool.GetEntryValue("SignalName", ref mSignalName, 1024);
                    // The nested objects are read by their element names Scaling, OutputUnit and
                    // AsyncSignal.
                    xmlTool.GetEntryObject("Scaling", ref mScalingType);
                    xmlTool.GetEntryObject("OutputUnit", ref mOutputUnit);
                    xmlTool.GetEntryObject("AsyncSignal", ref mAsyncSignal);
                }
            }
            catch (Exception ex)
            {
                // A failure partway through leaves the earlier entries read and the later ones at
                // their reset defaults.
                if (CUtil.UseTraceLog)
                {
                    CUtil.WriteLog(eTraceType.Error, 0, "EtherCatReceiveChannel.ConvertFromXML() - " + ex.Message);
                }
            }
        }

        #endregion Methods
    }
}
