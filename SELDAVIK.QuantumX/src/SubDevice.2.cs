using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SELDAVIK.QuantumX
{
    /// <summary>
    /// represents a sub device of a device
    /// if a DAQ is part of a SB then the SB is parent device, the DAQ is the sub device
    /// </summary>
    [
    System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
    TypeConverter(typeof(SELDAVIK.SELDAVIKExpandableObjectConverter<SubDevice>))
    ]
    public class SubDevice
    {
        #region fields

        ulong mUUID;
        eDeviceTypes mDeviceType;
        string mDeviceName;
        List<SubDevice> mSubDevices = new List<SubDevice>();    // sub devices = having this as parent
        #endregion fields

        #region ctor
        public SubDevice(ulong UUID, eDeviceTypes DeviceType, string DeviceName)
        {
            mUUID = UUID;
            mDeviceType = DeviceType;
            mDeviceName = DeviceName;
        }
        #endregion ctor

        #region public interface
        [
        System.Runtime.InteropServices.ComVisible(false)   // not useful for AX interface -> use the 'for AX' parameters
        ]
        public ulong UUID
        {
            get { return mUUID; }

        }

        public eDeviceTypes DeviceType
        {
            get { return mDeviceType; }

        }

        [
        System.Runtime.InteropServices.ComVisible(false)   // not useful for AX interface -> use the 'for AX' parameters
        ]
        public List<SubDevice> SubDevices
        {
            // Hands out the live list, so callers that add or remove entries change this device's
            // children directly.
            get { return mSubDevices; }
        }

        public string DeviceName
        {
            get { return mDeviceName; }
        }

        #endregion public interface

        public override string ToString()
        {
            // The suffix is left out when there are no children, e.g. "DAQ (0000000000FF) X [2 sub
            // devices]" versus "DAQ (0000000000FF) X".
            string subDevices = (mSubDevices.Count == 0) ? String.Empty : String.Format(" [{0} sub devices]", mSubDevices.Count);
            return String.Format("{0} ({1:X12}) {2}{3}", mDeviceName, mUUID, mDeviceType, subDevices);
        }
  
        #region interface for COM/Active X
        /// <summary>
        /// The parameterless constructor is needed for COM creation; it gives UUID 0, type UNKNOWN
        /// and an empty name.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public SubDevice()
            : this(0, eDeviceTypes.UNKNOWN, String.Empty)
        {
            // needed for COM / ActiveX interface
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]   // hide these properties 
        public String UUID_
        {
            get
            {
                // With ActiveXUuidInHex set, the text is zero-padded upper-case hex of at least 12
                // digits, e.g. 255 gives "0000000000FF". Otherwise it is plain decimal, so COM
                // callers see a string instead of a ulong.
                if (DeviceComponents.CUtil.ActiveXUuidInHex) return mUUID.ToString("X12");
                else return mUUID.ToString();
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]   // hide these properties 
        public SubDevice[] SubDevices_
        {
            // SubDevices for Active X
            get { return mSubDevices.ToArray(); }
        }
        #endregion interface for COM/Active X
    }
}
