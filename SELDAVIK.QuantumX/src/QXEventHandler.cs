/*
 * Generic callback delegate that receives only the event arguments, with no sender.
 */
namespace SELDAVIK.QuantumX
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void QXEventHandler<TEventArgs>(TEventArgs e) where TEventArgs : System.EventArgs;
}
