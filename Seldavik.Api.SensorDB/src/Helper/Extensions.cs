using System.Collections.Generic;

using Seldavik.Api.SensorDB.Entities;

namespace Seldavik.Api.SensorDB.Helper
{
    /// <summary>
    /// Extension methods.
    /// </summary>
    internal static class Extensions
    {
        /// <summary>
        /// Returns the topmost item of the stack s or null, if stack is empty.
        /// </summary>
        /// <param name="s">The stack s.</param>
        /// <returns>The top item of the stack s or null, if stack is empty.</returns>
        internal static HierarchicalCategory PeekOrDefault(this Stack<HierarchicalCategory> s)
        {
            // Stack.Peek throws InvalidOperationException on an empty stack. The Count check turns
            // that case into a null result.
            if (s.Count != 0) return s.Peek();
            return null;
        }
    }
}
