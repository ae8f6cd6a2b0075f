using System;

namespace Seldavik.Api.Utils.Exceptions
{
  /// <summary>
  /// Exception that is thrown when attributes are duplicate, but every attribute must be unique.
  /// </summary>
  [Serializable]
  public class DuplicateAttributeException : UtilsException
  {
    /// <summary>
    /// Raised when two members share an additional value, and delivered inside a
    /// ConversionFailedException.
    /// </summary>
    public DuplicateAttributeException()
      :base()
    {
    }

    public DuplicateAttributeException(string message)
      :base(message)
    {   
    }

    public DuplicateAttributeException(string message, Exception inner)
      : base(message, inner)
    {
    }
  }
}
