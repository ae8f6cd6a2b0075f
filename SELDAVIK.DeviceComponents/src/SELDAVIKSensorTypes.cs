using System;
using System.Text;
using System.ComponentModel;
using SELDAVIK.DeviceComponents.BaseClasses;
using System.Runtime.InteropServices;

namespace SELDAVIK.DeviceComponents
{
    #region Logic
    /// <summary>
    /// Class Logic.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<Logic>))]
    [LocalizedDescription("Logic.Description"), LocalizedDisplayName("Logic.DisplayName")]
    public class Logic : XmlParamInputsArrayBase
    {
        /// <summary>
        /// Both the input array and the signal array start at this length, and signals are always
        /// reset or read back at this length.
        /// </summary>
        private const int DEFAULT_INPUT_ARRAY_LENGTH = 2;

        public Logic()
            : this(null)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Logic"/> class.
        /// </summary>
        /// <param name="XMLString">The XML string.</param>
        public Logic(string XMLString)
            : base(XMLString, DEFAULT_INPUT_ARRAY_LENGTH,
            Device.GetAcceptedSourceSignalFormats(eOutputType.MathLogic, null))
        { }

        #region Properties

        /// <summary>
        /// The instance is created up front because ConvertFromXML calls mType.ConvertFromXML
        /// before it reads anything.
        /// </summary>
        private LogicType mType = new LogicType();

        [LocalizedCategory("Logic"), LocalizedDescription("Logic.Type.Description"), LocalizedDisplayName("Logic.Type.DisplayName"), SELDAVIKPropertyOrder(0)]
        public LogicType Type
        {
            get { return mType; }
            set { mType = value; }
        }

        /// <summary>
        /// The default is LOG_0. ConvertFromXML sets it again, so loaded settings that lack
        /// StateOnError fall back to LOG_0.
        /// </summary>
        private eLogicalStates mStateOnError;

        [LocalizedCategory("Logic"), LocalizedDescription("Logic.StateOnError.Description"), LocalizedDisplayName("Logic.StateOnError.DisplayName"), SELDAVIKPropertyOrder(1)]
        public eLogicalStates StateOnError
        {
            get { return mStateOnError; }
            set { mStateOnError = value; }
        }

        [LocalizedCategory("Logic"), LocalizedDescription("Logic.Count.Description"), LocalizedDisplayName("Logic.Count.DisplayName"), SELDAVIKPropertyOrder(2)]
        public int Count
        {
            // A null input array shows as 0 in the grid. The setter always goes through
            // ResizeInputs.
            get { return (mInputs != null) ? mInputs.Length : 0; }
            set
            {
                ResizeInputs(value);
            }
        }

