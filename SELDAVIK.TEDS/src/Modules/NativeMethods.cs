/*
 * Declares the platform-invoke entry points into the native SELDAVIKTedsDll.dll library, plus the
 * enum and structures whose memory layout those calls share with native code. Every function
 * returns an int status. Results come back through ref parameters, through caller-allocated
 * StringBuilder buffers whose capacity is passed alongside, or through caller-allocated arrays.
 * Strings use the default ANSI marshalling unless a parameter is marked LPWStr or a struct
 * declares CharSet.Unicode.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace SELDAVIK.TEDS.Modules
{
    /// <summary>
    /// Contains definitions for all imported native methods and their parameters.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// The access level is marshalled as one unsigned byte, which matches the byte base type of
        /// eAccessRights.
        /// </summary>
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_Init(string dir, [MarshalAs(UnmanagedType.U1)] eAccessRights accessRights);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_Reset();
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_SetTDLDirectory(string dir);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_AddNode(string szTID);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_GetTemplateManufacturer(ushort TemplateNumber, ref uint ManufacturerID, ref int TemplateID);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_AddTEDS(int nodeIndex, uint manufacturerID);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_AddTemplate(int index, uint manufacturerID, int templateID);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_GetAvailableTemplates();
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_LoadBinData(string fileName);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_SaveBinData(string fileName);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_SetBinData(string tid, [In]  byte[] tedsBuf, int tedsBufSize, string errStr, string wrnStr);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_GetBinData([In, Out] byte[] tedsBuf, int tedsBufSize);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_GetBasicInfoOnly(ref TEDSBasic basicTeds);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_SetBasicInfo(string manufacturer, string model, string serialNumber, string versionLetter, string versionNumber);
        /// <summary>
        /// value and posValues are caller-owned buffers whose capacities go in valueSize and
        /// posValuesSize; pIndex is passed by reference so native code can both read and change it.
        /// </summary>
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_GetPropertyEnumeration(
            string pProperty,
            [In, Out] ref int pIndex,
            StringBuilder value,
            int valueSize,
            StringBuilder posValues,
            int posValuesSize);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_GetPropertyNumValue(string pProperty, [In, Out] ref double value);
        /// <summary>
        /// Unlike most text parameters here, this buffer is marshalled as a UTF-16 string; its
        /// capacity is passed in textSize.
        /// </summary>
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_GetPropertyStringValueW(
            string pProperty,
            [MarshalAs(UnmanagedType.LPWStr)]StringBuilder text,
            int textSize);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_GetPropertiesNumValue(string pProperty, int pos, [In, Out] ref double value);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_SetPropertiesNumValue(string pProperty, int pos, double dValue, StringBuilder errText, int errTextSize);
        /// <summary>
        /// Returns several outputs in one call: the access right, value, minimum and maximum come
        /// back through ref parameters, and text and details come back through StringBuilders sized
        /// by textSize and detailsSize.
        /// </summary>
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_GetProperty(
            string pProperty,
            [In, Out] ref int pAccessRight,
            StringBuilder text,
            int textSize,
            [In, Out] ref double value,
            [In, Out] ref double pMin,
            [In, Out] ref double pMax,
            StringBuilder details,
            int detailsSize);
        /// <summary>
        /// The new text is sent as UTF-16 through LPWStr, while the property name uses the default
        /// ANSI marshalling; errText is a caller buffer of errTextSize.
        /// </summary>
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_SetPropertyW(string pProperty, [MarshalAs(UnmanagedType.LPWStr)]string text, StringBuilder errText, int errTextSize);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_SetPropertyNumValue(string pProperty, double dValue, StringBuilder errText, int errTextSize);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_GetTemplateID(uint manufacturerID, int templateID);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_SetSelectCase(
            int templateIndex,
            uint manufacturerID,
            int templateID,
            int selectCaseIndex,
            int newSelectCaseVal);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_GetSelectCase(
            int templateIndex,
            uint manufacturerID,
            int templateID,
            int selectCaseIndex,
            ref int selectCaseVal);
        /// <summary>
        /// The caller allocates the tagList array, and pCount is passed in and out alongside it.
        /// </summary>
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_GetManufactureList([In, Out] tagList[] pManufactureLists, [In, Out] ref int pCount);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_GetModelList([In, Out] tagList[] pModelList, [In, Out] ref int pCount);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_GetSelectCaseList(int templateIndex, [In, Out] tagList[] pSelectCaseList, [In, Out] ref int pCount);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_GetCaseList(int templateIndex, int selectCaseIndex, [In, Out] tagList[] pCaseList, [In, Out] ref int pCount);
        /// <summary>
        /// x and y are caller arrays passed together with the point count nOfPoints.
        /// </summary>
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_WriteCalTable(int nOfPoints, [In, Out] double[] x, [In, Out] double[] y);
        /// <summary>
        /// nOfPoints is passed by reference, so native code can read and update it while filling x
        /// and y.
        /// </summary>
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_ReadCalTable([In, Out] ref int nOfPoints, [In, Out] double[] x, [In, Out] double[] y);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_WriteCalPolynom(
            double segmentStart, int nOfCoeffs, [In, Out] double[] a, double DivisorElec, double DivisorPhy);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int TEDS_ReadCalPolynom(
            [In, Out] ref double segmentStart, [In, Out] ref int nOfCoeffs, [In, Out] double[] a, double DivisorElec, double DivisorPhy);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int get_FactorByID(int queryHave, int queryWant, [In, Out] ref double leftSite, [In, Out] ref double rightSite);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int get_PhysicalUnitFromID(uint id, StringBuilder pretVal, int size);
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int get_IDFromPhysicalUnit(string unit, [In, Out] ref uint pretVal);
        /// <summary>
        /// An object passed by reference is marshalled as a COM VARIANT by default, so the result
        /// arrives as the managed object that the VARIANT converts to.
        /// </summary>
        [DllImport("SELDAVIKTedsDll.dll")]
        public static extern int get_ListOfConformableUnits(string queryHave, [In, Out] ref object psaNamesDef);

        /// <summary>
        /// Backed by byte so that it matches the U1 marshalling used in TEDS_Init.
        /// </summary>
        public enum eAccessRights : byte
        {
            Admin = 1,
            Calibrator = 2,
            NormalUser = 3,
            ReadOnly = 4
        }

        /// <summary>
        /// Pack = 1 removes padding, and CharSet.Unicode makes Name a fixed field of 64 wide
        /// characters. Each element therefore occupies 4 + 128 = 132 bytes in the native array.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
        public struct tagList
        {
            public int ID;
            /// <summary>
            /// ByValTStr keeps the terminating null inside SizeConst, so at most 63 characters of
            /// Name survive marshalling.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string Name;
        }

        /// <summary>
        /// Without a StructLayout attribute the struct is still laid out sequentially, but it uses
        /// ANSI characters and default packing. Each string field is therefore a fixed run of bytes
        /// sized by its SizeConst.
        /// </summary>
        public struct TEDSBasic
        {
            /// <summary>
            /// At most 47 characters fit, because one of the 48 bytes holds the terminating null.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)]
            public string Manufacturer;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)]
            public string Model;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
            public string SerialNumber;
            /// <summary>
            /// A SizeConst of 2 leaves room for one character plus the terminating null.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
            public string VersionLetter;
            /// <summary>
            /// Three bytes hold at most two characters plus the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
            public string VersionNummer;
        }
    }
}
