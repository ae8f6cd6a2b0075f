/*
 * Carries the logger that LogManager announces through its LoggerAdded event.
 */
namespace Seldavik.Api.Logging
{
  using System;

  public class LoggerEventArgs : EventArgs
  {
    public Logger.ILogger Logger { get; private set; }

    public LoggerEventArgs(Logger.ILogger logger)
    {
      Logger = logger;
    }
  }
}