        [LocalizedCategory("Logic"), LocalizedDescription("Math.Input.Description"), LocalizedDisplayName("Math.Input.DisplayName"), SELDAVIKPropertyOrder(4)]
        [Editor(typeof(SELDAVIKDisabledCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(SELDAVIKCollectionConverter<Input>))]
        public Input[] Inputs
        {
            get
            {
                return mInputs;
            }
            set { SetInputs(value); }
        }

        private Signal[] mSignals;

        [LocalizedCategory("Logic"), LocalizedDescription("Math.Signals.Description"), LocalizedDisplayName("Math.Signals.DisplayName"), SELDAVIKPropertyOrder(5)]
        [Editor(typeof(SELDAVIKDisabledCollectionEditor), typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(SELDAVIKCollectionConverter<Signal>))]
        public Signal[] Signals
        {
            get { return mSignals; }
            set { mSignals = value; }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Inits this instance.
        /// </summary>
        protected internal override void Init()
        {
            base.Init();
            // Signals are reset here to the default length. Like the inputs, they follow the array
            // length and not Count.
            CUtil.Reset(ref mSignals, DEFAULT_INPUT_ARRAY_LENGTH);
        }

        /// <summary>
        /// Converts to XML.
        /// </summary>
        /// <returns>XML string.</returns>
        public override string ConvertToXML()
        {
            StringBuilder XMLResult = new StringBuilder();

            XMLExtensions.AppendElementStart(XMLResult, "Logic");
            XMLExtensions.AppendObjectXML(XMLResult, mType);
            XMLExtensions.AppendElement(XMLResult, "StateOnError", mStateOnError);
            // Count is written before the inputs so that ConvertFromXML can size the array before
            // it reads them.
            XMLExtensions.AppendElement(XMLResult, "Count", this.Count);
            XMLExtensions.AppendObjectXML(XMLResult, mInputs);
            XMLExtensions.AppendObjectXML(XMLResult, mSignals);
            XMLExtensions.AppendElementEnd(XMLResult, "Logic");
            return XMLResult.ToString();
        }

        /// <summary>
        /// Converts from XML.
        /// </summary>
        /// <param name="XMLString">The XML string.</param>
        public override void ConvertFromXML(string XMLString)
        {
            // Type and StateOnError go back to AND and LOG_0 before parsing. Anything the XML does
            // not supply falls back to these values.
            mType.ConvertFromXML(null);
            mStateOnError = eLogicalStates.LOG_0;

            // Inputs and signals are reset only on empty input. If the Logic node is missing, the
            // method returns after the reset above, and the inputs and signals keep their previous
            // contents.
            if (String.IsNullOrEmpty(XMLString))
            {
                ResetInputs();
                CUtil.Reset(ref mSignals, DEFAULT_INPUT_ARRAY_LENGTH);
                return;
            }
            try
            {
                using (XMLTool2 XMLTool = new XMLTool2(XMLString))
                {
                    if (!XMLTool.SelectSurroundingNode("Logic"))
                        return;
                    XMLTool.GetEntryObject<LogicType>("Type", ref mType);
                    XMLTool.GetEntryValue<eLogicalStates>("StateOnError", ref mStateOnError);
                    // The current input count is the fallback. Without a Count entry, GetInputs
                    // reads as many inputs as the array already holds.
                    int count = this.Count;
                    if (XMLTool.GetEntryValue("Count", ref count))
                        this.Count = count;
                    // A negative Count in the XML becomes a very large uint when cast. A count of
                    // 0 reads no inputs.
                    GetInputs(XMLTool, (uint)count);
                    // Signals are read with a fixed length of DEFAULT_INPUT_ARRAY_LENGTH. This
                    // does not depend on Count, the same way Init resets them.
                    XMLTool.GetEntryObject<Signal>("Signal", ref mSignals, DEFAULT_INPUT_ARRAY_LENGTH);
                }
            }
            catch (Exception ex)
            {
                if (CUtil.UseTraceLog)
                    CUtil.WriteLog(eTraceType.Error, 0, "Logic.ConvertFromXML() - " + ex.Message);
            }
        }
        #endregion
    }

    /// <summary>
    /// Class LogicType.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<LogicType>))]
    [LocalizedDescription("LogicType.Description"), LocalizedDisplayName("LogicType.DisplayName")]
    public class LogicType : XmlParamBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LogicType"/> class.
        /// </summary>
        public LogicType()
            : this(null)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogicType"/> class.
        /// </summary>
        /// <param name="XMLString">The XML string.</param>
        public LogicType(string XMLString)
            : base(XMLString)
        { }

        #region Properties

        private eLogicTypes mActiveType;

        /// <summary>
        /// Gets or sets the type of the active.
        /// </summary>
        /// <value>The type of the active.</value>
        [LocalizedCategory("LogicType"), LocalizedDescription("LogicType.ActiveType.Description"), LocalizedDisplayName("LogicType.ActiveType.DisplayName"), SELDAVIKPropertyOrder(0)]
        public eLogicTypes ActiveType
        {
            get { return mActiveType; }
            set { mActiveType = value; }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Inits this instance.
        /// </summary>
        protected internal override void Init()
        {
            base.Init();
            // This reassigns the field through the property. Any logic later added to the setter
            // also runs on init.
            this.ActiveType = mActiveType;
        }

        /// <summary>
        /// Converts to XML.
        /// </summary>
        /// <returns>XML string.</returns>
        public override string ConvertToXML()
        {
            StringBuilder XMLResult = new StringBuilder();
            XMLExtensions.AppendAttributeStart(XMLResult, "Type", "choice", EnumToString(mActiveType));
            // Only the choice attribute is read back. The empty AND/OR/XOR element adds nothing
            // that ConvertFromXML uses.
            switch (mActiveType)
            {
                case eLogicTypes.AND:
                    XMLExtensions.AppendEmptyElement(XMLResult, "AND");
                    break;
                case eLogicTypes.OR:
                    XMLExtensions.AppendEmptyElement(XMLResult, "OR");
                    break;
                case eLogicTypes.XOR:
                    XMLExtensions.AppendEmptyElement(XMLResult, "XOR");
                    break;
            }
            XMLExtensions.AppendAttributeEnd(XMLResult, "Type");
            return XMLResult.ToString();
        }

        /// <summary>
        /// Converts from XML.
        /// </summary>
        /// <param name="XMLString">The XML string.</param>
        public override void ConvertFromXML(string XMLString)
        {
            // AND is the default whenever the Type node or its choice attribute is missing.
            this.ActiveType = eLogicTypes.AND;
            if (String.IsNullOrEmpty(XMLString))
                return;
            try
            {
                using (XMLTool2 XMLTool = new XMLTool2(XMLString))
                {
                    if (!XMLTool.SelectSurroundingNode("Type"))
                        return;
                    eLogicTypes tmpLogicType = mActiveType;
                    // The choice is read as text and mapped through StringToEnum, so unknown text
                    // becomes AND and does not fail.
                    if (XMLTool.GetAttributeValue("choice", ref tmpLogicType,
                        new System20.Func<string, eLogicTypes>(StringToEnum)))
                    {
                        this.ActiveType = tmpLogicType;
                    }
                }
            }
            catch (Exception ex)
            {
                if (CUtil.UseTraceLog)
                    CUtil.WriteLog(eTraceType.Error, 0, "LogicType.ConvertFromXML() - " + ex.Message);
            }
        }

        /// <summary>
        /// Strings to enum.
        /// </summary>
        /// <param name="LogicType">Logic type.</param>
        /// <returns>Type of the Logic as enum.</returns>
        internal static eLogicTypes StringToEnum(string LogicType)
        {
            // Any text other than "AND", "OR" or "XOR", including null, gives AND. The match is
            // case-sensitive.
            eLogicTypes EnumLogicType = eLogicTypes.AND;
            switch (LogicType)
            {
                case "AND":
                    EnumLogicType = eLogicTypes.AND;
                    break;
                case "OR":
                    EnumLogicType = eLogicTypes.OR;
                    break;
                case "XOR":
                    EnumLogicType = eLogicTypes.XOR;
                    break;
            }
            return EnumLogicType;
        }

        /// <summary>
        /// Enums to string.
        /// </summary>
        /// <param name="LogicType">Logic type.</param>
        /// <returns>Type of the Logic as string.</returns>
        internal static string EnumToString(eLogicTypes LogicType)
        {
            // Values that none of the cases match are written as "AND", the same fallback that
            // StringToEnum uses. A round trip therefore never produces an unreadable choice.
            string StringLogicType = eLogicTypes.AND.ToString();
            switch (LogicType)
            {
                case eLogicTypes.AND:
                    StringLogicType = "AND";
                    break;
                case eLogicTypes.OR:
                    StringLogicType = "OR";
                    break;
                case eLogicTypes.XOR:
                    StringLogicType = "XOR";
                    break;
            }
            return StringLogicType;
        }

        #endregion
    }
    #endregion

    #region AnalogOutOnError
    /// <summary>
    /// Defines the action after an error has occurred on a analog output.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<AnalogOutOnError>))]
    public class AnalogOutOnError : XmlParamBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogOutOnError"/> class.
        /// </summary>
        public AnalogOutOnError()
            : this(null)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogOutOnError"/> class.
        /// </summary>
        /// <param name="XMLString">The XML string.</param>
        public AnalogOutOnError(string XMLString)
            : base(XMLString)
        { }

        #region Properties

        private eAnalogOutOnErrorMode mActiveType;
        private XmlParamBase mActiveObject;

        /// <summary>
        /// Gets or sets the type of the active.
        /// </summary>
        /// <value>The type of the active.</value>
        [LocalizedCategory("OnError"), LocalizedDescription("OnError.ActiveType.Description"), LocalizedDisplayName("OnError.ActiveType.DisplayName"), SELDAVIKPropertyOrder(0)]
        public eAnalogOutOnErrorMode ActiveType
        {
            get { return mActiveType; }
            // This setter keeps ActiveObject in line with the mode. Only FixValue has an object of
            // its own, and MaxValue and Freeze leave it null, so nothing is written under Mode for
            // those two. Modes not listed here leave mActiveObject as it was.
            set
            {
                mActiveType = value;
                switch (mActiveType)
                {
                    case eAnalogOutOnErrorMode.MaxValue:
                        mActiveObject = null;
                        break;
                    case eAnalogOutOnErrorMode.FixValue:
                        mActiveObject = mFixValue;
                        break;
                    case eAnalogOutOnErrorMode.Freeze:
                        mActiveObject = null;
                        break;
                }
            }
        }

        /// <summary>
        /// The instance exists from the start, so choosing FixValue in the grid shows an object
        /// with the defaults of 10.0 and -10.0.
        /// </summary>
        private AnalogOutOnErrorFixValue mFixValue = new AnalogOutOnErrorFixValue();

        /// <summary>
        /// Gets or sets the fix value.
        /// </summary>
        /// <value>The fix value.</value>
        [Browsable(false)]
        public AnalogOutOnErrorFixValue FixValue
        {
            get { return mFixValue; }
            set
            {
                // When the mode is FixValue, a new instance replaces the one shown as ActiveObject
                // too. Otherwise the grid would go on editing the old instance.
                mFixValue = value;
                if (mActiveType == eAnalogOutOnErrorMode.FixValue)
                    /*object that implements the changed interface; 
                     * necessary, because the PropGrid checks the type 
                     * to decide wheater update the list or not*/
                    mActiveObject = mFixValue;
            }
        }

        /// <summary>
        /// Gets or sets the active object.
        /// </summary>
        /// <remarks>
        /// depends on the selection of the property <see cref="ActiveType"/>.
        /// </remarks>
        /// <value>The active object, used in the <see cref="ActiveType"/>-enum.</value>
        [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<object>))]
        [LocalizedCategory("OnError"), LocalizedDescription("OnError.ActiveObject.Description"), LocalizedDisplayName("OnError.ActiveObject.DisplayName"), SELDAVIKPropertyOrder(1)]
        [Editor(typeof(HBMUIEditor<IHBMUIEditor>), typeof(System.Drawing.Design.UITypeEditor))]
        public XmlParamBase ActiveObject
        {
            get { return mActiveObject; }
            set
            {
                // This is set without checking ActiveType. The next ActiveType or FixValue
                // assignment will overwrite it.
                mActiveObject = value;
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Converts to XML.
        /// </summary>
        /// <returns>XML string.</returns>
        public override string ConvertToXML()
        {
            StringBuilder XMLResult = new StringBuilder();
            XMLExtensions.AppendElementStart(XMLResult, "OnError");
            XMLExtensions.AppendAttributeStart(XMLResult, "Mode", "choice", EnumToString(mActiveType));
            // For MaxValue and Freeze the object is null, so Mode holds only the choice attribute.
            // ConvertFromXML then leaves FixValue at 10.0 and -10.0.
            XMLExtensions.AppendObjectXML(XMLResult, mActiveObject);
            XMLExtensions.AppendAttributeEnd(XMLResult, "Mode");
            XMLExtensions.AppendElementEnd(XMLResult, "OnError");
            return XMLResult.ToString();
        }

        /// <summary>
        /// Converts from XML.
        /// </summary>
        /// <param name="XMLString">The XML string.</param>
        public override void ConvertFromXML(string XMLString)
        {
            // Going through the property rather than the field also clears mActiveObject. This way
            // no object from earlier settings is carried over when the XML is empty or has no
            // OnError/Mode node.
            this.ActiveType = eAnalogOutOnErrorMode.MaxValue;
            // A null string only brings PosInvalid and NegInvalid back to 10.0 and -10.0. The
            // instance itself is kept, so when the mode is FixValue it is still the same object as
            // mActiveObject.
            mFixValue.ConvertFromXML(null);
            if (String.IsNullOrEmpty(XMLString))
                return;
            try
            {
                using (XMLTool2 XMLTool = new XMLTool2(XMLString))
                {
                    if (!XMLTool.SelectSurroundingNode("OnError/Mode"))
                        return;
                    // This must stay ahead of the choice attribute below. Setting ActiveType
                    // copies the current mFixValue reference into mActiveObject, so the FixValue
                    // object read here has to be in place first, or ActiveObject would keep
                    // pointing at the old one.
                    XMLTool.GetEntryObject<AnalogOutOnErrorFixValue>("FixValue", ref mFixValue);

                    /* hint: do this at the end! because the active object property will 
                     * be set to the corresponding value*/
                    eAnalogOutOnErrorMode tmpActiveError = mActiveType;
                    if (XMLTool.GetAttributeValue("choice", ref tmpActiveError,
                        new System20.Func<string, eAnalogOutOnErrorMode>(StringToEnum)))
                    {
                        this.ActiveType = tmpActiveError;
                    }
                }
            }
            catch (Exception ex)
            {
                if (CUtil.UseTraceLog)
                    CUtil.WriteLog(eTraceType.Error, 0, "AnalogOutOnError.ConvertFromXML() - " + ex.Message);
            }
        }

        /// <summary>
        /// Strings to enum.
        /// </summary>
        /// <param name="onError">The on error.</param>
        /// <returns></returns>
        private eAnalogOutOnErrorMode StringToEnum(string onError)
        {
            // Any text other than the three names gives MaxValue. An unknown choice therefore acts
            // like MaxValue and does not raise an error.
            eAnalogOutOnErrorMode OnError = eAnalogOutOnErrorMode.MaxValue;
            switch (onError)
            {
                case "MaxValue":
                    OnError = eAnalogOutOnErrorMode.MaxValue;
                    break;
                case "FixValue":
                    OnError = eAnalogOutOnErrorMode.FixValue;
                    break;
                case "Freeze":
                    OnError = eAnalogOutOnErrorMode.Freeze;
                    break;
            }
            return OnError;
        }

        /// <summary>
        /// Enums to string.
        /// </summary>
        /// <param name="onError">The on error.</param>
        /// <returns></returns>
        private string EnumToString(eAnalogOutOnErrorMode onError)
        {
            // Values that none of the cases match are written as "LinTable". StringToEnum has no
            // case for that text, so it reads back as MaxValue.
            string OnError = "LinTable";
            switch (onError)
            {
                case eAnalogOutOnErrorMode.MaxValue:
                    OnError = eAnalogOutOnErrorMode.MaxValue.ToString();
                    break;
                case eAnalogOutOnErrorMode.FixValue:
                    OnError = "FixValue";
                    break;
                case eAnalogOutOnErrorMode.Freeze:
                    OnError = eAnalogOutOnErrorMode.Freeze.ToString();
                    break;
            }
            return OnError;
        }
        #endregion
    }

    /// <summary>
    /// Defines values for the fix-value on error action.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<AnalogOutOnErrorFixValue>))]
    public class AnalogOutOnErrorFixValue : XmlParamBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogOutOnErrorFixValue"/> class.
        /// </summary>
        public AnalogOutOnErrorFixValue()
            : this(null)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogOutOnErrorFixValue"/> class.
        /// </summary>
        /// <param name="XMLString">The XML string.</param>
        public AnalogOutOnErrorFixValue(string XMLString)
            : base(XMLString)
        { }

        #region Properties

        /// <summary>
        /// This is the value used when a positive reading is invalid. The default of 10.0 is
        /// repeated in ConvertFromXML.
        /// </summary>
        private double mPosInvalid = 10.0;

        /// <summary>
        /// Gets or sets the possitive invalid.
        /// </summary>
        /// <value>The possitive invalid.</value>
        [LocalizedCategory("FixValue"), LocalizedDescription("FixValue.PosInvalid.Description"), LocalizedDisplayName("FixValue.PosInvalid.DisplayName"), SELDAVIKPropertyOrder(1)]
        public double PosInvalid
        {
            get { return mPosInvalid; }
            set { mPosInvalid = value; }
        }

        private double mNegInvalid = -10.0;

        /// <summary>
        /// Gets or sets the negative invalid.
        /// </summary>
        /// <value>The negative invalid.</value>
        [LocalizedCategory("FixValue"), LocalizedDescription("FixValue.NegInvalid.Description"), LocalizedDisplayName("FixValue.NegInvalid.DisplayName"), SELDAVIKPropertyOrder(2)]
        public double NegInvalid
        {
            get { return mNegInvalid; }
            set { mNegInvalid = value; }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Converts to XML.
        /// </summary>
        /// <returns>XML string.</returns>
        public override string ConvertToXML()
        {
            StringBuilder XMLResult = new StringBuilder();
            XMLExtensions.AppendElementStart(XMLResult, "FixValue");
            XMLExtensions.AppendElement(XMLResult, "PosInvalid", mPosInvalid);
            XMLExtensions.AppendElement(XMLResult, "NegInvalid", mNegInvalid);
            XMLExtensions.AppendElementEnd(XMLResult, "FixValue");
            return XMLResult.ToString();
        }

        /// <summary>
        /// Converts from XML.
        /// </summary>
        /// <param name="XMLString">The XML string.</param>
        public override void ConvertFromXML(string XMLString)
        {
            // These defaults must match the field initializers, so that a fresh instance and one
            // read from empty XML come out the same.
            mPosInvalid = 10.0;
            mNegInvalid = -10.0;

            if (String.IsNullOrEmpty(XMLString))
                return;
            // This method has no try/catch, unlike the other ConvertFromXML methods. A parse error
            // goes to the caller, and AnalogOutOnError catches it when it reads FixValue inside
            // its own try block.
            using (XMLTool2 XMLTool = new XMLTool2(XMLString))
            {
                if (!XMLTool.SelectSurroundingNode("FixValue"))
                    return;
                // A missing entry leaves the default of 10.0 or -10.0 in place. No check makes
                // PosInvalid greater than NegInvalid.
                XMLTool.GetEntryValue("PosInvalid", ref mPosInvalid);
                XMLTool.GetEntryValue("NegInvalid", ref mNegInvalid);
            }
        }

        #endregion
    }
    #endregion

    #region OpticalStraingage
    /// <summary>
    /// Class OpticalStraingage.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<OpticalStraingage>))]
    public class OpticalStraingage : XmlParamBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OpticalStraingage"/> class.
        /// </summary>
        public OpticalStraingage()
            : this(null)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpticalStraingage"/> class.
        /// </summary>
        /// <param name="XMLString">The XML string.</param>
        public OpticalStraingage(string XMLString)
            : base(XMLString)
        { }

        /// <summary>
        /// The property is hidden from COM by ComVisible(false), but it still appears in the grid
        /// and in the XML.
        /// </summary>
        private double mKFactor;

        /// <summary>
        /// Gets or sets the K factor.
        /// </summary>
        /// <value>The K factor.</value>
        [ComVisible(false)]
        [LocalizedCategory("OpticalStraingage"), LocalizedDescription("OpticalStraingage.KFactor.Description"), LocalizedDisplayName("OpticalStraingage.KFactor.DisplayName"), SELDAVIKPropertyOrder(0)]
        public double KFactor
        {
            get { return mKFactor; }
            set { mKFactor = value; }
        }
        /// <summary>
        /// Converts to XML.
        /// </summary>
        /// <returns>XML string.</returns>
        public override string ConvertToXML()
        {
            StringBuilder XMLResult = new StringBuilder();
            XMLExtensions.AppendElementStart(XMLResult, "FBGStraingage");
            // The element name uses a lower-case "k", and ConvertFromXML reads it the same way.
            // Changing the case on one side breaks reading files written by the other.
            XMLExtensions.AppendElement(XMLResult, "kFactor", mKFactor);
            XMLExtensions.AppendElementEnd(XMLResult, "FBGStraingage");

            return XMLResult.ToString();
        }

        /// <summary>
        /// Converts from XML.
        /// </summary>
        /// <param name="XMLString">The XML string.</param>
        public override void ConvertFromXML(string XMLString)
        {
            // An empty string or a missing FBGStraingage node leaves the K factor at 0.0.
            mKFactor = 0.0;

            if (String.IsNullOrEmpty(XMLString))
                return;

            try
            {
                using (XMLTool2 XMLTool = new XMLTool2(XMLString))
                {
                    if (!XMLTool.SelectSurroundingNode("FBGStraingage"))
                        return;
                    XMLTool.GetEntryValue("kFactor", ref mKFactor);
                }
            }
            catch (Exception ex)
            {
                if (CUtil.UseTraceLog)
                    CUtil.WriteLog(eTraceType.Error, 0, "OpticalStraingage.ConvertFromXML() - " + ex.Message);
            }
        }
    }
    #endregion

