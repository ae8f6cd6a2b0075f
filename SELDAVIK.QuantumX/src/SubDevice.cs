using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using SELDAVIK.DeviceComponents;

namespace SELDAVIK.QuantumX
{
	/// <summary>
	/// A description for a subdevice
	/// </summary>
	/// <remarks>
	/// This class is read-only
	/// </remarks>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[TypeConverter(typeof(SELDAVIKExpandableObjectConverter<SubDevice>))]
	public class SubDevice
	{
		#region constructors
		// this must be a constructor readable from AddIn, hide it from any dll-user
		#pragma warning disable 1591

		/// <summary>
		/// Constructs the object
		/// </summary>
		/// <param name="UUID">UUID of L-series device (48-bit MAC address)</param>
		/// <param name="DeviceType">Type of the device</param>
		/// <param name="DeviceName">Name and channel number of the device</param>
		/// <remarks>Internal purpose</remarks>
		public SubDevice(UInt64 UUID, eDeviceTypes DeviceType, string DeviceName)
		{
			// The constructor does no null checks. DeviceName stays non-null only if callers pass
			// string.Empty for a missing name, as the parameterless constructor does.
			mUUID = UUID;
			mDeviceType = DeviceType;
			mDeviceName = DeviceName;
		}
		#pragma warning restore 1591
		#endregion

		private UInt64 mUUID;
		private eDeviceTypes mDeviceType;
		private string mDeviceName;
		/// <summary>
		/// This list is created once and never replaced. SubDevices hands out this same instance,
		/// so children are added to it in place, while SubDevices_ returns a separate array copy.
		/// </summary>
		private List<SubDevice> mSubDevices = new List<SubDevice>();

		#region properties
		/// <summary>The UUID, not as string, non-AddIn-compatible</summary>
		[ComVisible(false)]
		public UInt64 UUID { get { return mUUID; } }
		/// <summary>The device's type</summary>
		public eDeviceTypes DeviceType { get { return mDeviceType; } }
		/// <summary>
		/// The connected subdevices of this object
		/// </summary>
		/// <remarks>QuantumX only</remarks>
		[ComVisible(false)]  // SELDAVIK_DAQ.UTIL.QX_Properties_Return_SubdeviceList uses custom marshalling
		public List<SubDevice> SubDevices { get { return mSubDevices; } }
		/// <summary>The device's name, e.g. "Quantum 1/A/03"</summary>
		/// <remarks>If there is no name, returns an empty string, but never null</remarks>
		public string DeviceName { get { return mDeviceName; } }
		/// <summary>
		/// Returns the object's main properties
		/// </summary>
		/// <returns>UUID, DeviceType, DeviceName, SubdeviceCount</returns>
		public override string ToString()
		{
			// The suffix appears only when children exist, for example " [2 sub devices]" for two
			// entries.
			string substr = (mSubDevices.Count == 0) ? string.Empty : string.Format(" [{0} sub devices]", mSubDevices.Count);
			// X12 pads the UUID to at least 12 hex digits, the width of a 48-bit MAC address. For
			// example, 0x1A2B prints as 000000001A2B.
			return string.Format("{0} ({1:X12}) {2}{3}", mDeviceName, mUUID, mDeviceType, substr);
		}
		#endregion

		#region Members for AddIn
		//--------------------------------------------------------
		// An AddIn with .NET 3.5 does not understand the types ulong and List<SubDevice>
		//	(runtime invalid program exception)
		// Initially, such members in the AddIn requested to 
		//	include the SELDAVIK.QuantumX.SubDevice type recursively
		//  -> a MscorLib ArgumentException
		// Workaround: providing members with another type

		/// <summary> .NET-specific, <b>Do not use this</b>, internal purpose</summary>
		/// <remarks>Only needed for an AddIn with 3.5 .NET framework application</remarks>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public SubDevice() : this(0, eDeviceTypes.UNKNOWN, string.Empty) { }

		/// <summary>
		/// Returns <see cref="UUID"/> as string in hexadecimal format
		/// </summary>
		/// <remarks>AddIn-compatible, format depends on <see cref="CUtil.ActiveXUuidInHex"/></remarks>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public string UUID_ { get { return (CUtil.ActiveXUuidInHex) ? mUUID.ToString("X12") : mUUID.ToString(); } }

		/// <summary>
		/// Returns <see cref="SubDevices"/> as array
		/// </summary>
		/// <remarks>AddIn-compatible</remarks>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public SubDevice[] SubDevices_ { get { return mSubDevices.ToArray(); } }
		#endregion
	}
}
