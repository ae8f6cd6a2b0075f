/*
 * Describes one host network adapter through settable strings, keeping its IPv4 addresses and
 * subnet masks as two parallel arrays split from semicolon-separated text. IPAddress and
 * SubnetMask work only on the first entry of those arrays, GetAddressesText pairs the entries by
 * index into readable text, and PhysicalAddressAsValue turns the MAC text into a number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SELDAVIK;
using SELDAVIK.DeviceComponents;
using System.Globalization;

namespace SELDAVIK.QuantumX
{
  /// <summary>
  /// Hostside NetworkAdapter object
  /// </summary>
  [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<NetworkAdapter>))]
  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
  public class NetworkAdapter
  {
    private string mAdapterName;
    private string mDescription;
    private string[] mIPAddresses;
    private string[] mSubnetMasks;
    private string mPhysicalAddress;
    private string mAdapterType;

    /// <summary>
    /// Constructor
    /// </summary>
    public NetworkAdapter()
      : this(
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty)
    {
    }

    public NetworkAdapter(
        string adapterName,
        string description,
        string ipAddress,
        string subnetMask,
        string physicalAddress,
        string adapterType)
    {
      mAdapterName = adapterName;
      mDescription = description;
      mIPAddresses = ipAddress.Split(';');
      mSubnetMasks = subnetMask.Split(';');
      mPhysicalAddress = physicalAddress;
      mAdapterType = adapterType;
    }

    #region Public properties

    /// <summary>
    /// Name of NetworkAdapter
    /// </summary>
    public string AdapterName
    {
      get { return mAdapterName; }
      set { mAdapterName = value; }
    }

    /// <summary>
    /// Description of NetworkAdapter
    /// </summary>
    public string Description
    {
      get { return mDescription; }
      set { mDescription = value; }
    }

    /// <summary>
    /// IPv4 address of NetworkAdapter
    /// </summary>
    public string IPAddress
    {
      get { return mIPAddresses[0]; }
      // Writes index 0 of the current array in place, so the change also shows through
      // IPAddresses, and it needs that array to be non-empty.
      set { mIPAddresses[0] = value; }
    }

    /// <summary>
    /// SubnetMask corresponding to IPAddress
    /// </summary>
    public string SubnetMask
    {
      get { return mSubnetMasks[0]; }
      set { mSubnetMasks[0] = value; }
    }

    /// <summary>
    /// List of IPv4 addresses
    /// </summary>
    public string[] IPAddresses
    {
      get { return mIPAddresses; }
      set { mIPAddresses = value; }
    }

    /// <summary>
    /// List of SubnetMasks corresponding to IPAddresses
    /// </summary>
    public string[] SubnetMasks
    {
      get { return mSubnetMasks; }
      set { mSubnetMasks = value; }
    }

    /// <summary>
    /// MAC address
    /// </summary>
    public string PhysicalAddress
    {
      get { return mPhysicalAddress; }
      set { mPhysicalAddress = value; }
    }

    /// <summary>
    /// uint64 form MAC address
    /// </summary>
    internal UInt64 PhysicalAddressAsValue
    {
      get
      {
        UInt64 addressValue;
        // Colons and hyphens are stripped and the rest is parsed as hex, so "00-1A-2B-3C-4D-5E"
        // gives 0x001A2B3C4D5E; null, empty or unparsable text gives 0.
        if (!string.IsNullOrEmpty(mPhysicalAddress) &&
            UInt64.TryParse( mPhysicalAddress.Replace(":", string.Empty).Replace("-", string.Empty),
                      NumberStyles.HexNumber,
                      IFP.Point,
                      out addressValue))
        {
          return addressValue;
        }
        else
        {
          return 0;
        }
      }
    }

    /// <summary>
    /// Type of NetworkAdapter
    /// </summary>
    public string AdapterType
    {
      get { return mAdapterType; }
      set { mAdapterType = value; }
    }

    #endregion

    #region Public methods
    /// <summary>
    /// Stringify ip addresses
    /// </summary>
    /// <returns>ip addresses and subnet masks as plain text</returns>
    public string GetAddressesText()
    {
      string texts = string.Empty;

      // Loops over the address count and reads the mask at the same index, so SubnetMasks needs at
      // least as many entries as IPAddresses.
      for (int index = 0; index < mIPAddresses.Length; index++)
      {
        if (texts.Length > 0)
        {
          texts += "; ";
        }

        texts += mIPAddresses[index] + "/" + mSubnetMasks[index];
      }

      return texts;
    }


    #endregion
  }
}