    #region OpticalTemperature
    /// <summary>
    /// Class OpticalTemperature.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<OpticalTemperature>))]
    public class OpticalTemperature : XmlParamBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OpticalTemperature"/> class.
        /// </summary>
        public OpticalTemperature()
            : this(null)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpticalTemperature"/> class.
        /// </summary>
        /// <param name="XMLString">The XML string.</param>
        public OpticalTemperature(string XMLString)
            : base(XMLString)
        { }

        private double mCalibrationFactorS0;
        private double mCalibrationFactorS1;
        private double mCalibrationFactorS2;
        private double mCalibrationFactorS3;

        /// <summary>
        /// Gets or sets the factor S0.
        /// </summary>
        /// <value>The factor S0.</value>
        [ComVisible(false)]
        [LocalizedCategory("OpticalTemperature"), LocalizedDescription("OpticalTemperature.CalibrationFactorS0.Description"), LocalizedDisplayName("OpticalTemperature.CalibrationFactorS0.DisplayName"), SELDAVIKPropertyOrder(0)]
        public double CalibrationFactorS0
        {
            get { return mCalibrationFactorS0; }
            set { mCalibrationFactorS0 = value; }
        }

        /// <summary>
        /// Gets or sets the factor S1.
        /// </summary>
        /// <value>The factor S1.</value>
        [ComVisible(false)]
        [LocalizedCategory("OpticalTemperature"), LocalizedDescription("OpticalTemperature.CalibrationFactorS1.Description"), LocalizedDisplayName("OpticalTemperature.CalibrationFactorS1.DisplayName"), SELDAVIKPropertyOrder(1)]
        public double CalibrationFactorS1
        {
            get { return mCalibrationFactorS1; }
            set { mCalibrationFactorS1 = value; }
        }

