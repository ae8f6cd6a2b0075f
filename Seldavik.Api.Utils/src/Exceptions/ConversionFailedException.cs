using System;

namespace Seldavik.Api.Utils.Exceptions
{
  /// <summary>
  /// Exception that is thrown when a conversion failed.
  /// </summary>
  [Serializable]
  public class ConversionFailedException : UtilsException
  {
    /// <summary>
    /// When a conversion step threw, the original failure is kept as the inner exception.
    /// </summary>
    public ConversionFailedException()
      :base()
    {
    }

    public ConversionFailedException(string message)
      :base(message)
    {   
    }

    public ConversionFailedException(string message, Exception inner)
      : base(message, inner)
    {
    }
  }
}
