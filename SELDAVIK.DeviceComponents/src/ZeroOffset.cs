/*
 * Holds a channel's zero balance, the target value and the offset found for it, and writes them as
 * Target and Offset entries of a ZeroOffset element. ConvertFromXML zeroes both, requires
 * ZeroOffset as the root and reads each entry through XMLTool2, keeping 0 for any entry that is
 * absent.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using SELDAVIK.DeviceComponents.BaseClasses;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Zero balance of a channel: the target value and the offset found.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<ZeroOffset>))]
    public class ZeroOffset : XmlParamBase
    {
        #region Constructors

        public ZeroOffset()
            : this(null)
        {
        }

        public ZeroOffset(string XMLString)
            : base(XMLString)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The value the channel should show after balancing; it is 0 when unread.
        /// </summary>
        private double mTarget;

        [LocalizedCategory("ZeroOffset"), LocalizedDescription("ZeroOffset.Target.Description"), LocalizedDisplayName("ZeroOffset.Target.DisplayName"), SELDAVIKPropertyOrder(0)]
        public double Target
        {
            get { return mTarget; }
            set { mTarget = value; }
        }

        private double mOffset;

        [LocalizedCategory("ZeroOffset"), LocalizedDescription("ZeroOffset.Offset.Description"), LocalizedDisplayName("ZeroOffset.Offset.DisplayName"), SELDAVIKPropertyOrder(1)]
        public double Offset
        {
            get { return mOffset; }
            set { mOffset = value; }
        }

        #endregion Properties

        #region Methods

        public override string ConvertToXML()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendElementStart("ZeroOffset");
            sb.AppendElement("Target", mTarget);
            sb.AppendElement("Offset", mOffset);
            sb.AppendElementEnd("ZeroOffset");
            return sb.ToString();
        }

        public override void ConvertFromXML(string XMLString)
        {
            // Both fields are cleared before the checks, so an object reused for a second read
            // never mixes in values from the first.
            mTarget = 0.0;
            mOffset = 0.0;
            if (string.IsNullOrEmpty(XMLString))
            {
                return;
            }
            try
            {
                using (XMLTool2 xmlTool = new XMLTool2(XMLString))
                {
                    if (!xmlTool.SelectSurroundingNode("ZeroOffset"))
                    {
                        return;
                    }
                    // Target is read first. If it parses and Offset then throws, the object keeps
                    // the new target with offset 0. Both numbers must be written with '.' as
                    // decimal point, e.g. 0.25.
                    xmlTool.GetEntryValue("Target", ref mTarget);
                    xmlTool.GetEntryValue("Offset", ref mOffset);
                }
            }
            catch (Exception ex)
            {
                // A failure shows only in the trace log, and only when tracing is on; otherwise
                // the fields simply keep what was read before it.
                if (CUtil.UseTraceLog)
                {
                    CUtil.WriteLog(eTraceType.Error, 0, "ZeroOffset.ConvertFromXML() - " + ex.Message);
                }
            }
        }

        #endregion Methods
    }
}
