/*
 * Discovers device-family plugins at run time. It reads a JSON plugin configuration that sits
 * beside this assembly, loads each listed driver assembly from that directory, and creates the
 * first concrete DeviceFamily subclass found in each one. For every family it creates, it then
 * looks in the same assembly for the type whose full name matches the configured skill reader,
 * creates it as an ISkillReader and calls Init. GetApiConfig checks for the file and deserializes
 * it, returning null when the file is missing or unreadable; GetDeviceImplementations turns that
 * null into an empty list. Failures are caught and logged per assembly, so one bad plugin does not
 * stop the others from loading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Logging;
using Newtonsoft.Json;

namespace Seldavik.Api.Common.Core
{
    internal class DeviceFamilyPluginManager
    {
        #region Private Consts

        private const string FILE_SEARCH_PATTERN = "*.dll";
        private const string PLUGIN_DIRECTORY_NAME = @"";
        private const string PLUGIN_CONFIGURATION_FILE_NAME = @"DeviceDriver.plugins";
        private const string DEVICE_DRIVER_TAG = "DeviceDriver";
        private const string FILE_ATTR = "file";

        #endregion

        internal List<DeviceFamily> GetDeviceImplementations()
        {
            var deviceFamilies = new List<DeviceFamily>();

            // CodeBase gives this assembly's location as a URI, and LocalPath turns it into a file
            // system path. The configuration and the plugins are therefore looked up beside this
            // assembly, not in the working directory.
            var configurationFileUri = new Uri(Assembly.GetAssembly(GetType()).CodeBase);
            var apiLocalPath = Path.GetDirectoryName(configurationFileUri.LocalPath);
            var fullPathToConfigFile = Path.Combine(apiLocalPath, PLUGIN_DIRECTORY_NAME, PLUGIN_CONFIGURATION_FILE_NAME);

            var apiConfig = GetApiConfig(fullPathToConfigFile);

            // A null config, a null driver list and an empty driver list all end here. Callers get
            // an empty list, never null.
            if (apiConfig == null || apiConfig.DeviceDriverInfos == null || apiConfig.DeviceDriverInfos.Count == 0)
            {
                _logger.ErrorFormat("No DeviceDriverInfos available. Check configuration file: {0} ", fullPathToConfigFile);
                return deviceFamilies;
            }

            var deviceFamilyType = typeof(DeviceFamily);

            foreach (var deviceDriverInfo in apiConfig.DeviceDriverInfos)
            {
                try
                {
                    // The configured assembly name is treated as relative to the directory of this
                    // assembly.
                    var assembly = Assembly.LoadFrom(apiLocalPath + Path.DirectorySeparatorChar + deviceDriverInfo.DeviceDriverAssembly);
                    
                    // GetTypes throws if any type in the assembly cannot be loaded. The outer
                    // catch then skips the whole assembly, so it adds no family.
                    var types = assembly.GetTypes();
                    foreach (var type in types)
                    {
                        // IsAssignableFrom matches DeviceFamily itself and any subclass, and
                        // abstract types are excluded. CreateInstance needs a public parameterless
                        // constructor. If it throws, the outer catch skips the assembly.
                        if (deviceFamilyType.IsAssignableFrom(type) && !type.IsAbstract)
                        {
                            var newDevFamObject = (DeviceFamily) Activator.CreateInstance(type);
                            // The family is added before its skill reader is set up, so it is
                            // still returned when the reader is missing or fails to initialize.
                            deviceFamilies.Add(newDevFamObject);

                            try
                            {
                                // Searches the same assembly's types and takes the first whose
                                // full name equals the configured SkillReaderType.
                                foreach (var t in types)
                                {
                                    if (t.FullName == deviceDriverInfo.SkillReaderType)
                                    {
                                        newDevFamObject.SkillReader = (ISkillReader)Activator.CreateInstance(t);
                                        newDevFamObject.SkillReader.Init();
                                        break;
                                    }
                                }
                                // If no type matched, SkillReader stays null. This is logged, but
                                // the family remains in the result.
                                if (newDevFamObject.SkillReader == null)
                                {
                                    _logger.ErrorFormat("Cannot instantiate ISkillReader ({0}) of assembly {1}", deviceDriverInfo.SkillReaderType, deviceDriverInfo.DeviceDriverAssembly);
                                }
                            }
                            catch (Exception ex)
                            {
                                _logger.ErrorFormat(ex, "Error instantiating SkillReader {0} of assembly '{1}'.{2}{3}", deviceDriverInfo.SkillReaderType, deviceDriverInfo.DeviceDriverAssembly, Environment.NewLine, ex.Message);
                            }

                            // Only the first concrete DeviceFamily type in each assembly is used;
                            // any others are ignored.
                            break;
                        }
                    }
                }
                catch (Exception exception)
                {
                    _logger.ErrorFormat(exception, "Error loading device implementation of assembly '{0}'.{1}{2}", deviceDriverInfo.DeviceDriverAssembly, Environment.NewLine, exception.Message);
                }
            }

            return deviceFamilies;
        }

        /// <summary>
        /// Returns null both when the file does not exist and when reading or deserializing it
        /// throws. Each case is logged with the path.
        /// </summary>
        private ApiConfig GetApiConfig(string fullPathToConfigFile)
        {
            ApiConfig config = null;
            try
            {
                if (!File.Exists(fullPathToConfigFile))
                {
                    _logger.ErrorFormat("Configuration file '{0}' does not exist.", fullPathToConfigFile);
                    return config;
                }
                
                config = JsonConvert.DeserializeObject<ApiConfig>(File.ReadAllText(fullPathToConfigFile));
            }
            catch(Exception exception)
            {
                _logger.ErrorFormat(exception, "Plugin configuration file '{0}' can't be deserialized", fullPathToConfigFile);
            }
            return config;
        }

        #region Internal Fields

        /// <summary>
        /// The logger is named after the full name of the declaring type, which is obtained through
        /// reflection.
        /// </summary>
        private static readonly Seldavik.Api.Logging.Logger.ILogger _logger = LogManager.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType.FullName);

        #endregion
    }
}