        /// <summary>
        /// Gets or sets the factor S2.
        /// </summary>
        /// <value>The factor S2.</value>
        [ComVisible(false)]
        [LocalizedCategory("OpticalTemperature"), LocalizedDescription("OpticalTemperature.CalibrationFactorS2.Description"), LocalizedDisplayName("OpticalTemperature.CalibrationFactorS2.DisplayName"), SELDAVIKPropertyOrder(2)]
        public double CalibrationFactorS2
        {
            get { return mCalibrationFactorS2; }
            set { mCalibrationFactorS2 = value; }
        }

        /// <summary>
        /// Gets or sets the factor S3.
        /// </summary>
        /// <value>The factor S3.</value>
        [ComVisible(false)]
        [LocalizedCategory("OpticalTemperature"), LocalizedDescription("OpticalTemperature.CalibrationFactorS3.Description"), LocalizedDisplayName("OpticalTemperature.CalibrationFactorS3.DisplayName"),SELDAVIKPropertyOrder(2)]
        public double CalibrationFactorS3
        {
            get { return mCalibrationFactorS3; }
            set { mCalibrationFactorS3 = value; }
        }
        /// <summary>
        /// Converts to XML.
        /// </summary>
        /// <returns>XML string.</returns>
        public override string ConvertToXML()
        {
            StringBuilder XMLResult = new StringBuilder();
            // The XML element is named FBGTemperatureSensor and not after the class.
            // ConvertFromXML looks for the same name.
            XMLExtensions.AppendElementStart(XMLResult, "FBGTemperatureSensor");
            XMLExtensions.AppendElement(XMLResult, "CalibrationFactorS0", mCalibrationFactorS0);
            XMLExtensions.AppendElement(XMLResult, "CalibrationFactorS1", mCalibrationFactorS1);
            XMLExtensions.AppendElement(XMLResult, "CalibrationFactorS2", mCalibrationFactorS2);
            XMLExtensions.AppendElement(XMLResult, "CalibrationFactorS3", mCalibrationFactorS3);
            XMLExtensions.AppendElementEnd(XMLResult, "FBGTemperatureSensor");

            return XMLResult.ToString();
        }

