/*
 * Gates device scanning, signal filtering, channel activation, zeroing, single-value reads and
 * array-to-list conversions behind a shared license flag. InitializeApi has to run first: it sets
 * _isLicenseValid and _licenseInfo, either from a given license file, by trying each *.license
 * file next to the assembly, or by setting the flag to true outright when isRunningInLabviewIde is
 * false. Most public methods take the shared _locker, check the flag, and then either do their
 * work or throw InvalidOperationException through HandleLicenseFailedError. SetFilter,
 * GetLicenseInfo and GetProblemArrayFromList skip both the lock and the check. Devices come from
 * the DaqEnvironment singleton's Scan; the other methods work on devices and signals the caller
 * already holds and route each signal to the device it belongs to.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.ConnectionInfos;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Filters;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.LicenseManager;
using Seldavik.LicenseManager.Entities;

namespace Seldavik.Api.LabVIEW
{
    public static class Utils
    {
        /// <summary>
        /// One lock shared by every locked method, including InitializeApi and CheckLicense. C#
        /// locks are reentrant, so CheckLicense can take it again while InitializeApi already holds
        /// it on the same thread.
        /// </summary>
        private static readonly object _locker = new object();
        /// <summary>
        /// Starts false, so every gated method throws until InitializeApi has set it. It is written
        /// only inside InitializeApi.
        /// </summary>
        private static bool _isLicenseValid = false;
        /// <summary>
        /// Filled through CheckLicense's out parameter. It stays null while no license file has
        /// been checked, for example when InitializeApi runs with isRunningInLabviewIde false.
        /// </summary>
        private static LicenseInfo _licenseInfo = null;

        /// <summary>
        /// Passed to the license object's constructor in CheckLicense before any file is read.
        /// </summary>
        private const string PRIVATELICENSESTRING = "LICENSE_KEY_PLACEHOLDER";
        /// <summary>
        /// File pattern InitializeApi matches in the assembly's directory when no license file name
        /// is given.
        /// </summary>
        private const string DEFAULTLICENSEFILESEARCHPATTERN = "*.license";

        #region public

        /// <summary>
        /// Sort key for Scan. Devices that lack the chosen key are appended after the sorted ones
        /// rather than dropped.
        /// </summary>
        public enum SortBy
        {
            Serialnumber,
            Name,
            IpAddress
        }

        /// <summary>
        /// Returns either all of the device's signals or, with firstSignalsOnly, only the first
        /// signal of each channel, visiting connectors and channels in enumeration order. Channels
        /// without signals add nothing. For example, two connectors with three channels each, each
        /// channel holding two signals, yield six signals instead of twelve.
        /// </summary>
        public static List<Signal> GetSignalsOfDevice(Device device, bool firstSignalsOnly)
        {
            var signals = new List<Signal>();

            lock (_locker)
            {
                try
                {
                    if (_isLicenseValid)
                    {
                        if (firstSignalsOnly)
                        {
                            foreach (var connector in device.Connectors)
                            {
                                foreach (var channel in connector.Channels)
                                {
                                    foreach (var signal in channel.Signals)
                                    {
                                        signals.Add(signal);
                                        // The break leaves only the innermost loop, so exactly one
                                        // signal is taken per channel and the channel loop goes
                                        // on.
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The list from GetAllSignals replaces the empty list and is returned
                            // as is.
                            signals = device.GetAllSignals();
                        }

                        return signals;
                    }

                    // HandleLicenseFailedError always throws, so the return after it is never
                    // reached; the same holds in every gated method.
                    HandleLicenseFailedError();

                    return null;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// For each device, keeps the requested signals that belong to it, collects them by the
        /// flags set in signalTypeToFilter, and can then drop non-measurable, activated or
        /// deactivated ones. Results are appended device by device in the order of devices. Signals
        /// that belong to no listed device are ignored.
        /// </summary>
        public static List<Signal> GetFilteredSignals(List<Device> devices, List<Signal> signals, SignalType signalTypeToFilter,
                                                      bool removeActivatedSignals, bool removeDeactivatedSignals, bool removeNotMeasurableSignals)
        {
            var filteredSignals = new List<Signal>();

            lock (_locker)
            {
                try
                {
                    if (_isLicenseValid)
                    {
                        foreach (var device in devices)
                        {
                            // Keeps the device's own signal order, not the order of the signals
                            // argument.
                            var currentDeviceSignals = device.GetAllSignals().Where(s => signals.Contains(s)).ToList();
                            var signalsBasedOnType = new List<Signal>();

                            // SignalType is tested as a bit set and each set flag adds its own
                            // subset in this fixed order. For example, AnalogInput | Fbg yields
                            // the analog input signals first, then the FbgSignal instances.
                            if ((signalTypeToFilter & SignalType.AnalogInput) > 0)
                            {
                                signalsBasedOnType.AddRange(currentDeviceSignals.Where(s => s is AnalogInSignal).ToList());
                            }

                            if ((signalTypeToFilter & SignalType.AnalogOutput) > 0)
                            {
                                signalsBasedOnType.AddRange(currentDeviceSignals.Where(s => s is AnalogOutSignal).ToList());
                            }

                            if ((signalTypeToFilter & SignalType.DigitalInput) > 0)
                            {
                                // Digital signals are split by the Direction of the
                                // DigitalConnector that FindConnector returns for each signal. The
                                // input and output flags therefore pick disjoint sets.
                                signalsBasedOnType.AddRange(currentDeviceSignals.Where(s => (s is DigitalSignal) && (device.FindConnector(s) as DigitalConnector).Direction == DirectionType.Input).ToList());
                            }

                            if ((signalTypeToFilter & SignalType.DigitalOutput) > 0)
                            {
                                signalsBasedOnType.AddRange(currentDeviceSignals.Where(s => (s is DigitalSignal) && (device.FindConnector(s) as DigitalConnector).Direction == DirectionType.Output).ToList());
                            }

                            if ((signalTypeToFilter & SignalType.VirtualSignal) > 0)
                            {
                                signalsBasedOnType.AddRange(currentDeviceSignals.Where(s => s is VirtualSignal).ToList());
                            }

                            if ((signalTypeToFilter & SignalType.Fbg) > 0)
                            {
                                signalsBasedOnType.AddRange(currentDeviceSignals.Where(s => s is FbgSignal).ToList());
                            }

                            if ((signalTypeToFilter & SignalType.CanDistributedIn) > 0)
                            {
                                signalsBasedOnType.AddRange(currentDeviceSignals.Where(s => s is CanInSignal).ToList());
                            }

                            if ((signalTypeToFilter & SignalType.CanRaw) > 0)
                            {
                                signalsBasedOnType.AddRange(currentDeviceSignals.Where(s => s is CanRawSignal).ToList());
                            }

                            // Runs before the activation split, so unmeasurable signals never
                            // reach either activation list.
                            if (removeNotMeasurableSignals)
                            {
                                signalsBasedOnType = signalsBasedOnType.Where(s => s.IsMeasurable).ToList();
                            }

                            var activatedSignals = new List<Signal>();
                            var deactivatedSignals = new List<Signal>();

                            // Only CanInSignal, AnalogOutSignal, FbgSignal and CanRawSignal are
                            // classified; other signals land in neither list and survive both
                            // remove flags. With removeActivatedSignals and
                            // removeDeactivatedSignals both true, an AnalogInSignal stays while
                            // every classified signal is removed.
                            foreach (var signal in signalsBasedOnType)
                            {
                                if (signal is CanInSignal)
                                {
                                    // Activation belongs to the owning channel, which FindChannel
                                    // returns and which is cast to the channel type matching the
                                    // signal type.
                                    if (((CanInChannel)device.FindChannel(signal)).IsActivated)
                                    {
                                        activatedSignals.Add(signal);
                                    }
                                    else
                                    {
                                        deactivatedSignals.Add(signal);
                                    }
                                }
                                else if (signal is AnalogOutSignal)
                                {
                                    if (((AnalogOutChannel)device.FindChannel(signal)).IsActivated)
                                    {
                                        activatedSignals.Add(signal);
                                    }
                                    else
                                    {
                                        deactivatedSignals.Add(signal);
                                    }
                                }
                                else if (signal is FbgSignal)
                                {
                                    if (((FbgChannel)device.FindChannel(signal)).IsActivated)
                                    {
                                        activatedSignals.Add(signal);
                                    }
                                    else
                                    {
                                        deactivatedSignals.Add(signal);
                                    }
                                }
                                else if (signal is CanRawSignal)
                                {
                                    if (((CanRawChannel)device.FindChannel(signal)).IsActivated)
                                    {
                                        activatedSignals.Add(signal);
                                    }
                                    else
                                    {
                                        deactivatedSignals.Add(signal);
                                    }
                                }
                            }

                            // List.Remove deletes the first equal element per call.
                            if (removeActivatedSignals)
                            {
                                foreach (var activatedSignal in activatedSignals)
                                {
                                    signalsBasedOnType.Remove(activatedSignal);
                                }
                            }

                            if (removeDeactivatedSignals)
                            {
                                foreach (var deactivatedSignal in deactivatedSignals)
                                {
                                    signalsBasedOnType.Remove(deactivatedSignal);
                                }
                            }

                            filteredSignals.AddRange(signalsBasedOnType);
                        }

                        return filteredSignals;
                    }

                    HandleLicenseFailedError();

                    return null;
                }
                catch (Exception)
                {

                    throw;
                }
            }
        }

        /// <summary>
        /// Scans the given families through the DaqEnvironment singleton and orders the result by
        /// the chosen key. Keys are compared as strings with the default comparer.
        /// </summary>
        public static List<Device> Scan(List<string> familyNames, SortBy sortedBy = SortBy.Name)
        {
            lock (_locker)
            {
                var devices = new List<Device>();
                var sortedDevices = new List<Device>();

                try
                {
                    if (_isLicenseValid)
                    {
                        devices = DaqEnvironment.GetInstance().Scan(familyNames);

                        switch (sortedBy)
                        {
                            case SortBy.Name:
                                // Devices with a null or empty Name are left out here and added
                                // back unsorted further down.
                                sortedDevices = devices.Where(n => !string.IsNullOrEmpty(n.Name)).OrderBy(n => n.Name).Select(n => n).ToList();
                                break;
                            case SortBy.Serialnumber:
                                sortedDevices = devices.Where(n => !string.IsNullOrEmpty(n.SerialNo)).OrderBy(n => n.SerialNo).Select(n => n).ToList();
                                break;
                            case SortBy.IpAddress:
                                sortedDevices = devices.Where(n => n.ConnectionInfo != null && n.ConnectionInfo as EthernetConnectionInfo != null && !string.IsNullOrEmpty((n.ConnectionInfo as EthernetConnectionInfo).IpAddress)).OrderBy(n => (n.ConnectionInfo as EthernetConnectionInfo).IpAddress).Select(n => n).ToList();
                                break;
                        }

                        // Appends the devices the sort skipped, in scan order, so no scanned
                        // device is lost from the result.
                        sortedDevices.AddRange(devices.Where(n => !sortedDevices.Contains(n)).ToList());

                        return sortedDevices;
                    }

                    HandleLicenseFailedError();

                    return null;
                }
                catch (Exception)
                {

                    throw;
                }
            }
        }

        /// <summary>
        /// Returns whatever the last CheckLicense call stored, without the lock or a license check.
        /// The value is null before any file has been checked, or after CheckLicense caught an
        /// exception.
        /// </summary>
        public static LicenseInfo GetLicenseInfo()
        {
            return _licenseInfo;
        }

        /// <summary>
        /// For each device, hands the subset of signals that belong to it to
        /// ReadSingleMeasurementValue. Devices with no matching signal are not called.
        /// </summary>
        public static void GetSingleMeasurementValues(List<Device> devices, List<Signal> signals)
        {
            lock (_locker)
            {
                try
                {
                    if (_isLicenseValid)
                    {
                        foreach (var device in devices)
                        {
                            var filteredSignals = signals.Where(s => device.IsSignalPartOfDevice(s)).ToList();

                            if (filteredSignals.Count > 0)
                            {
                                device.ReadSingleMeasurementValue(filteredSignals);
                            }
                        }
                    }
                    else
                    {
                        // Here the license failure throws from the else branch, because the method
                        // returns nothing.
                        HandleLicenseFailedError();
                    }
                }
                catch (Exception)
                {

                    throw;
                }
            }
        }

        /// <summary>
        /// Sets IsActivated on the channels behind the requested signals of the four activatable
        /// kinds, then passes each channel to AssignChannel and gathers its problems. Signals of
        /// other kinds are ignored. Returns the problems of all devices, or an empty list when
        /// nothing was changed.
        /// </summary>
        public static List<Problem> ActivateSignals(List<Device> devices, List<Signal> signals, bool activate)
        {
            lock (_locker)
            {
                try
                {
                    // Receives each AssignChannel call's problems before they are copied into
                    // currentProblems.
                    List<Problem> problems;
                    var allProblems = new List<Problem>();

                    // Both per-device lists are reused across devices and cleared at the start of
                    // each device's pass.
                    var currentProblems = new List<Problem>();
                    var currentZeroedChannels = new List<Channel>();
                    if (_isLicenseValid)
                    {
                        foreach (var device in devices)
                        {
                            var filteredSignals = signals.Where(s => device.IsSignalPartOfDevice(s)).ToList();
                            currentProblems.Clear();
                            currentZeroedChannels.Clear();
                            if (filteredSignals.Count > 0)
                            {
                                foreach (var filteredSignal in filteredSignals)
                                {
                                    // The same four signal kinds that GetFilteredSignals sorts by
                                    // activation.
                                    if (filteredSignal is CanInSignal ||
                                        filteredSignal is AnalogOutSignal ||
                                        filteredSignal is FbgSignal ||
                                        filteredSignal is CanRawSignal)
                                    {
                                        // Signals that share a channel add that channel once per
                                        // signal, so the channel is updated and assigned that many
                                        // times.
                                        currentZeroedChannels.Add(device.FindChannel(filteredSignal));
                                    }
                                }

                                if (currentZeroedChannels.Count > 0)
                                {
                                    foreach (var channel in currentZeroedChannels)
                                    {
                                        var canInChannel = channel as CanInChannel;
                                        var outChannel = channel as AnalogOutChannel;
                                        var fbgChannel = channel as FbgChannel;
                                        var canRawChannel = channel as CanRawChannel;

                                        // Only one cast succeeds, because the four channel kinds
                                        // are tested in turn and the first match is used.
                                        if (canInChannel != null)
                                        {
                                            canInChannel.IsActivated = activate;
                                        }
                                        else if (outChannel != null)
                                        {
                                            outChannel.IsActivated = activate;
                                        }
                                        else if (fbgChannel != null)
                                        {
                                            fbgChannel.IsActivated = activate;
                                        }
                                        else if (canRawChannel != null)
                                        {
                                            canRawChannel.IsActivated = activate;
                                        }

                                        // Every changed channel goes through AssignChannel, and
                                        // its out problems are added to the device's list.
                                        device.AssignChannel(channel, out problems);

                                        currentProblems.AddRange(problems);
                                    }
                                }

                                allProblems.AddRange(currentProblems);
                            }
                        }

                        return allProblems;
                    }

                    HandleLicenseFailedError();

                    return null;
                }
                catch (Exception e)
                {
                    // Writes the exception to the console before rethrowing, which no other method
                    // here does.
                    Console.WriteLine(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Collects the channel of every requested signal on each device and calls SetZeroBalance
        /// once per device with them, passing numberOfMeasurementValuesToUse (1 by default). Unlike
        /// ActivateSignals, no signal kind is filtered out. Problems from all devices are returned
        /// together.
        /// </summary>
        public static List<Problem> ExecuteZeroing(List<Device> devices, List<Signal> signals, int numberOfMeasurementValuesToUse = 1)
        {
            lock (_locker)
            {
                try
                {
                    var allProblems = new List<Problem>();

                    var currentProblems = new List<Problem>();
                    var currentZeroedChannels = new List<Channel>();
                    if (_isLicenseValid)
                    {
                        foreach (var device in devices)
                        {
                            var filteredSignals = signals.Where(s => device.IsSignalPartOfDevice(s)).ToList();
                            currentProblems.Clear();
                            currentZeroedChannels.Clear();
                            if (filteredSignals.Count > 0)
                            {
                                foreach (var filteredSignal in filteredSignals)
                                {
                                    currentZeroedChannels.Add(device.FindChannel(filteredSignal));
                                }

                                // The out argument replaces currentProblems with the list
                                // SetZeroBalance produces. The Clear above therefore only empties
                                // the previous list object.
                                device.SetZeroBalance(currentZeroedChannels, out currentProblems, numberOfMeasurementValuesToUse);

                                allProblems.AddRange(currentProblems);
                            }
                        }

                        return allProblems;
                    }

                    HandleLicenseFailedError();

                    return null;
                }
                catch (Exception)
                {

                    throw;
                }
            }
        }

        /// <summary>
        /// Changes the filter of a SyncSignal without the lock or a license check; other signal
        /// types return unchanged. Each concrete filter type turns auto filtering off, installs a
        /// new filter instance and sets its frequency. PresentFilter only retunes the existing
        /// filter, NoFilter ignores filterFrequency, and AutoFilter only sets UseAutoFilter and
        /// keeps SelectedFilter.
        /// </summary>
        public static void SetFilter(Signal signal, FilterType filterType, decimal filterFrequency)
        {
            var syncSignal = signal as SyncSignal;
            if (syncSignal == null)
                return;

            switch (filterType)
            {
                case FilterType.PresentFilter:
                    // When the current filter is a NoFilter, PresentFilter leaves everything
                    // unchanged, including UseAutoFilter.
                    if (!(syncSignal.SelectedFilter is NoFilter))
                    {
                        syncSignal.UseAutoFilter = false;
                        syncSignal.SelectedFilter.Frequency = filterFrequency;
                    }
                    break;
                case FilterType.BesselFilter:
                    // Auto filtering is turned off before the new filter and its frequency are
                    // set.
                    syncSignal.UseAutoFilter = false;
                    syncSignal.SelectedFilter = new BesselFilter();
                    syncSignal.SelectedFilter.Frequency = filterFrequency;
                    break;
                case FilterType.ButterworthFilter:
                    syncSignal.UseAutoFilter = false;
                    syncSignal.SelectedFilter = new ButterworthFilter();
                    syncSignal.SelectedFilter.Frequency = filterFrequency;
                    break;
                case FilterType.HighpassFilter:
                    syncSignal.UseAutoFilter = false;
                    syncSignal.SelectedFilter = new HighpassFilter();
                    syncSignal.SelectedFilter.Frequency = filterFrequency;
                    break;
                case FilterType.LinearPhaseFilter:
                    syncSignal.UseAutoFilter = false;
                    syncSignal.SelectedFilter = new LinearPhaseFilter();
                    syncSignal.SelectedFilter.Frequency = filterFrequency;
                    break;
                case FilterType.NoFilter:
                    syncSignal.UseAutoFilter = false;
                    syncSignal.SelectedFilter = new NoFilter();
                    break;
                case FilterType.AutoFilter:
                    syncSignal.UseAutoFilter = true;
                    break;
                // Enum values not listed above leave the signal untouched.
                default:
                    return;
            }
        }

        /// <summary>
        /// Turns an array into a List with ToList, gated by the lock and license flag like the
        /// conversions that follow for devices, connectors, channels, signals and problems.
        /// </summary>
        public static List<string> GetStringListFromArray(string[] strings)
        {
            lock (_locker)
            {
                try
                {
                    if (_isLicenseValid)
                    {
                        return strings.ToList();
                    }

                    HandleLicenseFailedError();

                    return null;
                }
                catch (Exception)
                {

                    throw;
                }
            }
        }

        /// <summary>
        /// Same gated array-to-list conversion for devices.
        /// </summary>
        public static List<Device> GetDeviceListFromArray(Device[] devices)
        {
            lock (_locker)
            {
                try
                {
                    if (_isLicenseValid)
                    {
                        return devices.ToList();
                    }

                    HandleLicenseFailedError();

                    return null;
                }
                catch (Exception)
                {

                    throw;
                }
            }
        }

        /// <summary>
        /// Same gated array-to-list conversion for connectors.
        /// </summary>
        public static List<Connector> GetConnectorListFromArray(Connector[] connectors)
        {
            lock (_locker)
            {
                try
                {
                    if (_isLicenseValid)
                    {
                        return connectors.ToList();
                    }

                    HandleLicenseFailedError();

                    return null;
                }
                catch (Exception)
                {

                    throw;
                }
            }
        }

        /// <summary>
        /// Same gated array-to-list conversion for channels.
        /// </summary>
        public static List<Channel> GetChannelListFromArray(Channel[] channels)
        {
            lock (_locker)
            {
                try
                {
                    if (_isLicenseValid)
                    {
                        return channels.ToList();
                    }

                    HandleLicenseFailedError();

                    return null;
                }
                catch (Exception)
                {

                    throw;
                }
            }
        }

        /// <summary>
        /// Same gated array-to-list conversion for signals.
        /// </summary>
        public static List<Signal> GetSignalListFromArray(Signal[] signals)
        {
            lock (_locker)
            {
                try
                {
                    if (_isLicenseValid)
                    {
                        return signals.ToList();
                    }

                    HandleLicenseFailedError();

                    return null;
                }
                catch (Exception)
                {

                    throw;
                }
            }
        }

        /// <summary>
        /// Same gated array-to-list conversion for problems.
        /// </summary>
        public static List<Problem> GetProblemListFromArray(Problem[] problems)
        {
            lock (_locker)
            {
                try
                {
                    if (_isLicenseValid)
                    {
                        return problems.ToList();
                    }

                    HandleLicenseFailedError();

                    return null;
                }
                catch (Exception)
                {

                    throw;
                }
            }
        }

        /// <summary>
        /// The reverse conversion for problems, with no lock and no license check.
        /// </summary>
        public static Problem[] GetProblemArrayFromList(List<Problem> problems)
        {
            return problems.ToArray();
        }

        #endregion

        #region private

        /// <summary>
        /// Builds a license object from the constant key, reads the given file and returns the
        /// result of that read. licenseInfo is taken from the license object even when the read
        /// returned false. Any exception yields false with a null licenseInfo, so the out parameter
        /// is assigned on both paths.
        /// </summary>
        private static bool CheckLicense(string licenseFileName, out LicenseInfo licenseInfo)
        {
            lock (_locker)
            {
                var result = false;
                try
                {
                    SeldavikLicense license = new SeldavikLicense(PRIVATELICENSESTRING);

                    result = license.ReadLicenseFromFile(licenseFileName);

                    licenseInfo = license.GetLicenseInformation();
                }
                catch (Exception)
                {
                    licenseInfo = null;
                    result = false;
                }

                return result;
            }
        }

        /// <summary>
        /// Always throws. This is how every gated method reports a missing or failed license.
        /// </summary>
        private static void HandleLicenseFailedError()
        {
            throw new InvalidOperationException("License not (longer) valid!");
        }

        private static string GetDirectoryOfAssembly()
        {
            Uri uri = new Uri(Assembly.GetAssembly(typeof(Utils)).CodeBase);
            return Path.GetDirectoryName(uri.LocalPath);
        }

        /// <summary>
        /// Sets the license state that every gated method checks. With isRunningInLabviewIde false,
        /// the flag becomes true and no file is read. Otherwise the given file is checked, or, when
        /// the name is blank, each *.license file in the assembly's folder is tried in GetFiles
        /// order until one passes. Exceptions are swallowed, and the method returns whatever
        /// _isLicenseValid holds at that point.
        /// </summary>
        public static bool InitializeApi(string licenseFileName, bool isRunningInLabviewIde)
        {
            lock (_locker)
            {
                try
                {
                    if (isRunningInLabviewIde)
                    {
                        if (string.IsNullOrWhiteSpace(licenseFileName))
                        {
                            var fileNames = Directory.GetFiles(GetDirectoryOfAssembly(), DEFAULTLICENSEFILESEARCHPATTERN);
                            if (fileNames.Length == 0)
                            {
                                // With no license file found, the flag turns false and
                                // _licenseInfo keeps its previous value.
                                _isLicenseValid = false;
                            }
                            else
                            {
                                foreach (var foundLicense in fileNames)
                                {
                                    // _licenseInfo is overwritten on every attempt, so after a
                                    // loop with no valid file it holds the info from the last file
                                    // tried.
                                    _isLicenseValid = CheckLicense(foundLicense, out _licenseInfo);
                                    if (_isLicenseValid)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An explicit file name is checked alone; the folder is not searched.
                            _isLicenseValid = CheckLicense(licenseFileName, out _licenseInfo);
                        }
                    }
                    else
                    {
                        // Outside the IDE, access is granted without reading any license, and
                        // _licenseInfo is left as it was.
                        _isLicenseValid = true;
                    }

                    var daq = DaqEnvironment.GetInstance();
                }
                catch (Exception)
                {
                }

                return _isLicenseValid;
            }
        }

        #endregion
    }
}
