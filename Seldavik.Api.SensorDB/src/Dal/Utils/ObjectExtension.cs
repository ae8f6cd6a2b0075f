/*
 * Converts between ADO.NET's DBNull.Value and C# null in both directions: column values read back
 * as null, and null parameter values are bound as DBNull.
 */
using System;

namespace Seldavik.Api.SensorDB.Dal.Utils
{
    internal static class ObjectExtension
    {
        #region Public methods

        internal static object ToNullIfDBNull(this object obj)
        {
            return obj != DBNull.Value ? obj : null;
        }

        internal static object ToDBNullIfNull(this object obj)
        {
            if (obj == null)
            {
                return DBNull.Value;
            }
            return obj;
        }

        #endregion Public methods
    }
}
