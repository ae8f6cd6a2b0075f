// Stand-in for VistaDB.IVistaDBOperationCallbackStatus of the VistaDB 5 engine (not served): the
// progress report handed to the callback of a long operation such as packing a database.
namespace VistaDB
{
    /// <summary>
    /// Progress of a long database operation.
    /// </summary>
    public interface IVistaDBOperationCallbackStatus
    {
        /// <summary>Progress in percent; negative when the step reports no progress.</summary>
        int Progress { get; }

        /// <summary>The operation being performed.</summary>
        string Operation { get; }

        /// <summary>The object the operation works on.</summary>
        string ObjectName { get; }

        /// <summary>A message about the step.</summary>
        string Message { get; }
    }
}
