namespace SELDAVIK.QuantumX
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Generic handler for events that pass only their event arguments.
    /// </summary>
    /// <typeparam name="TEventArgs">The type of the event arguments.</typeparam>
    /// <param name="e">The event arguments.</param>
    [ComVisible(false)]
    public delegate void QXEventHandler<TEventArgs>(TEventArgs e) where TEventArgs : EventArgs;
}
