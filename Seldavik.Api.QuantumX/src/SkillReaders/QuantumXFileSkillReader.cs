/*
 * Answers capability queries for QuantumX devices from a JSON table stored beside the assembly.
 * Init deserializes that file into a second instance of this class and copies over its Domains and
 * firmware string, so Init must succeed before any query is made. Each query calls GetAmplifier,
 * which picks a Domain by the device's data-rate domain and then an Amplifier by module label or
 * model, falling back to the "Default" entry. The query then returns a list from that entry or,
 * for filters, builds Filter objects from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.SensorDB.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Seldavik.Api.QuantumX.SkillReaders
{
    public class QuantumXFileSkillReader : ISkillReader
    {
        #region Constants

        /// <summary>
        /// Looked up in this assembly's directory; Init returns false when no file by this name
        /// exists there.
        /// </summary>
        private const string SKILLREADER_CONFIGURATION_FILE_NAME = "QuantumXSkills.json";

        #endregion

        #region Enums

        public enum FilterTypes
        {
            Bessel,
            Butterworth,
            ButterworthFir,
            LinearPhase,
            NoFilter,
        }

        #endregion

        #region Fields

        /// <summary>
        /// DEFAULT is the module type an amplifier lists to act as the last-resort match in
        /// GetAmplifier. The other three constants are the Domain.Type strings that device
        /// data-rate domains map to.
        /// </summary>
        private const string DEFAULT = "Default";
        private const string CLASSIC = "Classic";
        private const string DECIMAL = "Decimal";
        private const string BINARY = "Binary";

        #endregion

        /// <summary>
        /// One filter kind with its allowed frequencies. Json.NET builds it through this
        /// parameterized constructor, matching parameter names to JSON keys regardless of case.
        /// </summary>
        public class FilterInfo
        {
            public FilterTypes Filtertype { get; set; }
            public List<decimal> Frequencies { get; set; }

            public FilterInfo(FilterTypes filterType, List<decimal> frequencies)
            {
                Filtertype = filterType;
                Frequencies = frequencies;
            }
        }

        public class Domain
        {
            public Domain()
            {
                Amplifiers = new List<Amplifier>();
            }

            public string Type { get; set; }

            public List<Amplifier> Amplifiers { get; set; }
        }

        /// <summary>
        /// The constructor gives most lists an empty default, but ModuleTypes and
        /// PossibleFiltersForSampleRates stay null unless the JSON supplies them.
        /// GetSupportedFilters checks the latter for null, but GetAmplifier calls
        /// ModuleTypes.Contains on each amplifier it scans, so every entry needs ModuleTypes.
        /// </summary>
        public class Amplifier
        {
            public Amplifier()
            {
                PossibleFilters = new List<FilterInfo>();
                PossibleSamplerates = new List<decimal>();
                PossibleSensorTypes = new List<SensorType>();
                PossibleScalingTypes = new List<ScalingType>();
                SupportedCanBitRates = new List<int>();
                SupportsChangingConnectorType = false;
            }

            public List<string> ModuleTypes { get; set; }

            public string JackType { get; set; }

            public List<decimal> PossibleSamplerates { get; set; }

            public List<FilterInfo> PossibleFilters { get; set; }

            /// <summary>
            /// Optional per-rate filter lists. GetSupportedFilters prefers them over
            /// PossibleFilters when an entry's SampleRate equals the signal's rate.
            /// </summary>
            public List<PossibleFiltersForSampleRate> PossibleFiltersForSampleRates { get; set; }

            public List<SensorType> PossibleSensorTypes { get; set; }

            public List<ScalingType> PossibleScalingTypes { get; set; }

            public List<int> SupportedCanBitRates { get; set; }

            public bool SupportsChangingConnectorType { get; set; }
        }

        public class PossibleFiltersForSampleRate
        {
            public PossibleFiltersForSampleRate()
            {
                SampleRate = 0;
                PossibleFilters = new List<FilterInfo>();
            }

            public decimal SampleRate { get; set; }
            public List<FilterInfo> PossibleFilters { get; set; }
        }

        #region Constructors

        /// <summary>
        /// Starts with an empty domain list, which Init replaces on success. Until then
        /// GetAmplifier finds no domain, and every query throws NullReferenceException.
        /// </summary>
        public QuantumXFileSkillReader()
        {
            Domains = new List<Domain>();
        }

        #endregion

        #region Properties

        public List<Domain> Domains { get; set; }

        public string MinimumFirmwareVersionSupported { get; set; }

        #endregion

        #region Methods

        #region Methods ISkillReader

        /// <summary>
        /// Returns true only when the file exists and deserializes. Any exception from reading or
        /// parsing is caught and turned into false, leaving the previous Domains in place.
        /// </summary>
        bool ISkillReader.Init()
        {
            try
            {
                string configPath = GetSkillReaderConfigPath();
                if (File.Exists(configPath))
                {
                    string jsonText = File.ReadAllText(configPath);

                    // TypeNameHandling.Auto honours $type hints where a declared type differs from
                    // the stored one. StringEnumConverter lets the enums appear in the JSON as
                    // names.
                    JsonSerializerSettings serializerSettings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };
                    serializerSettings.Converters.Add(new StringEnumConverter());
                    // Deserializes into a fresh instance of this same class, so the JSON's
                    // top-level keys mirror Domains and MinimumFirmwareVersionSupported. Empty
                    // text gives null here, the next line then throws, and the catch turns that
                    // into false.
                    QuantumXFileSkillReader SkillreaderSettings = JsonConvert.DeserializeObject<QuantumXFileSkillReader>(jsonText, serializerSettings);

                    Domains = SkillreaderSettings.Domains;
                    MinimumFirmwareVersionSupported = SkillreaderSettings.MinimumFirmwareVersionSupported;

                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the amplifier's own list instance, so a caller that alters it changes the answer
        /// for every later query; the channel is ignored.
        /// </summary>
        List<SensorType> ISkillReader.GetSupportedSensorTypes(Device device, Channel channel)
        {
            return GetAmplifier(device).PossibleSensorTypes;
        }

        /// <summary>
        /// Looks only at PossibleFilters, not the per-rate lists, and maps the selected filter's
        /// exact runtime class name to a FilterTypes member. For example, a BesselFilter selection
        /// returns the Frequencies of the first Bessel entry. Non-IFilterable signals, other class
        /// names and missing entries yield a new empty list, and a null SelectedFilter throws at
        /// GetType.
        /// </summary>
        List<decimal> ISkillReader.GetSupportedFilterFrequencies(Device device, Signal signal)
        {
            FilterInfo filterInfo = null;
            List<FilterInfo> filterInfos = GetAmplifier(device).PossibleFilters;
            if (signal is IFilterable)
            {
                switch ((signal as IFilterable).SelectedFilter.GetType().Name)
                {
                    case "NoFilter":
                        filterInfo = filterInfos.Where(f => f.Filtertype == FilterTypes.NoFilter).FirstOrDefault();
                        break;
                    case "BesselFilter":
                        filterInfo = filterInfos.Where(f => f.Filtertype == FilterTypes.Bessel).FirstOrDefault();
                        break;
                    case "ButterworthFilter":
                        filterInfo = filterInfos.Where(f => f.Filtertype == FilterTypes.Butterworth).FirstOrDefault();
                        break;
                    case "ButterworthFirFilter":
                        filterInfo = filterInfos.Where(f => f.Filtertype == FilterTypes.ButterworthFir).FirstOrDefault();
                        break;
                    case "LinearPhaseFilter":
                        filterInfo = filterInfos.Where(f => f.Filtertype == FilterTypes.LinearPhase).FirstOrDefault();
                        break;
                    default:
                        filterInfo = null;
                        break;
                }
            }

            if (null != filterInfo)
            {
                return filterInfo.Frequencies;
            }

            return new List<decimal>();
        }

        List<decimal> ISkillReader.GetSupportedSampleRates(Device device, Signal signal)
        {
            return GetAmplifier(device).PossibleSamplerates;
        }

        List<ScalingType> ISkillReader.GetSupportedScalingTypes(Device device, Channel channel)
        {
            return GetAmplifier(device).PossibleScalingTypes;
        }

        /// <summary>
        /// Uses the first per-rate entry whose SampleRate equals the signal's rate, otherwise
        /// PossibleFilters, then emits one Filter per listed frequency. Example: rate 100 matching
        /// an entry holding Bessel [10, 20] and NoFilter [0] returns BesselFilter 10, BesselFilter
        /// 20 and NoFilter 0.
        /// </summary>
        List<Filter> ISkillReader.GetSupportedFilters(Device device, Signal signal)
        {
            Amplifier amplifier = GetAmplifier(device);
            List<Filter> possibleFilters = new List<Filter>();

            List<FilterInfo> filterInfo = null;
            if (null != amplifier.PossibleFiltersForSampleRates && amplifier.PossibleFiltersForSampleRates.Count > 0)
            {
                foreach (var item in amplifier.PossibleFiltersForSampleRates)
                {
                    if (item.SampleRate == signal.SampleRate)
                    {
                        filterInfo = item.PossibleFilters;
                        break;
                    }
                }
            }

            // The fallback also covers a null or empty per-rate list. A matched entry whose
            // PossibleFilters list is empty is not null, so it yields an empty result instead of
            // the general list.
            if (null == filterInfo)
            {
                filterInfo = amplifier.PossibleFilters;
            }

            foreach (var item in filterInfo)
            {
                switch (item.Filtertype)
                {
                    case FilterTypes.Bessel:
                        foreach (var frequency in item.Frequencies)
                        {
                            possibleFilters.Add(new BesselFilter() { Frequency = frequency });
                        }

                        break;
                    case FilterTypes.Butterworth:
                        foreach (var frequency in item.Frequencies)
                        {
                            possibleFilters.Add(new ButterworthFilter() { Frequency = frequency });
                        }

                        break;
                    case FilterTypes.ButterworthFir:
                        foreach (var frequency in item.Frequencies)
                        {
                            possibleFilters.Add(new ButterworthFirFilter() { Frequency = frequency });
                        }

                        break;
                    case FilterTypes.LinearPhase:
                        foreach (var frequency in item.Frequencies)
                        {
                            possibleFilters.Add(new LinearPhaseFilter() { Frequency = frequency });
                        }

                        break;
                    case FilterTypes.NoFilter:
                        foreach (var frequency in item.Frequencies)
                        {
                            possibleFilters.Add(new NoFilter() { Frequency = frequency });
                        }

                        break;
                    default:
                        break;
                }
            }

            return possibleFilters;
        }

        List<string> ISkillReader.GetSupportedPhysicalUnits(Device device, Channel channel)
        {
            return new List<string>();
        }

        /// <summary>
        /// Casting to QuantumXDevice makes any other Device subtype throw InvalidCastException. A
        /// label containing a dash gets "_XR" appended to the jack type: label "AB-2" with JackType
        /// "J" gives "J_XR", and a null JackType gives "_XR".
        /// </summary>
        string ISkillReader.GetSupportedJackType(Device device, Signal signal)
        {
            QuantumXDevice quantumXDevice = (QuantumXDevice)device;
            if (quantumXDevice.ModuleLabel != null && quantumXDevice.ModuleLabel.Contains("-"))
            {
                return GetAmplifier(quantumXDevice).JackType + "_XR";
            }

            return GetAmplifier(device).JackType;
        }

        List<int> ISkillReader.GetSupportedCanBitRates(Device device)
        {
            return GetAmplifier(device).SupportedCanBitRates;
        }

        bool ISkillReader.SupportsChangingConnectorType(Device device)
        {
            return GetAmplifier(device).SupportsChangingConnectorType;
        }

        #endregion

        /// <summary>
        /// Converts the assembly's CodeBase URI to a local path and joins its directory with the
        /// file name, so the JSON must sit beside the loaded DLL.
        /// </summary>
        private string GetSkillReaderConfigPath()
        {
            Uri u = new Uri(Assembly.GetAssembly(GetType()).CodeBase);
            return Path.Combine(Path.GetDirectoryName(u.LocalPath), SKILLREADER_CONFIGURATION_FILE_NAME);
        }

        /// <summary>
        /// V1 and any unlisted domain map to Classic, V2 to Binary and Decimal_V1 to Decimal. Three
        /// module-type matches are then tried in order: the label (or, if blank, the model) cut at
        /// its first dash, then the unmodified model, then "Default". No loaded domain of the
        /// chosen type throws NullReferenceException.
        /// </summary>
        private Amplifier GetAmplifier(Device device)
        {
            string sampleRateDomain = "";
            switch (device.DataRateDomain)
            {
                case DataRateDomainType.V1:
                    sampleRateDomain = CLASSIC;
                    break;
                case DataRateDomainType.V2:
                    sampleRateDomain = BINARY;
                    break;
                case DataRateDomainType.Decimal_V1:
                    sampleRateDomain = DECIMAL;
                    break;
                default:
                    sampleRateDomain = CLASSIC;
                    break;
            }

            QuantumXDevice quantumXDevice = (QuantumXDevice)device;

            Domain domain = Domains.FirstOrDefault(d => d.Type == sampleRateDomain);
            string modelToSearchFor = quantumXDevice.ModuleLabel;
            if (string.IsNullOrWhiteSpace(modelToSearchFor))
            {
                // fall back
                modelToSearchFor = device.Model;
            }

            if (!string.IsNullOrWhiteSpace(modelToSearchFor) )
            {
                // Example: label "AB-7-X" becomes "AB", since Remove drops everything from the
                // first dash onward.
                if (modelToSearchFor.Contains("-"))
                {
                    // remove 2nd field. E.g. "Q.bloxX1-DA1" --> "Q.bloxX1"
                    modelToSearchFor = modelToSearchFor.Remove(modelToSearchFor.IndexOf("-", StringComparison.Ordinal));
                }

                Amplifier amplifier = domain.Amplifiers.FirstOrDefault(a => a.ModuleTypes.Contains(modelToSearchFor));

                if (amplifier != null)
                {
                    return amplifier;
                }

                // Retries with the full model string, which differs from the first attempt when a
                // label was used or when the model itself contains a dash.
                amplifier = domain.Amplifiers.FirstOrDefault(a => a.ModuleTypes.Contains(device.Model));

                if (amplifier != null)
                {
                    return amplifier;
                }
            }

            // Also reached when both label and model are blank. Returns null if no amplifier lists
            // "Default", and callers then throw when they read its members.
            return domain.Amplifiers.FirstOrDefault(a => a.ModuleTypes.Contains(DEFAULT));
        }

        #endregion
    }
}
