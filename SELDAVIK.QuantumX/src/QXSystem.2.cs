using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using SELDAVIK.DeviceComponents;

namespace SELDAVIK.QuantumX
{
    public static partial class QXSystem
    {
        #region Members

        /// <summary>
        /// Size of the buffer an XML section is read into.
        /// </summary>
        private const int XML_BUFFER_SIZE = 2000000;

        /// <summary>
        /// Problems reported by the last operation; cleared at the start of each one.
        /// </summary>
        private static List<Problem> mLastProblems = new List<Problem>();

        /// <summary>
        /// True when one of mLastProblems is an error rather than a warning.
        /// </summary>
        private static bool mHasLastProblemsAnError;

        #endregion

        #region Error texts

        /// <summary>
        /// Text of the result of the last framework call (QXFramework.LastResult).
        /// </summary>
        public static string ReadLastErrorTxt()
        {
            return Marshal.PtrToStringAnsi(QXFramework.SELDAVIK_XUTIL_GetText((int)QXFramework.LastResult));
        }

        /// <summary>
        /// Text of the result of the last framework call (QXFramework.LastResult), as the given module words it.
        /// </summary>
        /// <param name="UUID">UUID of the QuantumX module.</param>
        public static string ReadLastErrorTxt(ulong UUID)
        {
            return Marshal.PtrToStringAnsi(QXFramework.SELDAVIK_XUTIL_GetTextFromModule(UUID, (int)QXFramework.LastResult));
        }

        #endregion

        #region Reading

        /// <summary>
        /// Reads one section of an XML view of a QuantumX module, e.g. view SystemParams and
        /// "/System/ModuleName" give "&lt;ModuleName&gt;...&lt;/ModuleName&gt;".
        /// </summary>
        /// <param name="UUID">UUID of the QuantumX module.</param>
        /// <param name="view">The XML view.</param>
        /// <param name="xpath">Path of the section in the view.</param>
        /// <returns>The XML of the section.</returns>
        internal static string ReadXMLSect(ulong UUID, QXFramework.eViewType view, string xpath)
        {
            var data = new byte[XML_BUFFER_SIZE];
            var dataLen = UIntPtr.Zero;
            QXFramework.LastResult = (QXFramework.eError)QXFramework.SELDAVIK_XPAR_ReadXMLSect(UUID, (uint)view, 1, xpath, data, ref dataLen, (UIntPtr)data.Length);
            if (QXFramework.LastResult != QXFramework.eError.ERR_SUCCESS)
                throw new ReadFailedException(ReadLastErrorTxt(UUID));

            return Encoding.UTF8.GetString(data, 0, (int)dataLen.ToUInt32());
        }

        /// <summary>
        /// Reads the module status of a QuantumX module: one entry per status kind and connector.
        /// </summary>
        /// <param name="UUID">UUID of the QuantumX module.</param>
        public static List<ModuleStatus> ReadModuleStatus(ulong UUID)
        {
            var status = new List<ModuleStatus>();
            var list = new QXFramework.stModStatListEx(0);
            IntPtr buffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(QXFramework.stModStatListEx)));
            try
            {
                Marshal.StructureToPtr(list, buffer, false);
                QXFramework.LastResult = (QXFramework.eError)QXFramework.SELDAVIK_XSTAT_GetModuleStatusEx(UUID, buffer);
                if (QXFramework.LastResult != QXFramework.eError.ERR_SUCCESS)
                    throw new ReadFailedException(ReadLastErrorTxt(UUID));

                list = (QXFramework.stModStatListEx)Marshal.PtrToStructure(buffer, typeof(QXFramework.stModStatListEx));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }

            for (int i = 0; i < list.Count && i < QXFramework.MAX_STATUSLIST_ITEMS_EX; i++)
            {
                var item = list.Item[i];
                status.Add(new ModuleStatus((eModuleStatus)item.Id, (int)item.Connector, item.Value));
            }

            return status;
        }

        #endregion
    }
}
