using System;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Logging;
using System.Collections.Generic;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Mgc.Enums;

namespace Seldavik.Api.Mgc
{
    /// <summary>
    /// Holds the values of an indication scaling.
    /// </summary>
    public class MgcIndicationScalingValues
    {
        /// <summary>
        /// Input range of the indication scaling.
        /// </summary>
        public double InputRange
        {
            get; set;
        }

        /// <summary>
        /// Zero point of the indication scaling.
        /// </summary>
        public double ZeroPoint
        {
            get; set;
        }
    }

    /// <summary>
    /// Class extends MGC API with additional functionality to deal with specific things.
    /// </summary>
    public class MgcAdditionalFeatures
    {
        /// <summary>
        /// Every call below locks the device's SyncLock, so these features serialise with other
        /// users of the same device and its communication manager.
        /// </summary>
        private MgcDevice _mgcDevice;
        /// <summary>
        /// Creates the additional features for the given device.
        /// </summary>
        /// <param name="mgcDevice"></param>
        public MgcAdditionalFeatures(MgcDevice mgcDevice)
        {
            // Checked once here, so every method below may use _mgcDevice without a null test.
            if (mgcDevice == null)
            {
                throw new ArgumentNullException("mgcDevice");
            }

            _mgcDevice = mgcDevice;
        }

        /// <summary>
        /// Sends a direct access command to the MGC and waits for a reply.
        /// </summary>
        public string SendCommand(string directAccessCommand)
        {
            // The null check sits inside the lock and try, but the catch only rethrows, so callers
            // still receive the ArgumentNullException unchanged.
            lock (_mgcDevice.SyncLock)
            {
                try
                {
                    if (directAccessCommand == null)
                    {
                        throw new ArgumentNullException("directAccessCommand");
                    }
                    return _mgcDevice._comManager.SendMessage(directAccessCommand);
                }
                catch (Exception)
                {
                    // The bare throw keeps the original stack trace; the catch blocks here add no
                    // handling.
                    throw;
                }
            }
        }

