using System;

namespace Seldavik.Api.Utils.Exceptions
{
  /// <summary>
  /// Exception that is thrown when an attribute required for certain functions could not be found.
  /// </summary>
  [Serializable]
  public class AttributeNotFoundException : UtilsException
  {
    /// <summary>
    /// GetAdditionalValues lets it through as is; the other converters wrap it in
    /// ConversionFailedException.
    /// </summary>
    public AttributeNotFoundException()
      :base()
    {
    }
    public AttributeNotFoundException(string message)
      :base(message)
    {   
    }
    public AttributeNotFoundException(string message, Exception inner)
      : base(message, inner)
    {
    }
  }
}
