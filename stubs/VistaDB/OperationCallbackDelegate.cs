// Stand-in for VistaDB.OperationCallbackDelegate of the VistaDB 5 engine (not served): the callback
// type of long operations such as packing a database.
namespace VistaDB
{
    /// <summary>
    /// Called with the progress of a long database operation.
    /// </summary>
    public delegate void OperationCallbackDelegate(IVistaDBOperationCallbackStatus operationCallbackStatus);
}