        /// <summary>
        /// Sends a direct access command to the MGC without waiting for a reply.
        /// </summary>
        public void SendCommandWithoutReply(string directAccessCommand)
        {
            // No reply is read here, so a reply the device still sends stays pending until
            // ReceiveReply or the next exchange under this lock takes it.
            lock (_mgcDevice.SyncLock)
            {
                try
                {
                    if (directAccessCommand == null)
                    {
                        throw new ArgumentNullException("directAccessCommand");
                    }
                    _mgcDevice._comManager.SendMessageWithoutReply(directAccessCommand);
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Receives a reply from the MGC.
        /// </summary>
        public string ReceiveReply()
        {
            // Pairs with SendCommandWithoutReply; each call is locked on its own, so another
            // thread can still send between the send and this receive.
            lock (_mgcDevice.SyncLock)
            {
                try
                {
                    return _mgcDevice._comManager.ReceiveReply();
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the current mgc device status immediately. Doesn't check if background connection status thread is enabled.
        /// </summary>
        public MgcDeviceStatus GetDeviceStatus()
        {
            // Goes straight to the communication manager while holding the device lock, so it
            // waits for any command already in progress.
            lock (_mgcDevice.SyncLock)
            {
                try
                {
                    return _mgcDevice._comManager.GetDeviceStatus();
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Assigns a sync mode
        /// </summary>
        public void SetSyncMode(SyncModeType syncMode)
        {
            lock (_mgcDevice.SyncLock)
            {
                try
                {
                    _mgcDevice._comManager.AssignSyncMode(syncMode);
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Sets the format of the time channel through the same locked path as the sync mode.
        /// </summary>
        public void SetTimeChannelFormat(TimeChannelType timeChannelType)
        {
            lock (_mgcDevice.SyncLock)
            {
                try
                {
                    _mgcDevice._comManager.SetTimeChannelFormat(timeChannelType);
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the minimum value of a signal since the last measurement started.
        /// </summary>
        private double GetMinValue(Signal signal)
        {
            lock (_mgcDevice.SyncLock)
            {
                try
                {
                    if (signal == null)
                    {
                        throw new ArgumentNullException("signal");
                    }
                    // Signals from another device are refused before any slot or position lookup,
                    // because those lookups only make sense for this device's signals.
                    if (!(_mgcDevice.IsSignalPartOfDevice(signal)))
                    {
                        throw new UnknownSignalException("Signal does not belong to current device!");
                    }
                    // The device addresses a channel by slot and position, so the signal is turned
                    // into that pair just before the query.
                    return _mgcDevice._comManager.GetMinValue(_mgcDevice.GetSlotNumberOfSignal(signal), _mgcDevice.GetPositionNumberOfSignal(signal));
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the maximum value of a signal since the last measurement started.
        /// </summary>
        private double GetMaxValue(Signal signal)
        {
            lock (_mgcDevice.SyncLock)
            {
                try
                {
                    if (signal == null)
                    {
                        throw new ArgumentNullException("signal");
                    }
                    if (!(_mgcDevice.IsSignalPartOfDevice(signal)))
                    {
                        throw new UnknownSignalException("Signal does not belong to current device!");
                    }
                    return _mgcDevice._comManager.GetMaxValue(_mgcDevice.GetSlotNumberOfSignal(signal), _mgcDevice.GetPositionNumberOfSignal(signal));
                }
                catch (Exception)
                {   
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the peak-to-peak value of a signal since the last measurement started.
        /// </summary>
        private double GetPeakToPeakValue(Signal signal)
        {
            lock (_mgcDevice.SyncLock)
            {
                try
                {
                    if (signal == null)
                    {
                        throw new ArgumentNullException("signal");
                    }
                    if (!(_mgcDevice.IsSignalPartOfDevice(signal)))
                    {
                        throw new UnknownSignalException("Signal does not belong to current device!");
                    }
                    return _mgcDevice._comManager.GetPeakToPeakValue(_mgcDevice.GetSlotNumberOfSignal(signal), _mgcDevice.GetPositionNumberOfSignal(signal));
                }
                catch (Exception)
                {   
                    throw;
                }
            }
        }

        /// <summary>
        /// Clears the peak values of the given signal.
        /// </summary>
        private void ClearPeakValues(Signal signal, bool clearMin, bool clearMax, bool clearPeakToPeak)
        {
            lock (_mgcDevice.SyncLock)
            {
                try
                {
                    if (signal == null)
                    {
                        throw new ArgumentNullException("signal");
                    }
                    if (!(_mgcDevice.IsSignalPartOfDevice(signal)))
                    {
                        throw new UnknownSignalException("Signal does not belong to current device!");
                    }
                    // Each flag chooses one kind of peak to clear; with all three false, the
                    // command is still sent.
                    _mgcDevice._comManager.ClearPeakValue(_mgcDevice.GetSlotNumberOfSignal(signal), _mgcDevice.GetPositionNumberOfSignal(signal), clearMin, clearMax, clearPeakToPeak);
                }
                catch (Exception)
                {   
                    throw;
                }
            }
        }

        /// <summary>
        /// Sets the peak values of the given signal to be held.
        /// </summary>
        private void HoldPeakValues(Signal signal, bool holdMin, bool holdMax, bool holdPeakToPeak)
        {
            lock (_mgcDevice.SyncLock)
            {
                try
                {
                    if (signal == null)
                    {
                        throw new ArgumentNullException("signal");
                    }
                    if (!(_mgcDevice.IsSignalPartOfDevice(signal)))
                    {
                        throw new UnknownSignalException("Signal does not belong to current device!");
                    }
                    // Works like ClearPeakValues, but holds the chosen peak values rather than
                    // resetting them.
                    _mgcDevice._comManager.HoldPeakValue(_mgcDevice.GetSlotNumberOfSignal(signal), _mgcDevice.GetPositionNumberOfSignal(signal), holdMin, holdMax, holdPeakToPeak);
                }
                catch (Exception)
                {   
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the digital out bit mask from the MGC.
        /// </summary>
        private UInt16 GetDigitalOutBitMask()
        {
            lock (_mgcDevice.SyncLock)
            {
                try
                {
                    // UInt16 holds one bit per digital output, so at most 16 outputs fit in the
                    // mask.
                    return _mgcDevice._comManager.GetDigitalOutBitMask();
                }
                catch (Exception)
                {   
                    throw;
                }
            }
        }

        private bool LoadParameterSet(int parameterSetNumber)
        {
            lock (_mgcDevice.SyncLock)
            {
                try
                {
                    // The load result is not trusted by itself; the active set number is read back
                    // afterwards under the same lock.
                    _mgcDevice._comManager.LoadParameterSet(parameterSetNumber);
                    // False means the device accepted the command but another set is active, for
                    // example a set number the device does not have.
                    if(_mgcDevice._comManager.GetCurrentParameterSetNumber() != parameterSetNumber)
                    {
                        return false;
                    }
                    return true;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        private int GetCurrentParameterSetNumber()
        {
            lock (_mgcDevice.SyncLock)
            {
                try
                {
                    return _mgcDevice._comManager.GetCurrentParameterSetNumber();
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Activates the TEDS at the given connector, but does not execute the TEDS learning procedure. I.e. the TEDS specification data will be unknown.
        /// When switching an amplifier channel from the current unit to another unit this function should also be called.
        /// </summary>
        [Obsolete("Please use the common device function AssignTEDS() instead.")]
        private bool ActivateTEDS(Connector connectorAtWhichToActivateTEDS)
        {
            // The problems list is filled by ActivateTeds and then dropped; callers learn only the
            // bool result.
            List<Common.Entities.Problems.Problem> problems = null;
            return this._mgcDevice.ActivateTeds(connectorAtWhichToActivateTEDS, out problems);
        }
    }
}
