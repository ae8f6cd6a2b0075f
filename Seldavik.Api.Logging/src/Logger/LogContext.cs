namespace Seldavik.Api.Logging.Logger
{
  /// <summary>
  /// Helper class to simplify the use of context categories.
  /// </summary>
  /// <example>
  /// if (logger.IsErrorEnabled)
  /// {
  ///   logger.Error(_logContext, "Oh no! Something went wrong!");  
  /// }
  /// </example>
  public class LogContext
  {
    /// <summary>
    /// The category to be logged as per the logging framework.
    /// </summary>
    public string Category { get; set; }

    /// <summary>
    /// Default constructor.
    /// </summary>
    public LogContext()
    {
    }

    /// <summary>
    /// Creates a new context instance and sets the category accordingly.
    /// </summary>
    /// <param name="category"></param>
    public LogContext(string category)
    {
      // A null category is allowed, and ToString then returns null.
      Category = category;
    }

    /// <summary>
    /// Overload of ToString() to return the category.
    /// </summary>
    /// <returns>The name of the category.</returns>
    public override string ToString()
    {
      return Category;
    }
  }
}
