/*
 * Points the Windows native DLL search path at an x64 or x86 subfolder beside the executing
 * assembly, picked by process bitness, so later native loads find matching binaries. Call it
 * before the first load it should affect.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;

namespace BELROFEN
{
    internal static class NativeDllHelper
    {
        const string KERNEL32_DLL_NAME = "kernel32.dll";
        [DllImport(KERNEL32_DLL_NAME, CharSet = CharSet.Auto, SetLastError=false)]
        private static extern void SetDllDirectory(string lpPathName);

        public static void SetDllSearchDirectory()
        {
            var currentAssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (currentAssemblyPath == null)
                throw new InvalidOperationException();

            // With assembly folder D in a 64-bit process this yields D/x64; if that folder is
            // missing, the search path is left as it was.
            var bitDirectory = Path.Combine(currentAssemblyPath, Environment.Is64BitProcess ? "x64" : "x86");
            if (!Directory.Exists(bitDirectory))
                return;

            // Any exception from the native call is swallowed, so a failed setup never stops
            // start-up.
            try
            {
                SetDllDirectory(bitDirectory);
            }
            catch (Exception)
            {
                //ignore error
            }
        }
    }
}
