using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace SELDAVIK.QuantumX
{
  /// <summary>
  /// Exception if version of API is not compatible with firmware version of QuantumX device
  /// </summary>
  [Serializable()]
  public class DllVersionException : Exception
  {
    public DllVersionException() : base() { }
    public DllVersionException(string message) : base(message) { }
    public DllVersionException(string message, Exception inner) : base(message, inner) { }

    /// <summary>
    /// Deserialization constructor, needed because this is the only exception here marked
    /// Serializable.
    /// </summary>
    protected DllVersionException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
  }

  /// <summary>
  /// Exception during Connect() method
  /// </summary>
  public class ConnectionFailedException : ApplicationException
  {
    /// <summary>
    /// Like the other ApplicationException types below, this one is not marked Serializable, so it
    /// cannot cross a serialization boundary as DllVersionException can.
    /// </summary>
    public ConnectionFailedException() : base() { }
    public ConnectionFailedException(string message) : base(message) { }
    public ConnectionFailedException(string message, Exception inner) : base(message, inner) { }
  }

  /// <summary>
  /// Exception if trying to open a special view that is not supported byquantumX module
  /// </summary>
  public class ViewNotAvailableException : ApplicationException
  {
    public ViewNotAvailableException() : base() { }
    public ViewNotAvailableException(string message) : base(message) { }
    public ViewNotAvailableException(string message, Exception inner) : base(message, inner) { }
  }

  /// <summary>
  /// Exception during Assign() method
  /// </summary>
  public class AssignFailedException : ApplicationException
  {
    public AssignFailedException() : base() { }
    public AssignFailedException(string message) : base(message) { }
    public AssignFailedException(string message, Exception inner) : base(message, inner) { }
  }

  /// <summary>
  /// Exception during Read() method
  /// </summary>
  public class ReadFailedException : ApplicationException
  {
    public ReadFailedException() : base() { }
    public ReadFailedException(string message) : base(message) { }
    public ReadFailedException(string message, Exception inner) : base(message, inner) { }
  }

  /// <summary>
  /// Exception during Scan() method
  /// </summary>
  public class ScanFailedException : ApplicationException
  {
    public ScanFailedException() : base() { }
    public ScanFailedException(string message) : base(message) { }
    public ScanFailedException(string message, Exception inner) : base(message, inner) { }
  }

  /// <summary>
  /// Exception during Zero() method
  /// </summary>
  public class ZeroingFailedException : ApplicationException
  {
    public ZeroingFailedException() : base() { }
    public ZeroingFailedException(string message) : base(message) { }
    public ZeroingFailedException(string message, Exception inner) : base(message, inner) { }
  }

  /// <summary>
  /// Exception during Restart() method
  /// </summary>
  public class RestartFailedException : ApplicationException
  {
    public RestartFailedException() : base() { }
    public RestartFailedException(string message) : base(message) { }
    public RestartFailedException(string message, Exception inner) : base(message, inner) { }
  }

  /// <summary>
  /// Exception during Export() method
  /// </summary>
  public class ExportFailedException : ApplicationException
  {
    public ExportFailedException() : base() { }
    public ExportFailedException(string message) : base(message) { }
    public ExportFailedException(string message, Exception inner) : base(message, inner) { }
  }

  /// <summary>
  /// Exception during Import() method
  /// </summary>
  public class ImportFailedException : ApplicationException
  {
    public ImportFailedException() : base() { }
    public ImportFailedException(string message) : base(message) { }
    public ImportFailedException(string message, Exception inner) : base(message, inner) { }
  }

  /// <summary>
  /// Exception during SubscribeXXX()
  /// </summary>
  public class SubscribeSignalFailedException : ApplicationException
  {
    public SubscribeSignalFailedException() : base() { }
    public SubscribeSignalFailedException(string message) : base(message) { }
    public SubscribeSignalFailedException(string message, Exception inner) : base(message, inner) { }
  }

  /// <summary>
  /// Exception if StartDAQ() or DAQ-Mode of QuantumX modules fails
  /// </summary>
  public class StartDAQFailedException : ApplicationException
  {
    /// <summary>
    /// Stays null when one of the constructors without a problem list is used.
    /// </summary>
    private List<DAQProblem> mDAQProblems;

    public StartDAQFailedException() : base() { }
    public StartDAQFailedException(string message) : base(message) { }
    public StartDAQFailedException(string message, Exception inner) : base(message, inner) { }
    /// <summary>
    /// The list is stored by reference, so later changes by the caller show through DAQProblems.
    /// </summary>
    public StartDAQFailedException(string message, List<DAQProblem> DataBlockProblems) : base(message)
    {
      mDAQProblems = DataBlockProblems;
    }
    public StartDAQFailedException(string message, Exception inner, List<DAQProblem> DataBlockProblems) : base(message, inner)
    {
      mDAQProblems = DataBlockProblems;
    }

    /// <summary>
    /// Collection of DAQProblems
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public List<DAQProblem> DAQProblems
    {
      get { return mDAQProblems; }
    }

    #region InterOp-Wrapper
    /// <summary>
    /// Array of DAQProblems
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public DAQProblem[] DAQProblems_
    {
      // Throws NullReferenceException when the exception was built without a problem list;
      // otherwise returns a copy for COM clients.
      get { return mDAQProblems.ToArray(); }
    }
    #endregion
  }

  /// <summary>
  /// Exception if StopDAQ() or DAQ-Mode of QuantumX modules fails
  /// </summary>
  public class StopDAQFailedException : ApplicationException
  {
    /// <summary>
    /// Stays null when one of the constructors without a problem list is used.
    /// </summary>
    private List<DAQProblem> mDAQProblems;

    public StopDAQFailedException() : base() { }
    public StopDAQFailedException(string message) : base(message) { }
    public StopDAQFailedException(string message, Exception inner) : base(message, inner) { }
    /// <summary>
    /// The list is stored by reference, not copied.
    /// </summary>
    public StopDAQFailedException(string message, List<DAQProblem> DataBlockProblems) : base(message)
    {
      mDAQProblems = DataBlockProblems;
    }
    public StopDAQFailedException(string message, Exception inner, List<DAQProblem> DataBlockProblems) : base(message, inner)
    {
      mDAQProblems = DataBlockProblems;
    }

    /// <summary>
    /// Collection of DAQProblems
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public List<DAQProblem> DAQProblems
    {
      get { return mDAQProblems; }
    }

    #region InterOp-Wrapper
    /// <summary>
    /// Array of DAQProblems
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public DAQProblem[] DAQProblems_
    {
      // Throws NullReferenceException when no problem list was passed; otherwise returns a copy
      // for COM clients.
      get { return mDAQProblems.ToArray(); }
    }
    #endregion
  }

  /// <summary>
  /// Exception if GetDataBlock() or DAQ-Mode of QuantumX modules fails
  /// </summary>
  public class GetDataBlockFailedException : ApplicationException
  {
    /// <summary>
    /// Stays null when one of the constructors without a problem list is used.
    /// </summary>
    private List<DAQProblem> mDAQProblems;

    public GetDataBlockFailedException() : base() { }
    public GetDataBlockFailedException(string message) : base(message) { }
    public GetDataBlockFailedException(string message, Exception inner) : base(message, inner) { }
    /// <summary>
    /// The list is stored by reference, not copied.
    /// </summary>
    public GetDataBlockFailedException(string message, List<DAQProblem> DataBlockProblems) : base(message)
    {
      mDAQProblems = DataBlockProblems;
    }
    public GetDataBlockFailedException(string message, Exception inner, List<DAQProblem> DataBlockProblems) : base(message, inner)
    {
      mDAQProblems = DataBlockProblems;
    }

    /// <summary>
    /// Collection of DAQProblems
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public List<DAQProblem> DAQProblems
    {
      get { return mDAQProblems; }
    }

    #region InterOp-Wrapper
    /// <summary>
    /// Array of DAQProblems
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public DAQProblem[] DAQProblems_
    {
      // Throws NullReferenceException when no problem list was passed; otherwise returns a copy
      // for COM clients.
      get { return mDAQProblems.ToArray(); }
    }
    #endregion
  }

  /// <summary>
  /// Exception if GetSinglePoint() or DAQ-Mode of QuantumX modules fails
  /// </summary>
  public class GetSinglePointFailedException : ApplicationException
  {
    public GetSinglePointFailedException() : base() { }
    public GetSinglePointFailedException(string message) : base(message) { }
    public GetSinglePointFailedException(string message, Exception inner) : base(message, inner) { }
  }

  /// <summary>
  /// Exception if GetSingleShot() or DAQ-Mode of QuantumX modules fails
  /// </summary>
  public class GetSingleShotFailedException : ApplicationException
  {
    /// <summary>
    /// Stays null unless the constructor taking a problem list is used; this type has no
    /// constructor taking both an inner exception and a list.
    /// </summary>
    private List<DAQProblem> mDAQProblems;

    public GetSingleShotFailedException() : base() { }
    public GetSingleShotFailedException(string message) : base(message) { }
    public GetSingleShotFailedException(string message, Exception inner) : base(message, inner) { }
    public GetSingleShotFailedException(string message, List<DAQProblem> DataBlockProblems) : base(message)
    {
      mDAQProblems = DataBlockProblems;
    }
    /// <summary>
    /// Collection of DAQProblems
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public List<DAQProblem> DAQProblems
    {
      get { return mDAQProblems; }
    }

    #region InterOp-Wrapper
    /// <summary>
    /// Array of DAQProblems
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public DAQProblem[] DAQProblems_
    {
      // Throws NullReferenceException when no problem list was passed; otherwise returns a copy
      // for COM clients.
      get { return mDAQProblems.ToArray(); }
    }
    #endregion
  }
}
