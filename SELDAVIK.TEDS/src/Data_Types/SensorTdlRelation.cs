using System;
using System.Xml.Serialization;
using System.Collections.Generic;

using SELDAVIK.TEDS.Modules;

namespace SELDAVIK.TEDS.Data_Types
{
    /// <summary>
    /// This Class contains the informations about the mapping between TDL and TEDS
    /// </summary>
    [Serializable()]
    public class SensorTdlRelation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SensorTdlRelation()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="genericType">The Generic Type</param>
        /// <param name="tdlTemplateName">The TEDS Template Name</param>
        public SensorTdlRelation(string genericType, string tdlTemplateName)
        {
            // Both names are joined with '=' into one string. GetParts splits on every '=', so a
            // name that itself contains '=' comes back in more than two parts.
            Template = genericType + "=" + tdlTemplateName;
        }

        /// <summary>
        /// Gets or sets the relation between GenericTypeName of Tds and TDL
        /// </summary>
        public string Template { get; set; }

        /// <summary>
        /// Gets or sets the list of index values sets of the TDL index properties, that shall be treated as a select case statement
        /// </summary>
        [XmlArrayItem("SelectCase")]
        public List<string> SelectCases { get; set; }

        /// <summary>
        /// Gets or sets the list of simple TDL parameters
        /// </summary>
        [XmlArrayItem("Parameter")]
        public List<string> Parameters { get; set; }

        /// <summary>
        /// Gets or sets list of the TDL enumerated parameters, which shall accept the enumeration variantes of the corresponding string values.
        /// </summary>
        public List<EnumParameter> EnumParameters { get; set; }

        /// <summary>
        /// Adds a SeleceCase value pair for seldavik and tdl
        /// </summary>
        /// <param name="seldavikName">The seldavik value</param>
        /// <param name="tdlName">The tdl value</param>
        public void AddSelectCase(string seldavikName, string tdlName)
        {
            // The list stays null after the parameterless constructor or when XML has no such
            // element, so it is created here on first use.
            if (SelectCases == null) { SelectCases = new List<string>(); }
            SelectCases.Add(seldavikName + "=" + tdlName);
        }

        /// <summary>
        /// Adds a parameter value pair for seldavik and tdl
        /// </summary>
        /// <param name="seldavikName">The seldavik value</param>
        /// <param name="tdlName">The tdl value</param>
        public void AddParameter(string seldavikName, string tdlName)
        {
            if (Parameters == null) { Parameters = new List<string>(); }
            Parameters.Add(seldavikName + "=" + tdlName);
        }

        /// <summary>
        /// Adds an enum parameter value pair for seldavik and tdl
        /// </summary>
        /// <param name="seldavikName">The seldavik value</param>
        /// <param name="tdlName">The tdl value</param>
        /// <param name="enumerations">The supported enumerations</param>
        public void AddEnumParameter(string seldavikName, string tdlName, string[,] enumerations)
        {
            if (EnumParameters == null) { EnumParameters = new List<EnumParameter>(); }
            // The parameter is added to the list before its enumerations are filled. Both refer to
            // the same object, so entries added below still show up in EnumParameters.
            EnumParameter param = new EnumParameter(seldavikName + "=" + tdlName);
            EnumParameters.Add(param);

            // A null array leaves the parameter with an empty Enumerations list.
            if (enumerations != null)
            {
                // GetUpperBound is inclusive, so <= covers every row; a 3x2 array gives upper
                // bound 2 and adds three entries. Column 0 holds the seldavik name and column 1
                // the tdl name. An array with fewer than two columns throws
                // IndexOutOfRangeException.
                for (int i = 0; i <= enumerations.GetUpperBound(0); i++)
                {
                    param.AddEnumeration(enumerations[i, 0], enumerations[i, 1]);
                }
            }
        }

        /// <summary>
        /// Gets the parts of the relation
        /// </summary>
        /// <param name="relation">The relation</param>
        /// <returns>The parts</returns>
        public static string[] GetParts(string relation)
        {
            // A null relation throws NullReferenceException. Without '=', the result is one
            // element holding the whole string.
            return relation.Split('=');
        }

        /// <summary>
        /// Gets the seldavik part of the relation
        /// </summary>
        /// <param name="relation">The relation</param>
        /// <returns>The seldavik part or null if no matching part was found.</returns>
        public static string GetSeldavikPart(string relation)
        {
            string[] parts = GetParts(relation);

            if (parts.Length == 0) { return null; }

            // "A=B" gives "A"; a string without '=' is returned unchanged.
            return parts[0];
        }

        /// <summary>
        /// Gets the tdl part of the relation
        /// </summary>
        /// <param name="relation">The relation</param>
        /// <returns>The tdl part or null if no matching part was found.</returns>
        public static string GetTdlPart(string relation)
        {
            string[] parts = GetParts(relation);

            // "A" gives null; "A=B=C" gives "B", and anything after the second '=' is dropped.
            if (parts.Length < 2) { return null; }

            return parts[1];
        }

        /// <summary>
        /// This Class represents a list of the TDL enumerated parameters, which shall accept the enumeration variantes of the corresponding string values.
        /// </summary>
        [Serializable()]
        public class EnumParameter
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public EnumParameter() { }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="parameter">The parameter value</param>
            public EnumParameter(string parameter)
            {
                Parameter = parameter;
                // This constructor sets up the list so AddEnumeration can run at once. The
                // parameterless one used by XML deserialization leaves it null.
                Enumerations = new List<string>();
            }

            /// <summary>
            /// Gets or sets the DataType, e.g. TDL index property or an parameter
            /// </summary>
            public string Parameter { get; set; }

            /// <summary>
            /// Gets or sets the supported enumerations
            /// </summary>
            [XmlArrayItem("Enumeration")]
            public List<string> Enumerations { get; set; }

            /// <summary>
            /// Add a support enumeration
            /// </summary>
            /// <param name="seldavikName">The seldavik value</param>
            /// <param name="tdlName">The tdl value</param>
            public void AddEnumeration(string seldavikName, string tdlName)
            {
                // The list is created here because it is null after parameterless construction.
                if (Enumerations == null) { Enumerations = new List<string>(); }
                Enumerations.Add(seldavikName + "=" + tdlName);
            }
        }
    }
}
