using System;

namespace SELDAVIK.QuantumX
{
  /// <summary>
  /// Managed data container for timestamp and value arrays
  /// </summary>
  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
  public class MeasurementValues
  {
    private eDAQValueState[] m_States        = null;
    private double[]         m_TimeStamps    = null;
    private UInt64[]         m_TimeStamps64  = null;
    private double[]         m_Values        = null;

    /// <summary>
    /// Only one time stamp array is sized to valueCount, chosen by
    /// SignalDescription.IsUseNtpTimestampFormat when the object is built; the other is empty, not
    /// null, so callers must check which one has data.
    /// </summary>
    internal MeasurementValues(uint valueCount)
    {
      // The format flag is read once here; changing it later does not resize an existing object.
      if (!SignalDescription.IsUseNtpTimestampFormat)
      {
        m_TimeStamps   = new double[valueCount];
        m_TimeStamps64 = new UInt64[0];
      }
      else
      {
        m_TimeStamps   = new double[0];
        m_TimeStamps64 = new UInt64[valueCount];
      }
      m_Values     = new double[valueCount];
      m_States     = new eDAQValueState[valueCount];
    }


    #region public properties
    /// <summary>
    /// Returns array of timestamps in double format
    /// </summary>
    public double[] TimeStamps
    {
      get { return m_TimeStamps; }
    }

    /// <summary>
    /// Returns array of timestamps in 64 bit unsigned integer format
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public UInt64[] TimeStamps64
    {
      get { return m_TimeStamps64; }
    }

    /// <summary>
    /// Returns array of values
    /// </summary>
    public double[] Values
    {
      get { return m_Values; }
    }

    /// <summary>
    /// Returns array of values state information
    /// </summary>
    public eDAQValueState[] States
    {
      get { return m_States; }
      // The setter can replace the states with an array of another length, so Count, which follows
      // Values, may no longer match States.Length.
      internal set { m_States = value; }
    }

    /// <summary>
    /// Retruns count of values (length of Value array)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public long Count
    {
      // Count follows the Values array only, not either time stamp array.
      get { return m_Values.Length; }
    }

    #endregion

    #region InterOp-Wrapper

    /// <summary>
    /// Retruns count of values (length of Value array)
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public Int32 Count_
    {
      // Int32 form for COM, where the long Count is hidden.
      get { return m_Values.Length; }
    }

    /// <summary>
    /// Default constructor for InterOp
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public MeasurementValues() { }

    #endregion
  }
}
