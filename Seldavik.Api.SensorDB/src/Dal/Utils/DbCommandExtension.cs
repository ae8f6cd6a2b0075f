/*
 * Extensions on DbCommand. AddParameter binds named, typed values for the data managers' queries.
 * GetDebugCommandString returns the command text with its parameter values written in, used only
 * for debug logging; that string is never executed.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;

namespace Seldavik.Api.SensorDB.Dal.Utils
{
    internal static class DbCommandExtension
    {
        internal static int AddParameter(this DbCommand cmd, string name, DbType dbType, object value)
        {
            DbParameter parameter = cmd.CreateParameter();
            parameter.ParameterName = name;
            // A null value becomes DBNull.Value, which ADO.NET providers send as SQL NULL.
            parameter.Value = value.ToDBNullIfNull();
            parameter.DbType = dbType;
            return cmd.Parameters.Add(parameter);
        }

        internal static string GetDebugCommandString(this DbCommand cmd)
        {
            var cmdText = new StringBuilder(cmd.CommandText);

            foreach (DbParameter param in cmd.Parameters)
            {
                if (param.Value != null)
                {
                    if (param.DbType == DbType.String)
                    {
                        // StringBuilder.Replace swaps every occurrence of the name; for example,
                        // @FILENAME bound to a.txt becomes 'a.txt'.
                        cmdText.Replace(param.ParameterName, string.Format("'{0}'", param.Value));
                    }
                    else
                    {
                        cmdText.Replace(param.ParameterName, param.Value.ToString());
                    }
                }
            }

            return cmdText.ToString();
        }
    }
}
