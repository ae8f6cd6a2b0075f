namespace Seldavik.Api.Logging.Logger
{
    using System;

    /// <summary>
    /// Interface implemented by the logging framework
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Gets the name of the logger. Usually the name of the class in which the logger is instanciated
        /// for example:
        /// <code>
        /// private class MyClass
        /// {
        ///    ILogger logger = LogManager.GetLogger(this.GetType().Name);
        /// }
        /// </code>
        /// 
        /// but it can be something different like:
        /// <code>
        /// private class MyClass
        /// {
        ///    ILogger logger = LogManager.GetLogger(MyClass.GROUP, MyClass.SUBGROUP);
        /// }
        /// </code>
        /// </summary>
        /// <value>The name of the logger.</value>
        string Name { get; }

        /// <summary>
        /// inside of the method you can test if the logger is active. 
        /// </summary>
        /// <value><c>true</c> if is active; otherwise, <c>false</c>.</value>
        bool IsActive { get; set; }

        /// <summary>
        /// Gets a value indicating whether [the logger is in trace mode].
        /// </summary>
        /// <value><c>true</c> if [is trace enabled]; otherwise, <c>false</c>.</value>
        bool IsTraceEnabled { get; set; }

        /// <summary>
        /// Gets a value indicating whether [the logger is in debug mode].
        /// </summary>
        /// <value><c>true</c> if [is debug enabled]; otherwise, <c>false</c>.</value>
        bool IsDebugEnabled { get; set; }

        /// <summary>
        /// Gets a value indicating whether [the logger is in info mode].
        /// </summary>
        /// <value><c>true</c> if [is info enabled]; otherwise, <c>false</c>.</value>
        bool IsInfoEnabled { get; set; }

        /// <summary>
        /// Gets a value indicating whether [the logger is in warn mode].
        /// </summary>
        /// <value><c>true</c> if [is warn enabled]; otherwise, <c>false</c>.</value>
        bool IsWarnEnabled { get; set; }

        /// <summary>
        /// Gets a value indicating whether [the logger is in error mode].
        /// </summary>
        /// <value><c>true</c> if [is error enabled]; otherwise, <c>false</c>.</value>
        bool IsErrorEnabled { get; set; }
        
        #region global methods that effect all loggers

        /// <summary>
        /// Updates the lof levels. 
        /// </summary>
        void UpdateLoglevels();

        #endregion

        #region Trace methods

        /// <summary>
        /// Appends a trace message.
        /// </summary>
        /// <param name="message">The message.</param>
        void Trace(object message);

        /// <summary>
        /// Appends a trace message.
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="message">The message.</param>
        void Trace(LogContext context, object message);

        /// <summary>
        /// Appends a trace message.
        /// </summary>
        /// <param name="messageBuilderCallback">callback expression to construct the message</param>
        void Trace(Func<string> messageBuilderCallback);

        /// <summary>
        /// Appends a trace message.
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="messageBuilderCallback">callback expression to construct the message</param>
        void Trace(LogContext context, Func<string> messageBuilderCallback);
        
        /// <summary>
        /// Appends a trace message.
        /// </summary> 
        /// <param name="format">A string with the message format.</param>
        /// <param name="args">The an array with arguments used to format the message.</param>
        void TraceFormat(string format, params object[] args);

        /// <summary>
        /// Appends a trace message.
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="format">A string with the message format.</param>
        /// <param name="args">The an array with arguments used to format the message.</param>
        void TraceFormat(LogContext context, string format, params object[] args);

        #endregion

        #region Debug methods

        /// <summary>
        /// Appends a debug message. 
        /// </summary>
        /// <param name="message">The message.</param>
        void Debug(object message);

        /// <summary>
        /// Appends a debug message. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="message">The message.</param>
        void Debug(LogContext context, object message);

        /// <summary>
        /// Appends a debug message. 
        /// </summary>
        /// <param name="messageBuilderCallback">callback expression to construct the message.</param>
        void Debug(Func<string> messageBuilderCallback);

        /// <summary>
        /// Appends a debug message. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="messageBuilderCallback">callback expression to construct the message.</param>
        void Debug(LogContext context, Func<string> messageBuilderCallback);

        /// <summary>
        /// Appends a debug message. 
        /// </summary>
        /// <param name="format">A string with the message format.</param>
        /// <param name="args">The an array with arguments used to format the message.</param>
        void DebugFormat(string format, params object[] args);
        
        /// <summary>
        /// Appends a debug message. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="format">A string with the message format.</param>
        /// <param name="args">The an array with arguments used to format the message.</param>
        void DebugFormat(LogContext context, string format, params object[] args);

        /// <summary>
        /// Appends a debug message and an XML string. 
        /// </summary>
        /// <param name="xml">The xml-string.</param>
        /// <param name="message">The message.</param>
        void DebugXml(string xml, object message);
        
        /// <summary>
        /// Appends a debug message and an XML string. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="xml">The xml-string.</param>
        /// <param name="message">The message.</param>
        void DebugXml(LogContext context, string xml, object message);

        #endregion

        #region Info methods

        /// <summary>
        /// Appends an info message. 
        /// </summary>
        /// <param name="message">The message.</param>
        void Info(object message);

        /// <summary>
        /// Appends an info message. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="message">The message.</param>
        void Info(LogContext context, object message);

        /// <summary>
        /// Appends an info message. 
        /// </summary>
        /// <param name="messageBuilderCallback">callback expression to construct the message.</param>
        void Info(Func<string> messageBuilderCallback);

        /// <summary>
        /// Appends an info message. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="messageBuilderCallback">callback expression to construct the message.</param>
        void Info(LogContext context, Func<string> messageBuilderCallback);

        /// <summary>
        /// Appends an info message. 
        /// </summary>
        /// <param name="format">A string with the message format.</param>
        /// <param name="args">The an array with arguments used to format the message.</param>
        void InfoFormat(string format, params object[] args);
        
        /// <summary>
        /// Appends an info message. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="format">A string with the message format.</param>
        /// <param name="args">The an array with arguments used to format the message.</param>
        void InfoFormat(LogContext context, string format, params object[] args);

        /// <summary>
        /// Appends an info message and an XML string. 
        /// </summary>
        /// <param name="xml">The xml-string.</param>
        /// <param name="message">The message.</param>
        void InfoXml(string xml, object message);
        
        /// <summary>
        /// Appends an info message and an XML string. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="xml">The xml-string.</param>
        /// <param name="message">The message.</param>
        void InfoXml(LogContext context, string xml, object message);

        #endregion

        #region Warn methods

        /// <summary>
        /// Appends a warn message. 
        /// </summary>
        /// <param name="message">The message.</param>
        void Warn(object message);

        /// <summary>
        /// Appends a warn message. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="message">The message.</param>
        void Warn(LogContext context, object message);

        /// <summary>
        /// Appends a warn message. 
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="message">The message.</param>
        void Warn(Exception ex, object message);

        /// <summary>
        /// Appends a warn message. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="ex">The exception.</param>
        /// <param name="message">The message.</param>
        void Warn(LogContext context, Exception ex, object message);

        /// <summary>
        /// Appends a warn message. 
        /// </summary>
        /// <param name="messageBuilderCallback">callback expression to construct the message.</param>
        void Warn(Func<string> messageBuilderCallback);
        
        /// <summary>
        /// Appends a warn message. 
        /// </summary>
        /// <param name="messageBuilderCallback">callback expression to construct the message.</param>
        /// <param name="ex">The exception.</param>
        void Warn(Func<string> messageBuilderCallback, Exception ex);

        /// <summary>
        /// Appends a warn message. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="messageBuilderCallback">callback expression to construct the message.</param>
        void Warn(LogContext context, Func<string> messageBuilderCallback);

        /// <summary>
        /// Appends a warn message. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="ex">The exception.</param>
        /// <param name="messageBuilderCallback">callback expression to construct the message.</param>
        void Warn(LogContext context, Exception ex, Func<string> messageBuilderCallback);

        /// <summary>
        /// Appends a warn message. 
        /// </summary>
        /// <param name="format">A string with the message format.</param>
        /// <param name="args">The an array with arguments used to format the message.</param>
        void WarnFormat(string format, params object[] args);
        
        /// <summary>
        /// Appends a warn message. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="format">A string with the message format.</param>
        /// <param name="args">The an array with arguments used to format the message.</param>
        void WarnFormat(LogContext context, string format, params object[] args);

        /// <summary>
        /// Appends a warn message and an exception.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="format">A string with the message format.</param>
        /// <param name="args">The an array with arguments used to format the message.</param>
        void WarnFormat(Exception ex, string format, params object[] args);

        /// <summary>
        /// Appends a warn message and an XML string. 
        /// </summary>
        /// <param name="xml">The xml-string.</param>
        /// <param name="message">The message.</param>
        void WarnXml(string xml, object message);

        /// <summary>
        /// Appends a warn message and an XML string. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="xml">The xml-string.</param>
        /// <param name="message">The message.</param>
        void WarnXml(LogContext context, string xml, object message);

        /// <summary>
        /// Appends a warn message and an XML string. 
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="xml">The xml-string.</param>
        /// <param name="message">The message.</param>
        void WarnXml(Exception ex, string xml, object message);

        /// <summary>
        /// Appends a warn message and an XML string. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="ex">The exception.</param>
        /// <param name="xml">The xml-string.</param>
        /// <param name="message">The message.</param>
        void WarnXml(LogContext context, Exception ex, string xml, object message);

        #endregion

        #region Error methods

        /// <summary>
        /// Appends an error message. 
        /// </summary>
        /// <param name="message">The message.</param>
        void Error(object message);

        /// <summary>
        /// Appends an error message. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="message">The message.</param>
        void Error(LogContext context, object message);

        /// <summary>
        /// Appends an error message. 
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="message">The message.</param>
        void Error(Exception ex, object message);

        /// <summary>
        /// Appends an error message. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="ex">The exception.</param>
        /// <param name="message">The message.</param>
        void Error(LogContext context, Exception ex, object message);

        /// <summary>
        /// Appends an error message. 
        /// </summary>
        /// <param name="messageBuilderCallback">callback expression to construct the message.</param>
        void Error(Func<string> messageBuilderCallback);
        
        /// <summary>
        /// Appends an error message. 
        /// </summary>
        /// <param name="messageBuilderCallback">callback expression to construct the message.</param>
        /// <param name="ex">The exception.</param>
        void Error(Func<string> messageBuilderCallback, Exception ex);

        /// <summary>
        /// Appends an error message. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="messageBuilderCallback">callback expression to construct the message.</param>
        void Error(LogContext context, Func<string> messageBuilderCallback);

        /// <summary>
        /// Appends an error message. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="ex">The exception.</param>
        /// <param name="messageBuilderCallback">callback expression to construct the message.</param>
        void Error(LogContext context, Exception ex, Func<string> messageBuilderCallback);
        
        /// <summary>
        /// Appends an error message. 
        /// </summary>
        /// <param name="format">A string with the message format.</param>
        /// <param name="args">The an array with arguments used to format the message.</param>
        void ErrorFormat(string format, params object[] args);
        
        /// <summary>
        /// Appends an error message. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="format">A string with the message format.</param>
        /// <param name="args">The an array with arguments used to format the message.</param>
        void ErrorFormat(LogContext context, string format, params object[] args);

        /// <summary>
        /// Appends an error message and an exception.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="format">A string with the message format.</param>
        /// <param name="args">The an array with arguments used to format the message.</param>
        void ErrorFormat(Exception ex, string format, params object[] args);
        
        /// <summary>
        /// Appends an error message and an exception.
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="ex">The exception.</param>
        /// <param name="format">A string with the message format.</param>
        /// <param name="args">The an array with arguments used to format the message.</param>
        void ErrorFormat(LogContext context, Exception ex, string format, params object[] args);

        /// <summary>
        /// Appends an error message and an XML string. 
        /// </summary>
        /// <param name="xml">The xml-string.</param>
        /// <param name="message">The message.</param>
        void ErrorXml(string xml, object message);

        /// <summary>
        /// Appends an error message and an XML string. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="xml">The xml-string.</param>
        /// <param name="message">The message.</param>
        void ErrorXml(LogContext context, string xml, object message);

        /// <summary>
        /// Appends an error message and an XML string. 
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="xml">The xml-string.</param>
        /// <param name="message">The message.</param>
        void ErrorXml(Exception ex, string xml, object message);

        /// <summary>
        /// Appends an error message and an XML string. 
        /// </summary>
        /// <param name="context">The category context.</param>
        /// <param name="ex">The exception.</param>
        /// <param name="xml">The xml-string.</param>
        /// <param name="message">The message.</param>
        void ErrorXml(LogContext context, Exception ex, string xml, object message);

        #endregion
    }
}
