/*
 * Holds one data acquisition failure as a 64-bit UUID, a message and an eDAQErrors code, set
 * together by the constructor and read-only afterwards. COM clients see the UUID only as the text
 * property UUID_, because the ulong property is hidden from COM.
 */
using SELDAVIK.DeviceComponents;

namespace SELDAVIK.QuantumX
{
  /// <summary>
  /// Class to subscribe a StartDAQ, StopDAQ, ReadedData error. Expose of UUID, Message, or DAQError.
  /// </summary>
  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
  public class DAQProblem
  {
    private ulong mUUID;
    private string mMessage;
    private eDAQErrors mDAQError;

    public DAQProblem(ulong UUID, string Message, eDAQErrors DAQError)
    {
      mUUID = UUID;
      mMessage = Message;
      mDAQError = DAQError;
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public ulong UUID
    {
      get { return mUUID; }
    }

    public string Message
    {
      get { return mMessage; }
    }

    public eDAQErrors DAQError
    {
      get { return mDAQError; }
    }

    #region InterOp-Wrapper

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public string UUID_
    {
      // When CUtil.ActiveXUuidInHex is set, the id becomes 12 zero-padded uppercase hex digits,
      // otherwise decimal text; 255 gives 0000000000FF or 255.
      get { return (CUtil.ActiveXUuidInHex ? mUUID.ToString("X12") : mUUID.ToString()); }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public DAQProblem() { }
    #endregion
  }

}