        /// <summary>
        /// Converts from XML.
        /// </summary>
        /// <param name="XMLString">The XML string.</param>
        public override void ConvertFromXML(string XMLString)
        {
            // All four factors go back to 0.0 first. A factor missing from the XML reads as 0.0
            // and does not keep its earlier value.
            mCalibrationFactorS0 = 0.0;
            mCalibrationFactorS1 = 0.0;
            mCalibrationFactorS2 = 0.0;
            mCalibrationFactorS3 = 0.0;

            if (String.IsNullOrEmpty(XMLString))
                return;

            try
            {
                using (XMLTool2 XMLTool = new XMLTool2(XMLString))
                {
                    if (!XMLTool.SelectSurroundingNode("FBGTemperatureSensor"))
                        return;
                    XMLTool.GetEntryValue("CalibrationFactorS0", ref mCalibrationFactorS0);
                    XMLTool.GetEntryValue("CalibrationFactorS1", ref mCalibrationFactorS1);
                    XMLTool.GetEntryValue("CalibrationFactorS2", ref mCalibrationFactorS2);
                    XMLTool.GetEntryValue("CalibrationFactorS3", ref mCalibrationFactorS3);
                }
            }
            catch (Exception ex)
            {
                if (CUtil.UseTraceLog)
                    CUtil.WriteLog(eTraceType.Error, 0, "OpticalTemperature.ConvertFromXML() - " + ex.Message);
            }
        }
    }
    #endregion

    #region OpticalAccelerometer
    /// <summary>
    /// Class OpticalAccelerometer.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<OpticalAccelerometer>))]
    public class OpticalAccelerometer : XmlParamBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OpticalAccelerometer"/> class.
        /// </summary>
        public OpticalAccelerometer()
            : this(null)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpticalAccelerometer"/> class.
        /// </summary>
        /// <param name="XMLString">The XML string.</param>
        public OpticalAccelerometer(string XMLString)
            : base(XMLString)
        { }

        private double mCalibrationFactorS;

        /// <summary>
        /// Gets or sets the calibration factor S.
        /// </summary>
        /// <value>The calibration factor S.</value>
        [ComVisible(false)]
        [LocalizedCategory("OpticalAccelerometer"), LocalizedDescription("OpticalAccelerometer.CalibrationFactorS.Description"), LocalizedDisplayName("OpticalAccelerometer.CalibrationFactorS.DisplayName"), SELDAVIKPropertyOrder(0)]
        public double CalibrationFactorS
        {
            get { return mCalibrationFactorS; }
            set { mCalibrationFactorS = value; }
        }
        /// <summary>
        /// Converts to XML.
        /// </summary>
        /// <returns>XML string.</returns>
        public override string ConvertToXML()
        {
            StringBuilder XMLResult = new StringBuilder();
            XMLExtensions.AppendElementStart(XMLResult, "FBGAccelerometer");
            XMLExtensions.AppendElement(XMLResult, "CalibrationFactorS", mCalibrationFactorS);
            XMLExtensions.AppendElementEnd(XMLResult, "FBGAccelerometer");

            return XMLResult.ToString();
        }

        /// <summary>
        /// Converts from XML.
        /// </summary>
        /// <param name="XMLString">The XML string.</param>
        public override void ConvertFromXML(string XMLString)
        {
            // An empty string, a missing node or a parse error leaves the factor at 0.0.
            mCalibrationFactorS = 0.0;

            if (String.IsNullOrEmpty(XMLString))
                return;

            try
            {
                using (XMLTool2 XMLTool = new XMLTool2(XMLString))
                {
                    if (!XMLTool.SelectSurroundingNode("FBGAccelerometer"))
                        return;
                    XMLTool.GetEntryValue("CalibrationFactorS", ref mCalibrationFactorS);
                }
            }
            catch (Exception ex)
            {
                if (CUtil.UseTraceLog)
                    CUtil.WriteLog(eTraceType.Error, 0, "OpticalAccelerometer.ConvertFromXML() - " + ex.Message);
            }
        }
    }
    #endregion

    #region OpticalGeneric
    /// <summary>
    /// Class OpticalGeneric.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<OpticalGeneric>))]
    public class OpticalGeneric : XmlParamBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OpticalGeneric"/> class.
        /// </summary>
        public OpticalGeneric()
            : this(null)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpticalGeneric"/> class.
        /// </summary>
        /// <param name="XMLString">The XML string.</param>
        public OpticalGeneric(string XMLString)
            : base(XMLString)
        { }

        private double mCalibrationFactorS0;
        private double mCalibrationFactorS1;
        private double mCalibrationFactorS2;
        private double mCalibrationFactorS3;

        /// <summary>
        /// Gets or sets the calibration factor S0.
        /// </summary>
        /// <value>The calibration factor S0.</value>
        [ComVisible(false)]
        [LocalizedCategory("OpticalGeneric"), LocalizedDescription("OpticalGeneric.CalibrationFactorS0.Description"), LocalizedDisplayName("OpticalGeneric.CalibrationFactorS0.DisplayName"), SELDAVIKPropertyOrder(1)]
        public double CalibrationFactorS0
        {
            get { return mCalibrationFactorS0; }
            set { mCalibrationFactorS0 = value; }
        }

        /// <summary>
        /// Gets or sets the calibration factor S1.
        /// </summary>
        /// <value>The calibration factor S1.</value>
        [ComVisible(false)]
        [LocalizedCategory("OpticalGeneric"), LocalizedDescription("OpticalGeneric.CalibrationFactorS1.Description"), LocalizedDisplayName("OpticalGeneric.CalibrationFactorS1.DisplayName"), SELDAVIKPropertyOrder(2)]
        public double CalibrationFactorS1
        {
            get { return mCalibrationFactorS1; }
            set { mCalibrationFactorS1 = value; }
        }

        /// <summary>
        /// Gets or sets the calibration factor S2.
        /// </summary>
        /// <value>The calibration factor S2.</value>
        [ComVisible(false)]
        [LocalizedCategory("OpticalGeneric"), LocalizedDescription("OpticalGeneric.CalibrationFactorS2.Description"), LocalizedDisplayName("OpticalGeneric.CalibrationFactorS2.DisplayName"), SELDAVIKPropertyOrder(3)]
        public double CalibrationFactorS2
        {
            get { return mCalibrationFactorS2; }
            set { mCalibrationFactorS2 = value; }
        }

        /// <summary>
        /// Gets or sets the calibration factor S3.
        /// </summary>
        /// <value>The calibration factor S3.</value>
        [ComVisible(false)]
        [LocalizedCategory("OpticalGeneric"), LocalizedDescription("OpticalGeneric.CalibrationFactorS3.Description"), LocalizedDisplayName("OpticalGeneric.CalibrationFactorS3.DisplayName"), SELDAVIKPropertyOrder(4)]
        public double CalibrationFactorS3
        {
            get { return mCalibrationFactorS3; }
            set { mCalibrationFactorS3 = value; }
        }
        /// <summary>
        /// Converts to XML.
        /// </summary>
        /// <returns>XML string.</returns>
        public override string ConvertToXML()
        {
            StringBuilder XMLResult = new StringBuilder();
            XMLExtensions.AppendElementStart(XMLResult, "FBGGeneric");
            XMLExtensions.AppendElement(XMLResult, "CalibrationFactorS0", mCalibrationFactorS0);
            XMLExtensions.AppendElement(XMLResult, "CalibrationFactorS1", mCalibrationFactorS1);
            XMLExtensions.AppendElement(XMLResult, "CalibrationFactorS2", mCalibrationFactorS2);
            XMLExtensions.AppendElement(XMLResult, "CalibrationFactorS3", mCalibrationFactorS3);
            XMLExtensions.AppendElementEnd(XMLResult, "FBGGeneric");
            return XMLResult.ToString();
        }

        /// <summary>
        /// Converts from XML.
        /// </summary>
        /// <param name="XMLString">The XML string.</param>
        public override void ConvertFromXML(string XMLString)
        {
            // All four factors go back to 0.0 first. Only those present under FBGGeneric are
            // overwritten.
            mCalibrationFactorS0 = 0.0;
            mCalibrationFactorS1 = 0.0;
            mCalibrationFactorS2 = 0.0;
            mCalibrationFactorS3 = 0.0;

            if (String.IsNullOrEmpty(XMLString))
                return;

            try
            {
                using (XMLTool2 XMLTool = new XMLTool2(XMLString))
                {
                    if (!XMLTool.SelectSurroundingNode("FBGGeneric"))
                        return;
                    XMLTool.GetEntryValue("CalibrationFactorS0", ref mCalibrationFactorS0);
                    XMLTool.GetEntryValue("CalibrationFactorS1", ref mCalibrationFactorS1);
                    XMLTool.GetEntryValue("CalibrationFactorS2", ref mCalibrationFactorS2);
                    XMLTool.GetEntryValue("CalibrationFactorS3", ref mCalibrationFactorS3);
                }
            }
            catch (Exception ex)
            {
                if (CUtil.UseTraceLog)
                    CUtil.WriteLog(eTraceType.Error, 0, "OpticalGeneric.ConvertFromXML() - " + ex.Message);
            }
        }
    }
    #endregion

    #region OpticalWavelength
    /// <summary>
    /// Class OpticalWavelength.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<OpticalWavelength>))]
    public class OpticalWavelength : XmlParamBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OpticalWavelength"/> class.
        /// </summary>
        public OpticalWavelength()
            : this(null)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpticalWavelength"/> class.
        /// </summary>
        /// <param name="XMLString">The XML string.</param>
        public OpticalWavelength(string XMLString)
            : base(XMLString)
        { }

        private eWavelengthValueTypes mType;

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [ComVisible(false)]
        [LocalizedCategory("OpticalWavelength"), LocalizedDescription("OpticalWavelength.Type.Description"), LocalizedDisplayName("OpticalWavelength.Type.DisplayName"), SELDAVIKPropertyOrder(0)]
        public eWavelengthValueTypes Type
        {
            get { return mType; }
            set { mType = value; }
        }
        /// <summary>
        /// Converts to XML.
        /// </summary>
        /// <returns>XML string.</returns>
        public override string ConvertToXML()
        {
            StringBuilder XMLResult = new StringBuilder();
            XMLExtensions.AppendElementStart(XMLResult, "FBGWavelength");
            // The enum is written as an element value and read back with the generic
            // GetEntryValue. Renaming enum members would change what is stored.
            XMLExtensions.AppendElement(XMLResult, "Type", mType);
            XMLExtensions.AppendElementEnd(XMLResult, "FBGWavelength");

            return XMLResult.ToString();
        }

        /// <summary>
        /// Converts from XML.
        /// </summary>
        /// <param name="XMLString">The XML string.</param>
        public override void ConvertFromXML(string XMLString)
        {
            // RELATIVE is the value used for empty input, for a missing FBGWavelength node and for
            // a missing Type entry.
            mType = eWavelengthValueTypes.RELATIVE;

            if (String.IsNullOrEmpty(XMLString))
                return;

            try
            {
                using (XMLTool2 XMLTool = new XMLTool2(XMLString))
                {
                    if (!XMLTool.SelectSurroundingNode("FBGWavelength"))
                        return;

                    // If parsing fails, the error is logged only while tracing is on, and Type
                    // stays RELATIVE.
                    XMLTool.GetEntryValue<eWavelengthValueTypes>("Type", ref mType);
                }
            }
            catch (Exception ex)
            {
                if (CUtil.UseTraceLog)
                    CUtil.WriteLog(eTraceType.Error, 0, "OpticalWavelength.ConvertFromXML() - " + ex.Message);
            }
        }
    }
    #endregion
}
