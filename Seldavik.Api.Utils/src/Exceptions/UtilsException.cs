using System;

namespace Seldavik.Api.Utils.Exceptions
{
  /// <summary>
  /// Base class for all exceptions of the this component.
  /// </summary>
  [Serializable]
  public abstract class UtilsException : Exception
  {
    /// <summary>
    /// Abstract, so catching it covers the library's own exceptions, but not the standard argument
    /// exceptions.
    /// </summary>
    public UtilsException()
      :base()
    {
    }
    public UtilsException(string message)
      :base(message)
    {   
    }
    public UtilsException(string message, Exception inner)
      : base(message, inner)
    {
    }
  }
}
