using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.QuantumX.Connectors;
using Seldavik.Api.QuantumX.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavik.Api.QuantumX.Signals;
using Seldavik.Api.Common.Enums;

namespace Seldavik.Api.QuantumX
{
    /// <summary>
    /// <para>
    /// Use this class to enhance the functionality of a QuantumX measuring device.
    /// </para>
    /// </summary>
    public class QuantumXAdditionalFeatures
    {
        /// <summary>
        /// Every public method locks this device's SyncLock, so calls from different threads run
        /// one at a time per device.
        /// </summary>
        private readonly QuantumXDevice _device;
        /// <summary>
        /// Initializes a new instance of the <see cref="QuantumXAdditionalFeatures"/> class.
        /// </summary>
        /// <param name="quantumXDevice">The QuantumX device.</param>
        /// <exception cref="ArgumentNullException"><paramref name="quantumXDevice"/> is <c>null</c>.</exception>
        public QuantumXAdditionalFeatures(QuantumXDevice quantumXDevice)
        {
            // Checked here so that every later use of _device can assume a non-null instance.
            if (quantumXDevice == null)
            {
                throw new ArgumentNullException("quantumXDevice");
            }
            _device = quantumXDevice;
        }
        /// <summary>
        /// Disables the connector.
        /// </summary>
        /// <param name="connectorToDisable">The connector to be disabled.</param>
        /// <param name="disabledConnector">The resulting QuantumXOffConnector.</param>
        /// <param name="problems">The list of issues that have occurred. Is never null.</param>
        /// <returns><c>true</c> if no problems have occurred, otherwise <c>false</c>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="connectorToDisable"/> is <c>null.</c></exception>
        /// <exception cref="UnknownConnectorException"><paramref name="connectorToDisable"/> does not belong to the device.</exception>
        public bool DisableConnector(IQuantumXConnector connectorToDisable, out QuantumXOffConnector disabledConnector, out List<Problem> problems)
        {
            if (connectorToDisable == null)
            {
                throw new ArgumentNullException("connectorToDisable");
            }

            // The connector list is checked under the same lock that guards its replacement below,
            // so the check sees a consistent list.
            lock (_device.SyncLock)
            {
                if (_device?.Connectors == null)
                {
                    throw new ArgumentNullException("Connectors");
                }
            }

            // Assigned before the try block so the out parameter is set even when the catch block
            // runs.
            disabledConnector = null;

            lock (_device.SyncLock)
            {
                try
                {
                    // Throws when the device is not connected; the catch below turns that into an
                    // UnexpectedError problem instead of letting it escape.
                    _device.ValidateDeviceConnection();
                    // A connector that is not a Connector throws InvalidCastException here, which
                    // also ends up as an UnexpectedError problem.
                    Connector connector = (Connector)connectorToDisable;
                    // Throws inside the try, so the UnknownConnectorException documented above is
                    // caught and returned as a problem rather than thrown to the caller.
                    if (!_device.IsConnectorPartOfDevice(connector))
                    {
                        throw new UnknownConnectorException(
                            String.Format("The connector {0} does not belong to this device!", connector.GetUniqueID()));
                    }

                    int connectorIndex;
                    // The lookup is by Position, not by reference, because the cached entry may be
                    // a different instance for the same slot.
                    if (TryFindConnectorIndex(connectorToDisable.Position, out connectorIndex))
                    {
                        // This off connector is only the write request; XmlView and
                        // XmlAddressPosition tell the device which view and address to switch off.
                        disabledConnector = new QuantumXOffConnector()
                        {
                            Position = connectorToDisable.Position,
                            XmlView = connectorToDisable.XmlView,
                            XmlAddressPosition = connectorToDisable.XmlAddressPosition,
                        };

                        // On error the cached connector list is left unchanged, and
                        // disabledConnector still holds the unsent request object.
                        problems = _device.ComManager.WriteConnector(disabledConnector);
                        if (!problems.HasError())
                        {
                            // Reads the connector back from the device so the cache holds the
                            // device's real state, not the locally built object.
                            var newValue = _device.ComManager.GetConnector(connectorToDisable.Position);

                            _device.Connectors[connectorIndex] = newValue;
                            // Becomes null if the device reports a connector type other than
                            // QuantumXOffConnector after the write.
                            disabledConnector = newValue as QuantumXOffConnector;
                        }
                    }
                    else
                    {
                        // A position that no cached connector has gives a problem entry instead of
                        // an exception, so the bool result is false.
                        problems = new List<Problem>();
                        problems.Add(new OperationFailedError(_device, SettingType.Device, "DisableConnector")
                        {
                            DemandedValue = $"{connectorToDisable.Position}",
                            OriginalMessage = $"No connector found with position {connectorToDisable.Position}"
                        });
                    }
                }
                catch (Exception e)
                {
                    problems = new List<Problem>
                    {
                        new UnexpectedError(_device, e, SettingType.Device, "DisableConnector")
                    };
                }
                // Returns true only when the problem list has no errors; warnings alone still
                // count as success.
                return !problems.HasError();
            }
        }
        /// <summary>
        /// Enables an off connector.
        /// </summary>
        /// <param name="offConnectorToEnable">The off connector to enable.</param>
        /// <param name="enabledConnector">The resulting connector.</param>
        /// <param name="problems">The list of issues that have occurred. Is never null.</param>
        /// <param name="connectorType">Type of the connector, which may be a standard connector or a TEDS connector.</param>
        /// <returns><c>true</c> if no problems have occurred, otherwise <c>false</c>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="offConnectorToEnable"/> is <c>null.</c></exception>
        /// <exception cref="UnknownConnectorException"><paramref name="offConnectorToEnable"/> does not belong to the device.</exception>
        public bool EnableConnector(QuantumXOffConnector offConnectorToEnable, out Connector enabledConnector,
            out List<Problem> problems, QuantumXEnableConnectorType connectorType = QuantumXEnableConnectorType.Default)
        {
            if (offConnectorToEnable == null)
            {
                throw new ArgumentNullException("offConnectorToEnable");
            }

            lock (_device.SyncLock)
            {
                if (_device?.Connectors == null)
                {
                    throw new ArgumentNullException("Connectors");
                }
            }

            enabledConnector = null;

            lock (_device.SyncLock)
            {
                try
                {
                    // As in DisableConnector, failures here and the ownership check below are
                    // returned as UnexpectedError problems.
                    _device.ValidateDeviceConnection();

                    if (!_device.IsConnectorPartOfDevice(offConnectorToEnable))
                    {
                        throw
                            new UnknownConnectorException(String.Format("The connector {0} does not belong to this device!",
                                offConnectorToEnable.GetUniqueID()));
                    }

                    var connectorPosition = offConnectorToEnable.Position;
                    int connectorIndex;
                    // Checked before writing, so nothing is sent to the device when the position
                    // is not in the cache.
                    if (TryFindConnectorIndex(connectorPosition, out connectorIndex))
                    {
                        // The off connector's view and address pick the slot; connectorType
                        // chooses between standard and TEDS-based enabling.
                        problems = _device.ComManager.WriteEnableConnector(offConnectorToEnable.XmlView,
                            offConnectorToEnable.XmlAddressPosition, connectorType);
                        if (!problems.HasError())
                        {
                            // The device decides the resulting connector type, so it is read back
                            // rather than built locally.
                            enabledConnector = _device.ComManager.GetConnector(connectorPosition);
                            _device.Connectors[connectorIndex] = enabledConnector;
                        }
                    }
                    else
                    {
                        problems = new List<Problem>();
                        problems.Add(new OperationFailedError(_device, SettingType.Device, "EnableConnector")
                        {
                            DemandedValue = $"{connectorPosition}",
                            OriginalMessage = $"No connector found with position {connectorPosition}"
                        });
                    }
                }
                catch (Exception e)
                {
                    problems = new List<Problem>
                    {
                        new UnexpectedError(_device, e, SettingType.Device, "EnableConnector")
                    };
                }
                return !problems.HasError();
            }
        }
        /// <summary>
        /// Re-configures all digital connectors and standard connectors to work in sample-rate
        /// range of 1200 Hz - 100 kHz
        /// </summary>
        /// <param name="connectorsForExtendedSampleRate">Up to two connectors which should work in sample-rate
        /// range of 1200 Hz - 100 kHz, all other connectors will work with sample rates from
        /// 0.1 Hz - 1000 Hz. If connectorsForExtendedSampleRate contains only one
        /// connector, the second connector will work with 1 Hz - 1000 Hz.</param>
        /// <param name="problems">The list of issues that have occurred. Is never null.</param>
        /// <returns><c>true</c> if no problems have occurred, otherwise <c>false</c>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="connectorsForExtendedSampleRate"/> is <c>null.</c></exception>
        /// <exception cref="ArgumentException"><paramref name="connectorsForExtendedSampleRate"/> is empty contains more than two connectors or any off connector.</exception>
        public bool EnableExtendedSampleRateMode(
            List<IQuantumXConnector> connectorsForExtendedSampleRate, out List<Problem> problems)
        {
            if (connectorsForExtendedSampleRate == null)
            {
                throw new ArgumentNullException("connectorsForExtendedSampleRate");
            }
            // Argument checks run before locking and before any device access, so invalid lists
            // throw instead of returning problems.
            if (connectorsForExtendedSampleRate.Count == 0)
            {
                throw new ArgumentException("List of connectors must not be empty!",
                    "connectorsForExtendedSampleRate");
            }
            if (connectorsForExtendedSampleRate.Count > 2)
            {
                throw new ArgumentException("List of connectors must not have more than 2 entries!",
                    "connectorsForExtendedSampleRate");
            }
            foreach (IQuantumXConnector connector in connectorsForExtendedSampleRate)
            {
                // Null entries and off or digital connectors are rejected; only connectors whose
                // view is XmlViewType.Connector qualify.
                if (connector == null || connector.XmlView != XmlViewType.Connector)
                {
                    throw new ArgumentException("List of connectors must only contain standard connectors!",
                        "connectorsForExtendedSampleRate");
                }
            }

            lock (_device.SyncLock)
            {
                try
                {
                    _device.ValidateDeviceConnection();

                    // The capability check throws inside try, so an unsupported device gives a
                    // problem list, not an exception.
                    if (!_device.SupportsExtendedSampleRateMode())
                    {
                        throw new InvalidOperationException("This device is not capable of the extended sample-rate mode!");
                    }

                    problems = _device.ComManager.WriteExtendedSampleRateModeConnectors(connectorsForExtendedSampleRate);

                    // Runs even when the write reported errors, so the cached standard connectors
                    // always reflect the device afterwards.
                    _device.ComManager.GetAndReplaceStandardConnectors();
                }
                catch (Exception e)
                {
                    problems = new List<Problem>
                    {
                        new UnexpectedError(_device, e,
                        SettingType.Device, "EnableExtendedSampleRateMode")
                    };
                }
                return !problems.HasError();
            }
        }
        /// <summary>
        /// Re-configures all digital connectors and standard connectors to work in sample-rate range of 0.1 Hz - 1000 Hz.
        /// Limits the sample rates of some signals in a connector
        /// </summary>
        /// <param name="problems">The list of issues that have occurred. Is never null.</param>
        /// <returns><c>true</c> if no problems have occurred, otherwise <c>false</c>.</returns>
        public bool DisableExtendedSampleRateMode(out List<Problem> problems)
        {
            lock (_device.SyncLock)
            {
                try
                {
                    _device.ValidateDeviceConnection();

                    // Same capability check as when enabling, so disabling on an unsupported
                    // device also returns an UnexpectedError problem.
                    if (!_device.SupportsExtendedSampleRateMode())
                    {
                        throw new InvalidOperationException("This device is not capable of the extended sample-rate mode!");
                    }

                    problems = _device.ComManager.WriteNormalSampleRateModeForAllConnectors();

                    // Refreshes the cached standard connectors because the sample-rate range
                    // changes what they report.
                    _device.ComManager.GetAndReplaceStandardConnectors();
                }
                catch (Exception e)
                {
                    problems = new List<Problem>
                    {
                        new UnexpectedError(_device, e, SettingType.Device, "DisableExtendedSampleRateMode")
                    };
                }
                return !problems.HasError();
            }
        }
        /// <summary>
        /// Enables the isochronous data transfer for the given signal.
        /// If one isochronous signal of a module is active, all other isochronous signals are automatically considered as active,
        /// even if they return a value range "disable" or "notEnaInterface". For more detailes refer to the QuantumX Device Level Guide, "area of application".
        /// <para>The QuantumX and/or the modules may have to be restarted, so that the
        /// the changes take effect.</para>
        /// </summary>
        /// <param name="signal">The signal on which to enable the isochronous flag.</param>
        /// <param name="problems">The list of issues that have occurred. Is never null.</param>
        /// <returns><c>true</c> if no problems have occurred, otherwise <c>false</c>.</returns>
        public bool EnableIsochronousDataTransfer(IQuantumXIsochronousSignal signal, out List<Problem> problems)
        {
            // Unlike DisableIsochronousDataTransfer, a null signal throws here instead of
            // returning a problem.
            if (signal == null)
            {
                throw new ArgumentNullException("signal");
            }

            lock (_device.SyncLock)
            {
                try
                {
                    _device.ValidateDeviceConnection();

                    problems = _device.ComManager.WriteIsochronousFlag(signal, true);
                    if (!problems.HasError())
                    {
                        // Stores the flag read back from the device, which may differ from the
                        // requested true when another signal of the module is already active.
                        signal.IsIsochronous = _device.ComManager.ReadIsochronousFlag(signal);
                    }
                }
                catch (Exception e)
                {
                    problems = new List<Problem>
                    {
                        new UnexpectedError(_device, e,
                        SettingType.Device, "EnableIsochronousDataTransfer")
                    };
                }
                return !problems.HasError();
            }
        }
        /// <summary>
        /// Disables the isochronous data transfer for the given signal.
        /// If one isochronous signal of a module is active, all other isochronous signals are automatically considered as active,
        /// even if they return a value range "disable" or "notEnaInterface". For more details refer to the QuantumX Device Level Guide, "area of application".
        /// <para>The QuantumX and/or the modules may have to be restarted, so that the the changes take effect.</para>
        /// </summary>
        /// <param name="signal">The properties of this instance will be modified to the specified value.</param>
        /// <param name="problems">The list of issues that have occurred. Is never null.</param>
        /// <returns><c>true</c> if no problems have occurred, otherwise <c>false</c>.</returns>
        public bool DisableIsochronousDataTransfer(IQuantumXIsochronousSignal signal, out List<Problem> problems)
        {
            if (signal == null)
            {
                // A null signal gives a ValueNotSetError problem and false, without locking or
                // contacting the device.
                problems = new List<Problem>
                {
                    new ValueNotSetError(_device, SettingType.Value, "signal", "Not null")
                };
                return false;
            }

            lock (_device.SyncLock)
            {
                try
                {
                    _device.ValidateDeviceConnection();

                    problems = _device.ComManager.WriteIsochronousFlag(signal, false);
                    if (!problems.HasError())
                    {
                        // Stores the value read back, because the device may still report the
                        // signal as isochronous after the write.
                        signal.IsIsochronous = _device.ComManager.ReadIsochronousFlag(signal);
                    }
                }
                catch (Exception e)
                {
                    problems = new List<Problem>
                    {
                        new UnexpectedError(_device, e,
                        SettingType.Device, "DisableIsochronousDataTransfer")
                    };
                }

                return !problems.HasError();
            }
        }
        /// <summary>
        /// Sets the expected data rate domain (Sample Rate Range).
        /// </summary>
        /// <param name="dataRateDomain">The type of domain to set.</param>
        /// <param name="problems">The list of issues that have occurred. Is never null.</param>
        /// <returns><c>true</c> if no problems have occurred, otherwise <c>false</c>.</returns>
        public bool SetDataRateDomain(DataRateDomainType dataRateDomain, out List<Problem> problems)
        {
            lock (_device.SyncLock)
            {
                try
                {
                    _device.ValidateDeviceConnection();
                    problems = _device.ComManager.WriteDataRateDomain(dataRateDomain);
                    if(!problems.HasError())
                    {
                        // Device info is reloaded only after a successful write, since the data
                        // rate domain changes what it holds.
                        _device.ComManager.FillDeviceInfo();
                    }
                }
                catch (Exception e)
                {
                    problems = new List<Problem>
                    {
                        new UnexpectedError(_device, e,
                        SettingType.Device, "SetDataRateDomain")
                    };
                }
                return !problems.HasError();
            }
        }
        /// <summary>
        /// Sets the digital IO input threshold.
        /// </summary>
        /// <param name="inputThreshold">The input threshold.</param>
        /// <param name="problems">The list of issues that have occurred. Is never null.</param>
        /// <returns><c>true</c> if no problems have occurred, otherwise <c>false</c>.</returns>
        /// <exception cref="ArgumentException">The device does not contain a digital connector!</exception>
        public bool SetDigitalIOInputThreshold(DigitalIoInputThreshold inputThreshold, out List<Problem> problems)
        {
            lock (_device.SyncLock)
            {
                // Both checks run before the device connection is validated, so a device without a
                // digital connector throws even when it is disconnected.
                if (_device?.Connectors == null)
                {
                    throw new ArgumentNullException("Connectors");
                }
                // Only the cached connector list is checked; the threshold is device-wide, so a
                // single digital connector is enough.
                if (!_device.Connectors.Any(connector => connector is QuantumXDigitalConnector))
                {
                    throw new ArgumentException("The device does not contain a digital connector!", "Connectors");
                }
            }

            lock (_device.SyncLock)
            {
                try
                {
                    _device.ValidateDeviceConnection();
                    problems = _device.ComManager.WriteDigitalIoInputThreshold(inputThreshold);
                }
                catch (Exception e)
                {
                    problems = new List<Problem>
                    {
                        new UnexpectedError(_device, e, SettingType.Device, "SetDigitalIOInputThreshold")
                    };
                }

                return !problems.HasError();
            }
        }
        /// <summary>
        /// Gets the digital IO input threshold.
        /// </summary>
        /// <returns>The supposed input threshold.</returns>
        /// <exception cref="ArgumentException">The device does not contain a digital connector!</exception>
        /// <exception cref="CommunicationFailedException">Getting Digital IO input threshold for device {GetUniqueID()} failed.</exception>
        public DigitalIoInputThreshold GetDigitalIOInputThreshold()
        {
            lock (_device.SyncLock)
            {
                if (_device?.Connectors == null)
                {
                    throw new ArgumentNullException("Connectors");
                }
                if (!_device.Connectors.Any(connector => connector is QuantumXDigitalConnector))
                {
                    throw new ArgumentException("The device does not contain a digital connector!", "Connectors");
                }
            }

            lock (_device.SyncLock)
            {
                try
                {
                    _device.ValidateDeviceConnection();
                    // Every failure, including a missing connection, is wrapped in
                    // CommunicationFailedException; no problem list is used here.
                    return _device.ComManager.ReadDigitalIoInputThreshold();
                }
                catch (Exception e)
                {
                    throw new CommunicationFailedException(
                        $"Getting Digital I/O input threshold for device {_device.GetUniqueID()} failed.", e);
                }
            }
        }
        /// <summary>
        /// Reboot the device.
        /// <para>NOTE: This method doesn't return errors (if any occur an exception is thrown).
        /// This is a known limitation which may be changed in the future.</para>
        /// </summary>
        /// <exception cref="CommunicationFailedException">Rebooting device {GetUniqueID()} failed.</exception>
        public void Reboot()
        {
            lock (_device.SyncLock)
            {
                // Called outside the try, so a connection failure escapes unwrapped instead of as
                // CommunicationFailedException.
                _device.ValidateDeviceConnection();
                try
                {
                    _device.ComManager.Reboot();
                    // Marked disconnected only after the reboot command succeeds; the caller has
                    // to reconnect after the device restarts.
                    _device.IsConnected = false;
                }
                catch (Exception e)
                {
                    throw new CommunicationFailedException(String.Format("Rebooting of device {0} failed.",
                        _device.GetUniqueID()), e);
                }
            }
        }
        /// <summary>
        /// Enables the LED-blinking of the device.
        /// </summary>
        /// <param name="ledBlinking">The state and color of the LED.</param>
        /// <exception cref="CommunicationFailedException">Enable blinking for device {GetUniqueID()} failed.</exception>
        [Obsolete("Please use common method Seldavik.Api.Common.Entities.Device.FlashLed(...) instead.", error: false)]
        public void EnableLedBlinking(LedBlinking ledBlinking = LedBlinking.Orange)
        {
            lock (_device.SyncLock)
            {
                // Outside the try, so connection failures are not wrapped in
                // CommunicationFailedException.
                _device.ValidateDeviceConnection();
                try
                {
                    _device.ComManager.FlashLed((LedFlashMode)ledBlinking);
                }
                catch (Exception e)
                {
                    throw new CommunicationFailedException(String.Format(
                        "Enable blinking for device {0} failed.", _device.GetUniqueID()), e);
                }
            }
        }
        /// <summary>
        /// Enables the LED-blinking of the specified connector.
        /// </summary>
        /// <param name="connector">The Connector.</param>
        /// <param name="ledBlinking">The state and color of the LED.</param>
        /// <exception cref="ArgumentNullException">The connector is null!</exception>
        /// <exception cref="UnknownConnectorException">The connector does not belong to this device!</exception>
        /// <exception cref="ArgumentException">The connector does not implement the interface IQuantumXConnector</exception>
        /// <exception cref="CommunicationFailedException">Enable blinking for device {GetUniqueID()}, connector position {number} failed.</exception>
        [Obsolete("Please use common method Seldavik.Api.Common.Entities.Device.FlashLed(...) instead.", error: false)]
        public void EnableLedBlinking(Connector connector, LedBlinking ledBlinking = LedBlinking.Orange)
        {
            lock (_device.SyncLock)
            {
                // The argument checks run while holding the device lock, unlike the other methods,
                // which check arguments before locking.
                if (connector == null)
                {
                    throw new ArgumentNullException("connector");
                }

                var connectorToUse = connector as IQuantumXConnector;
                if (connectorToUse == null)
                {
                    throw new ArgumentException("The connector does not implement the interface IQuantumXConnector");
                }

                if (!_device.IsConnectorPartOfDevice(connector))
                {
                    throw new UnknownConnectorException("The connector does not belong to this device!");
                }

                // Connection is checked only after the argument and ownership checks, so those
                // errors come first.
                _device.ValidateDeviceConnection();
                try
                {
                    _device.ComManager.FlashLed(connectorToUse, (LedFlashMode)ledBlinking);
                }
                catch (Exception e)
                {
                    throw new CommunicationFailedException(String.Format(
                        "Enable blinking for device {0}, connector position {1} failed.",
                        _device.GetUniqueID(), connectorToUse.Position), e);
                }
            }
        }
        /// <summary>
        /// Disables the LED-blinking of the device.
        /// </summary>
        [Obsolete("Please use common method Seldavik.Api.Common.Entities.Device.FlashLed(...) instead.", error: false)]
        public void DisableLedBlinking()
        {
            lock (_device.SyncLock)
            {
                _device.ValidateDeviceConnection();
                try
                {
                    // Turning the LED off goes through the same FlashLed call with
                    // LedFlashMode.Off.
                    _device.ComManager.FlashLed(LedFlashMode.Off);
                }
                catch (Exception e)
                {
                    throw new CommunicationFailedException(
                        $"Disable blinking for device {_device.GetUniqueID()} failed.", e);
                }
            }
        }
        /// <summary>
        /// Disables the LED-blinking of the specified connector.
        /// </summary>
        /// <param name="connector">The connector.</param>
        [Obsolete("Please use common method Seldavik.Api.Common.Entities.Device.FlashLed(...) instead.", error: false)]
        public void DisableLedBlinking(Connector connector)
        {
            lock (_device.SyncLock)
            {
                if (connector == null)
                {
                    throw new ArgumentNullException("connector");
                }

                var connectorToUse = connector as IQuantumXConnector;
                if (connectorToUse == null)
                {
                    throw new ArgumentException("The connector does not implement the interface IQuantumXConnector");
                }

                if (!_device.IsConnectorPartOfDevice(connector))
                {
                    throw new UnknownConnectorException("The connector does not belong to this device!");
                }

                _device.ValidateDeviceConnection();
                try
                {
                    _device.ComManager.FlashLed(connectorToUse, LedFlashMode.Off);
                }
                catch (Exception e)
                {
                    throw new CommunicationFailedException(
                        $"Disable blinking for device {_device.GetUniqueID()}, connector position {connectorToUse.Position} failed.",
                        e);
                }
            }
        }
        /// <summary>
        /// Gets the specific XmlView, which contains device information, that is not available
        /// in <see cref="Seldavik.Api.Common.Entities.Device.DeviceInfo"/>.
        /// </summary>
        /// <param name="view">The XmlView view.</param>
        /// <returns>The complete XmlView as string.</returns>
        /// <exception cref="CommunicationFailedException">Reading xml view {view} for device {GetUniqueID()} failed.</exception>
        public string GetXmlView(XmlViewType view)
        {
            lock (_device.SyncLock)
            {
                _device.ValidateDeviceConnection();
                try
                {
                    // Returns the raw view text exactly as the device sends it; nothing is parsed
                    // or cached here.
                    return _device.ComManager.ReadXmlView(view);
                }
                catch (Exception e)
                {
                    throw new CommunicationFailedException(String.Format(
                        "Reading xml view {0} for device {1} failed.", view.ToString(), _device.GetUniqueID()), e);
                }
            }
        }
        /// <summary>
        /// Assign the specific XmlView, which contains device information, that is not available
        /// in <see cref="Seldavik.Api.Common.Entities.Device.DeviceInfo"/>.
        /// <para>Note that every module must be assigned to a module slot. If any module is not
        /// assigned to a module slot then the device will be virtually disconnected because the
        /// driver cannot assure that the actual hardware setup equals the write access XmlView'.</para>
        /// </summary>
        /// <param name="xmlViewContent">The xmlViewContent.</param>
        /// <param name="view">The XmlView view to set. Use Xvm, Xvt, Xvs, Xvc or XvSlot only.</param>
        /// <param name="problems">List of issues that have occurred.</param>
        /// <returns><c>true</c> if no problems occurred, otherwise <c>false</c>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="xmlViewContent"/> is <c>null.</c></exception>
        public bool AssignXmlView(string xmlViewContent, XmlViewType view, out List<Problem> problems)
        {
            if (xmlViewContent == null)
            {
                throw new ArgumentNullException("xmlViewContent");
            }
            // Empty and whitespace-only content is rejected before any device access; only null
            // gives ArgumentNullException.
            if (String.IsNullOrWhiteSpace(xmlViewContent))
            {
                throw new ArgumentException("xmlViewContent must not be an empty string.");
            }
            
            lock (_device.SyncLock)
            {
                try
                {
                    _device.ValidateDeviceConnection();
                    // On success nothing cached here is refreshed.
                    problems = _device.ComManager.WriteXmlView(xmlViewContent, view);
                }
                catch (Exception e)
                {
                    problems = new List<Problem>
                    {
                        new UnexpectedError(_device, e, SettingType.Device, null)
                        {
                            // The message names the view, because no operation name is passed to
                            // the error.
                            OriginalMessage = String.Format("Error assigning the view {0}",
                                view.ToString())
                        }
                    };
                }
            }
            // Evaluated after the lock is released; problems is always assigned by then, either by
            // the write or by the catch block.
            return !problems.HasError();
        }

        /// <summary>
        /// Linear search for the first cached connector with the given position; entries that are
        /// not IQuantumXConnector are skipped.
        /// </summary>
        private bool TryFindConnectorIndex(int connectorPosition, out int connectorIndex)
        {
            var found = false;
            var index = 0;
            while (index < _device.Connectors.Count)
            {
                var quantumXConnector = _device.Connectors[index] as IQuantumXConnector;
                if (quantumXConnector != null && quantumXConnector.Position == connectorPosition)
                {
                    found = true;
                    break;
                }
                index += 1;
            }

            // When nothing is found the index equals Connectors.Count, so callers must use it only
            // when the result is true.
            connectorIndex = index;
            return found;
        }
    }
}
