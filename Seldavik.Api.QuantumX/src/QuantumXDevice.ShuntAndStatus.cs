using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.QuantumX.Connectors;
using Seldavik.Api.QuantumX.Core;
using Seldavik.Api.QuantumX.Exceptions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Seldavik.Api.QuantumX
{
    /// <summary>
    /// Represenation of a physical QuantumX device like Spider8 or Genesis HighSpeed.
    /// </summary>
    public sealed partial class QuantumXDevice : StreamingDevice
    {
        /// <summary>
        /// Resets the state of the can controller.
        /// </summary>
        /// <remarks>
        /// By reseting the can controller, the device will leave the error state but any changes on the device's configuration since the error occured are lost.
        /// </remarks>
        /// <param name="quantumXConnector">The <see cref="IQuantumXConnector"/> of which can controller should be reseted.</param>
        /// <param name="problems">A list with problems that describe why the can controller could not be reset.</param>
        /// <returns><c>true</c> if the can controller has been reset; otherwise, <c>false</c>.</returns>
        /// <exception cref="System.ArgumentNullException">quantumXConnector</exception>
        public bool ResetCanController(IQuantumXConnector quantumXConnector, out List<Problem> problems)
        {
            if (quantumXConnector == null)
            {
                throw new ArgumentNullException("quantumXConnector");
            }

            lock (SyncLock)
            {
                problems = new List<Problem>();
                try
                {
                    // check, if device is still connected
                    ValidateDeviceConnection();

                    // Position identifies the connector on the device bus. The reset drops
                    // configuration changes made since the error, so the connector settings are
                    // re-read right after it.
                    _comManager.ResetCanController(quantumXConnector.Position);

                    // Reloads the connector state after the reset so the local objects match what
                    // the device now holds. A failure here is reported like a failed reset.
                    UpdateConnectorSettings(quantumXConnector);

                    // as the connection is still up, lets set the status again
                    IsConnected = true;
                }
                catch (DeviceNotConnectedException exc)
                {
                    // Updates the local connection state first, then records the loss as a problem
                    // instead of throwing.
                    HandleDeviceNotConnectedException();
                    // problem: Device is not connected anymore
                    problems.Add(new CommunicationFailedError(this, SettingType.Connection, exc) { OriginalContext = "Device is not connected!", OriginalMessage = exc.Message });
                }
                catch (Exception exc)
                {
                    // Builds an English ordinal for the message, for example 1 gives "1st" and 4
                    // gives "4th". Values such as 11, 12, 13, 21 and 22 fall to the default case
                    // and give "11th", "21th" and so on.
                    var text = quantumXConnector.Position.ToString();
                    switch (quantumXConnector.Position)
                    {
                        case 1: text += "st"; break;
                        case 2: text += "nd"; break;
                        case 3: text += "rd"; break;
                        default: text += "th"; break;
                    }
                    // problem: resetting can controller failed
                    problems.Add(new UnexpectedError(this, exc, SettingType.Channel) { OriginalContext = "Problem resetting the controller of the " + text + " connector!" });
                }

                // Only problems classed as errors make the result false; warnings alone still
                // return true.
                return !problems.HasError();
            }
        }

        /// <summary>
        /// Sets the shunt-calibration mode.
        /// </summary>
        /// <param name="connector">The <see cref="Connector"/> on which the mode should be set.</param>
        /// <param name="mode">The shunt mode.</param>
        /// <param name="problems">A list with problems that occured while setting.</param>
        /// <returns>True if no problems accured; otherwise false.</returns>
        /// <exception cref="System.ArgumentNullException">connector</exception>
        /// <exception cref="System.ArgumentException">The connector does not implement the interface <see cref="IQuantumXConnector">IQuantumXConnector</see></exception>
        /// <exception cref="UnknownChannelException"></exception>
        public override bool SetShunt(Connector connector, ShuntMode mode, out List<Problem> problems)
        {
            if (connector == null)
            {
                throw new ArgumentNullException("connector");
            }
            if (!(connector is IQuantumXConnector))
            {
                throw new ArgumentException("The connector does not implement the interface IQuantumXConnector");
            }

            problems = new List<Problem>();

            lock (SyncLock)
            {
                // check if a connector object of that device was provided
                if (!IsConnectorPartOfDevice(connector))
                {
                    // This throws instead of recording a problem, because a connector from another
                    // device is a caller error and not a device state.
                    throw new UnknownChannelException("The connector (" + connector.GetUniqueID() + ") does not belong to this device!");
                }

                var function = CONTROL_NAME_SHUNTCALIBRATION;
                // The first parameter is the connector's XML address position, not its bus
                // Position. Mode NowInternal maps to "1"; every other mode maps to "0", which
                // includes NotSupported, although that mode is intercepted below before sending.
                var parameters = new List<string>() { (connector as IQuantumXConnector).XmlAddressPosition.ToString(), mode == ShuntMode.NowInternal ? "1" : "0" };
                try
                {
                    // check, if device is still connected
                    ValidateDeviceConnection();

                    var analogConnector = connector as AnalogInConnector;
                    if (analogConnector != null)
                    {
                        // NotSupported is recorded as a ValueNotSetError instead of being sent, so
                        // the call reports failure without any device write.
                        if (mode != ShuntMode.NotSupported)
                        {
                            _comManager.ExecuteWriteControl(function, parameters);
                        }
                        else
                        {
                            problems.Add(new ValueNotSetError(this, connector, SettingType.Channel, "shunt mode", mode.ToString()));
                        }
                    }
                    else
                    {
                        // Connectors that are not analog inputs are reported by type name and are
                        // not sent to the device.
                        problems.Add(new ValueNotSetError(this, connector, SettingType.Channel, "shunt mode", connector.GetType().Name));
                    }

                    // as the connection is still up, lets set the status again
                    IsConnected = true;
                }
                catch (DeviceNotConnectedException exc)
                {
                    HandleDeviceNotConnectedException();
                    // problem: Device is not connected anymore
                    problems.Add(new CommunicationFailedError(this, SettingType.Connection, exc) { OriginalContext = "Device is not connected!", OriginalMessage = exc.Message });
                }
                catch (Exception exc)
                {
                    // problem: setting shunt mode failed
                    problems.Add(new UnexpectedError(this, connector, exc, SettingType.Channel) { OriginalContext = "Problem setting shunt mode!" });
                }

                return !problems.HasError();
            }
        }

        /// <summary>
        /// Sets the shunt-calibration mode.
        /// </summary>
        /// <param name="connectors">A list with connectors on which the mode should be set.</param>
        /// <param name="mode">A list with shunt modes.</param>
        /// <param name="problems">A list with problems that occured while setting.</param>
        /// <returns>True if no problems accured; otherwise false.</returns>
        /// <exception cref="System.ArgumentNullException">connectors</exception>
        /// <exception cref="System.ArgumentException">Connector (" + connector.GetUniqueID() + ") does not implement the interface IQuantumXConnector!
        /// or
        /// Connector (" + connector.GetUniqueID() + ") is not of type AnalogInConnector!</exception>
        /// <exception cref="UnknownChannelException"></exception>
        public override bool SetShunt(List<Connector> connectors, ShuntMode mode, out List<Problem> problems)
        {
            if (connectors == null)
            {
                throw new ArgumentNullException("connectors");
            }

            problems = new List<Problem>();

            lock (SyncLock)
            {
                foreach (var connector in connectors)
                {
                    if (!(connector is IQuantumXConnector))
                    {
                        throw new ArgumentException("Connector (" + connector.GetUniqueID() + ") does not implement the interface IQuantumXConnector!");
                    }
                    // Unlike the single-connector overload, which records a ValueNotSetError for
                    // non-analog connectors, this overload throws before anything is sent.
                    if (!(connector is AnalogInConnector))
                    {
                        throw new ArgumentException("Connector (" + connector.GetUniqueID() + ") is not of type AnalogInConnector!");
                    }
                    // check if a connector object of that device was provided
                    if (!IsConnectorPartOfDevice(connector))
                    {
                        throw new UnknownChannelException("The connector (" + connector.GetUniqueID() + ") does not belong to this device!");
                    }
                }

                // Runs only after every connector has passed the checks above, so a bad entry
                // throws before any device write happens. A partly applied list never results from
                // an argument error.
                foreach (var connector in connectors)
                {
                    List<Problem> innerProblems;
                    (this as Device).SetShunt(connector, mode, out innerProblems);
                    // Problems from every connector are collected, so one failing connector does
                    // not stop the rest.
                    problems.AddRange(innerProblems);
                }

                return !problems.HasError();
            }
        }

        /// <summary>
        /// Sets the internal data rate domain <see cref="DataRateDomainType" /> of the device.
        ///<para>
        /// The QuantumX devices internally can handle two different raster with different maximum sample rates. Basically, this is 
        /// to conserver some "older" device types (i.e. MX440B) in backwards compatibility mode. i.e Genesis HighSpeed can be set 
        /// to support MX840B measurement modules (max. sample rate of one channel is 1,000/sec) or only QuantumX, MX100! modules 
        /// (max. sample rate of one channel is 10,000/sec). By calling this method you can toggle between the two modes.
        /// </para>
        /// </summary>
        /// <param name="dataRateDomain">The <see cref="DataRateDomainType"/> to set.</param>
        /// <param name="problems">A list with problems that occured while setting.</param>
        /// <returns>True if no problems accured; otherwise false.</returns>
        /// <remarks>After setting the data rate domain, the device is rebooted.</remarks>
        public override bool SetDataRateDomain(DataRateDomainType dataRateDomain, out List<Problem> problems)
        {
            // The reboot runs only if setting the domain reported success, so a failed change
            // never restarts the device. The reboot result is not checked.
            if (AdditionalFeatures.SetDataRateDomain(dataRateDomain, out problems))
            {
                AdditionalFeatures.Reboot();
            }

            // problems is always assigned by AdditionalFeatures.SetDataRateDomain before this
            // line.
            return !problems.HasError();
        }

        /// <summary>
        /// Gets the shunt mode of a connector.
        /// </summary>
        /// <param name="connector">The <see cref="Connector"/> to get shunt mode from.</param>
        /// <returns>The shunt mode.</returns>
        public override ShuntMode GetShunt(Connector connector)
        {
            List<Problem> problemList;
            // This reads every status type for the device, not only shunt status, and discards any
            // problems that occur.
            var deviceStatusList = GetDeviceStatusList(connector, out problemList);

            return GetConnectorShuntStatus(deviceStatusList, connector);
        }

        /// <summary>
        /// Gets the shunt mode of connectors.
        /// </summary>
        /// <param name="connectors">The connector to get shunt mode from.</param>
        /// <returns>The shunt modes in order of the connectors list provided.</returns>
        public override List<ShuntMode> GetShunt(List<Connector> connectors)
        {
            var shuntModeList = new List<ShuntMode>(connectors.Count);
            List<Problem> problemList;
            // The device is read once for all connectors and filtered per connector, instead of
            // once per connector. Problems from the read are discarded, so a failed read returns
            // shunt modes derived from an empty or partial list.
            var deviceStatusList = GetDeviceStatusList(out problemList, StatusType.Shunt);
            foreach (var connector in connectors)
            {
                shuntModeList.Add(GetConnectorShuntStatus(deviceStatusList, connector));
            }
            return shuntModeList;
        }

        /// <summary>
        /// Get the individual status information of the device.
        /// <para>
        /// The device stores the detected error for ach signal independently 
        /// and this can be requested with individual commands or all at once. 
        /// Individual querying can be useful to clear the display of a single 
        /// signal via the 100ms query intervals used in practice, for example 
        /// </para>
        /// </summary>
        /// <param name="problems">A list with problems which occured while getting the error status list.</param>
        /// <param name="statusTypesToGet"> A <see cref="StatusType">StatusType</see>, which specifies which information should be read. You can get more than one parameter value at a time by connecting them with a coma, i.e. GetDeviceStatusList(out problems, StatusType.Digital, StatusType.Temperature)</param>
        /// <returns>An array of the requested error states</returns>
        public override List<DeviceStatus> GetDeviceStatusList(out List<Problem> problems, StatusType statusTypesToGet = StatusType.AllTypes)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                var allStatusList = new Dictionary<StatusType, List<DeviceStatus>>();
                // With NoType no device traffic happens and an empty list is returned with no
                // problems.
                if (statusTypesToGet != StatusType.NoType)
                {
                    try
                    {
                        // check, if device is still connected
                        ValidateDeviceConnection();
                        _comManager.ReadDeviceStatusList(allStatusList);
                        // AllTypes is tested with HasFlag, so any request that contains all
                        // AllTypes bits keeps the full list. Otherwise only the types listed in
                        // ALL_STATUS_TYPES and not requested are removed; types outside that list
                        // are kept.
                        if (!statusTypesToGet.HasFlag(StatusType.AllTypes))
                        {
                            // remove unwanted types only
                            foreach (var removeStatusType in ALL_STATUS_TYPES.FindAll((type) => !statusTypesToGet.HasFlag(type)))
                            {
                                allStatusList.Remove(removeStatusType);
                            }
                        }

                        // as the connection is still up, lets set the status again
                        IsConnected = true;

                        // raise needed events
                        BroadcastChannelStatusChanges(allStatusList);
                    }
                    catch (FrameworkDllException exc)
                    {
                        // problem: low-level problem
                        problems.Add(new CommunicationFailedError(this, SettingType.Connection, exc, "status") { OriginalContext = "Problem getting device status list!", OriginalMessage = exc.Message });
                    }
                    catch (DeviceNotConnectedException exc)
                    {
                        HandleDeviceNotConnectedException();
                        // problem: Device is not connected anymore
                        problems.Add(new CommunicationFailedError(this, SettingType.Connection, exc) { OriginalContext = "Device is not connected!", OriginalMessage = exc.Message });
                    }
                    catch (Exception exc)
                    {
                        // problem: low-level problem
                        problems.Add(new UnexpectedError(this, exc, SettingType.Connection) { OriginalContext = "Problem getting device status list!" });
                    }
                }
                // The result is flattened in the dictionary's enumeration order, which is not
                // guaranteed to group by type in any fixed order. When reading fails, whatever was
                // filled before the failure is still returned.
                var deviceStatusList = allStatusList.SelectMany(kvp => kvp.Value).ToList();

                return deviceStatusList;
            }
        }

        /// <summary>
        /// Get the individual status information of the device.
        /// <para>
        ///   The device stores the error for each channel independently and 
        ///   it can be individually requested. Individual queries are useful for 
        ///   example to clear the display of an individual channel using the 
        ///   100ms query intervals that are typically used. 
        /// </para>
        /// </summary>
        /// <param name="connector">The <see cref="Connector"/> from which status should be read.</param>
        /// <param name="problems">A list with problems which occured while getting the error status list.</param>
        /// <returns>An array of the requested error states</returns>
        public override List<DeviceStatus> GetDeviceStatusList(Connector connector, out List<Problem> problems)
        {
            // Equals is called on the given connector, so a null connector throws here, after the
            // device has been read.
            return GetDeviceStatusList(out problems).FindAll((s) => connector.Equals(s.Connector));
        }

        /// <summary>
        /// Get the individual status information of a <see cref="Channel">channel</see> <see cref="DeviceStatus">device</see>  
        /// and channel <see cref="DeviceStatus">status list</see> 
        /// </summary>
        /// <remarks>
        /// The method implements limited functionality. Use only for mx2Gen devices! See <see cref="Device.GetDeviceStatusList(Channel, out List{Problem})"/> for more details.
        /// </remarks>
        /// <param name="channel">The <see cref="Channel">channel</see>  to read the status from</param>
        /// <param name="problems">A list with problems which occured while getting the error status list.</param>
        /// <returns>An list containing the <see cref="DeviceStatus">status list</see>.</returns>
        public override List<DeviceStatus> GetDeviceStatusList(Channel channel, out List<Problem> problems)
        {
            // A null channel throws NullReferenceException after the full status list has been
            // read.
            return GetDeviceStatusList(out problems).FindAll((s) => channel.Equals(s.Channel));
        }

        /// <summary>
        /// Get error status of the device
        /// <para>
        /// The device stores the detected error that may occur with each signal independently 
        /// and this can be requested with individual commands or all at once. Individual querying 
        /// can be useful e.g. to clear the display of a single signal in the 100ms query intervals 
        /// used in practice.
        /// </para>
        /// </summary>
        /// <param name="problems">A list with problems which occured while getting the error status list.</param>
        /// <returns>An list containing the <see cref="DeviceErrorStatus">error status</see>.</returns>
        /// <example>
        /// <code language="cs" title="Create and fill device list">
        /// // QuantumXDiscovery searches for QuantumX devices in the same subnet as your system
        /// QuantumXDiscovery discovery = new QuantumXDiscovery();
        /// var deviceInfos = discovery.SearchDevices();
        /// // create manager
        /// QuantumXDeviceManager manager = new QuantumXDeviceManager();
        /// // add devices to managers
        /// manager.FillDeviceList(devicesInfos);
        /// List&lt;Problem&gt; problems;
        /// var deviceErrorStatus = manager.DeviceList[0].GetDeviceErrorStatusList(out problems);
        /// </code>
        /// </example>
        public override List<DeviceErrorStatus> GetDeviceErrorStatusList(out List<Problem> problems)
        {
            problems = new List<Problem>();
            lock (SyncLock)
            {
                var deviceErrorStatusList = new List<DeviceErrorStatus>();
                try
                {
                    // check, if device is still connected
                    ValidateDeviceConnection();
                    _comManager.ReadDeviceErrorStatusList(deviceErrorStatusList);

                    // as the connection is still up, lets set the status again
                    IsConnected = true;
                }
                catch (FrameworkDllException exc)
                {
                    // problem: low-level problem
                    problems.Add(new CommunicationFailedError(this, SettingType.Connection, exc, "status") { OriginalContext = "Problem getting device status list!", OriginalMessage = exc.Message });
                }
                catch (DeviceNotConnectedException exc)
                {
                    HandleDeviceNotConnectedException();
                    // problem: Device is not connected anymore
                    problems.Add(new CommunicationFailedError(this, SettingType.Connection, exc) { OriginalContext = "Device is not connected!", OriginalMessage = exc.Message });
                }
                catch (Exception exc)
                {
                    // problem: low-level problem
                    problems.Add(new UnexpectedError(this, exc, SettingType.Connection) { OriginalContext = "Problem getting device status list!" });
                }

                return deviceErrorStatusList;
            }
        }

        /// <summary>
        /// Gets the device error status with the given <see cref="Connector" />
        /// </summary>
        /// <param name="connector">The <see cref="Connector" />.</param>
        /// <param name="problems">A list with problems which occured while getting the error status list.</param>
        /// <returns>An list containing the <see cref="DeviceErrorStatus">error status</see>.</returns>
        public override List<DeviceErrorStatus> GetDeviceErrorStatusList(Connector connector, out List<Problem> problems)
        {
            // A null connector throws after the full error list has been read.
            return GetDeviceErrorStatusList(out problems).FindAll((s) => connector.Equals(s.Connector));
        }

        /// <summary>
        /// Gets the device error status with the given <see cref="Channel" />
        /// </summary>
        /// <param name="channel">The <see cref="Channel" /></param>
        /// <param name="problems">A list with problems which occured while getting the error status list.</param>
        /// <returns>An list containing the <see cref="DeviceErrorStatus">error status</see>.</returns>
        public override List<DeviceErrorStatus> GetDeviceErrorStatusList(Channel channel, out List<Problem> problems)
        {
            // A null channel throws after the full error list has been read.
            return GetDeviceErrorStatusList(out problems).FindAll((s) => channel.Equals(s.Channel));
        }

        /// <summary>
        /// Set LED enable.
        /// </summary>
        /// <param name="mode">The led flash mode.</param>
        /// <param name="problems">A list with problems that occured while setting.</param>
        /// <returns>True if no problems accured; otherwise false.</returns>
        public override bool FlashLed(LedFlashMode mode, out List<Problem> problems)
        {
            problems = new List<Problem>();

            lock (SyncLock)
            {
                try
                {
                    // check, if device is still connected
                    ValidateDeviceConnection();

                    _comManager.FlashLed(mode);

                    // as the connection is still up, lets set the status again
                    IsConnected = true;
                }
                catch (DeviceNotConnectedException exc)
                {
                    HandleDeviceNotConnectedException();
                    // problem: Device is not connected anymore
                    problems.Add(new CommunicationFailedError(this, SettingType.Connection, exc) { OriginalContext = "Device is not connected!", OriginalMessage = exc.Message });
                }
                catch (Exception exc)
                {
                    // problem: low-level problem
                    problems.Add(new UnexpectedError(this, exc, SettingType.Connection) { OriginalContext = "Problem setting LED flash-mode!" });
                }
                return !problems.HasError();
            }
        }

        /// <summary>
        /// Set LED flash-mode for the specified <see cref="Connector"/>.
        /// </summary>
        /// <param name="connector">The <see cref="Connector"/> of which a channel will be flashing.</param>
        /// <param name="mode">The <see cref="LedFlashMode"/>.</param>
        /// <param name="problems">A list with problems that occured while setting.</param>
        /// <returns>True if no problems accured; otherwise false.</returns>
        /// <exception cref="System.ArgumentNullException">connector</exception>
        /// <exception cref="System.ArgumentException">The connector does not implement the interface IQuantumXConnector</exception>
        /// <exception cref="UnknownChannelException"></exception>
        public override bool FlashLed(Connector connector, LedFlashMode mode, out List<Problem> problems)
        {
            if (connector == null)
            {
                throw new ArgumentNullException("connector");
            }
            if (!(connector is IQuantumXConnector))
            {
                throw new ArgumentException("The connector does not implement the interface IQuantumXConnector");
            }

            problems = new List<Problem>();

            lock (SyncLock)
            {
                // check if a connector object of that device was provided
                if (!IsConnectorPartOfDevice(connector))
                {
                    throw new UnknownChannelException("The connector (" + connector.GetUniqueID() + ") does not belong to this device!");
                }

                try
                {
                    // check, if device is still connected
                    ValidateDeviceConnection();

                    var digitalConnector = connector as DigitalConnector;
                    // Only non-digital connectors are sent the command; a digital connector is
                    // recorded as an operation failure without device traffic.
                    if (digitalConnector == null)
                    {
                        // a digital connector cannot have an LED

                        _comManager.FlashLed(connector as IQuantumXConnector, mode);
                    }
                    else
                    {
                        // problem: LED flash mode not changed, because a digital connector has no LED
                        problems.Add(new OperationFailedError(this, connector, SettingType.Channel, "LED flash mode"));
                    }

                    // as the connection is still up, lets set the status again
                    IsConnected = true;
                }
                catch (DeviceNotConnectedException exc)
                {
                    HandleDeviceNotConnectedException();
                    // problem: Device is not connected anymore
                    problems.Add(new CommunicationFailedError(this, SettingType.Connection, exc) { OriginalContext = "Device is not connected!", OriginalMessage = exc.Message });
                }
                catch (Exception exc)
                {
                    // problem: low-level problem
                    problems.Add(new UnexpectedError(this, connector, exc, SettingType.Channel) { OriginalContext = "Problem setting LED flash-mode!" });
                }
                return !problems.HasError();
            }
        }

        /// <summary>
        /// Set LED flash-mode for the specified <see cref="Connector"/> list.
        /// </summary>
        /// <param name="connectors">The <see cref="Connector"/> list of which a channel will be flashing.</param>
        /// <param name="mode">The <see cref="LedFlashMode"/>.</param>
        /// <param name="problems">A list with problems that occured while setting.</param>
        /// <returns>True if no problems accured; otherwise false.</returns>
        /// <exception cref="System.ArgumentNullException">connectors</exception>
        /// <exception cref="System.ArgumentException">Connector (" + connector.GetUniqueID() + ") does not implement the interface IQuantumXConnector!</exception>
        /// <exception cref="UnknownChannelException"></exception>
        public override bool FlashLed(List<Connector> connectors, LedFlashMode mode, out List<Problem> problems)
        {
            if (connectors == null)
            {
                throw new ArgumentNullException("connectors");
            }

            problems = new List<Problem>();

            lock (SyncLock)
            {
                foreach (var connector in connectors)
                {
                    if (!(connector is IQuantumXConnector))
                    {
                        throw new ArgumentException("Connector (" + connector.GetUniqueID() + ") does not implement the interface IQuantumXConnector!");
                    }

                    // check if a connector object of that device was provided
                    if (!IsConnectorPartOfDevice(connector))
                    {
                        throw new UnknownChannelException("The connector (" + connector.GetUniqueID() + ") does not belong to this device!");
                    }
                }

                // Validation runs fully before any LED is changed, so an invalid connector throws
                // with no partial effect.
                foreach (var connector in connectors)
                {
                    List<Problem> innerProblems;
                    (this as Device).FlashLed(connector, mode, out innerProblems);
                    problems.AddRange(innerProblems);
                }

                return !problems.HasError();
            }
        }

        /// <summary>
        /// Resets the device to factory default boot settings.
        /// <para>
        /// Reset the connector to the factory settings that are stored in the device.
        /// </para>
        /// </summary>
        /// <param name="problems">A list with problems that occured while resetting.</param>
        public override void Reset(out List<Problem> problems)
        {
            problems = new List<Problem>();

            try
            {
                // check, if device is still connected
                ValidateDeviceConnection();

                // Unlike the other operations, only the factory-default command runs under the
                // lock. The connection check and Disconnect run outside it.
                lock (SyncLock)
                {
                    // Replaces the list created above with the one returned by the device layer.
                    // If this throws, the earlier empty list is still the one that receives the
                    // problem.
                    problems = _comManager.LoadFactoryDefaults();
                }

                // Disconnects even when loading factory defaults reported problems, because the
                // device's configuration no longer matches the local state.
                Disconnect();
            }
            catch (FrameworkDllException exc)
            {
                // problem: low-level problem
                problems.Add(new CommunicationFailedError(this, SettingType.Connection, exc) { OriginalContext = "Problem resetting device!", OriginalMessage = exc.Message });
            }
            catch (DeviceNotConnectedException exc)
            {
                HandleDeviceNotConnectedException();
                // problem: Device is not connected anymore
                problems.Add(new CommunicationFailedError(this, SettingType.Connection, exc) { OriginalContext = "Device is not connected!", OriginalMessage = exc.Message });
            }
            catch (Exception exc)
            {
                // problem: low-level problem
                problems.Add(new UnexpectedError(this, exc, SettingType.Connection) { OriginalContext = "Problem resetting device!" });
            }
        }

        /// <summary>
        /// Gets the type of the amplifier of the given <see cref="Channel"/>.
        /// </summary>
        /// <param name="channel">A <see cref="Channel">channel</see> of the connector to get the amplifier type from.</param>
        /// <returns>Type of the amplifier of the given channel.</returns>
        public override string GetAmplifierType(Channel channel)
        {
            var result = Model;
            // A non-blank module label takes precedence over the model name. The channel argument
            // is not used, so every channel of this device reports the same type.
            if (!string.IsNullOrWhiteSpace(ModuleLabel))
            {
                result = ModuleLabel;
            }
            return result;
        }

        /// <summary>
        /// Gets the serial number of the amplifier of the given <see cref="Channel"/>.
        /// </summary>
        /// <param name="channel">A <see cref="Channel">channel</see> of the connector to get the serial number from.</param>
        /// <returns>Serial number of the amplifier of the given channel.</returns>
        public override string GetAmplifierSerialNumber(Channel channel)
        {
            // Every channel reports the device's serial number; the channel argument is not used.
            return SerialNo;
        }

        /// <summary>
        /// Gets the SELDAVIK information of the device's hardware.
        /// </summary>
        /// <param name="channel">A <see cref="Channel">channel</see> of the connector to get the SELDAVIK information from.</param>
        /// <returns>SELDAVIK hardware info for device and channel.</returns>
        public override string GetChannelHardwareInfo(Channel channel)
        {
            // Hardware info is the same value as the amplifier type.
            return GetAmplifierType(channel);
        }

        /// <summary>
        /// Determines whether the give firmware version is supported.
        /// </summary>
        /// <param name="firmwareVersion">The firmware version.</param>
        /// <returns>True if the given firmware version is supported; otherwise false.</returns>
        public override bool IsFirmwareVersionSupported(string firmwareVersion)
        {
            // Null, empty or whitespace-only input is unsupported without any parsing attempt.
            if (string.IsNullOrWhiteSpace(firmwareVersion))
            {
                return false;
            }
            try
            {
                // sample: 040B.2003.03.04.2371-757afda8 should be splitted to 040B.2003.03.04.2371
                var versions = firmwareVersion.Split('.');
                // Keeps at most the first four dot-separated parts, because System.Version accepts
                // two to four numeric components. Example: "040B.2003.03.04.2371-757afda8" splits
                // into five parts and is cut to "040B.2003.03.04". A string with fewer than four
                // parts is kept whole.
                firmwareVersion = string.Join(".", versions, 0, Math.Min(4, versions.Length));

                // A component that is not a plain decimal integer (such as "040B") or has fewer
                // than two parts makes Version throw; the catch below then reports the version as
                // unsupported instead of raising.
                var deviceFirmwareVersion = new Version(firmwareVersion);
                // An unparsable MinimumFirmwareVersionSupported also ends in the catch, so every
                // version is then reported as unsupported.
                var minFirmwareVersion = new Version(MinimumFirmwareVersionSupported);
                var compareValue = deviceFirmwareVersion.CompareTo(minFirmwareVersion);
                // Version.CompareTo returns -1, 0 or 1 here, so this accepts versions equal to or
                // above the minimum.
                if (compareValue == 0 || compareValue == 1)
                {
                    // versions are identically or userversion is above minimum required version
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this device supports electrical snapshots and thus electrical comparison.
        /// <para>
        /// NOTE: this property is for temporary, internal use only and is subject to change without notice!
        /// </para>
        /// </summary>
        [JsonIgnore, Obsolete("Do not use this property- it is for temporary, internal use only and is subject to change without notice!"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsElectricalSnapshotSupported => true;
    }
}
