/*
 * Brings a demanded FBG channel's detection range in line with the range the device actually
 * realized. The low and high wavelengths are checked separately. For each one that differs, a
 * ValueAdaptedWarning with both values is added to the caller's list, and then the demanded value
 * is overwritten with the realized one. Afterwards the demanded channel matches the device.
 */
using System.Collections.Generic;
using System.Globalization;
using global::Seldavik.Api.Common.Entities;
using global::Seldavik.Api.Common.Entities.Problems;
using global::Seldavik.Api.Common.Enums;
using global::Seldavik.Api.QuantumX.Channels;

namespace Seldavik.Api.QuantumX.Core.DataComparer
{
    internal static class DetectionRangeComparer
    {
        internal static void CompareAndTakeChanges(QuantumXFbgChannel demandedChannel, QuantumXFbgChannel realizedChannel, QuantumXDevice deviceForAddingProblems, List<Problem> problems)
        {
            // If either channel is missing there is nothing to compare, so neither the problem
            // list nor the demanded range changes.
            if (demandedChannel == null || realizedChannel == null) { return; }

            DetectionRange demandedDetectionRange = demandedChannel.DetectionRange;
            DetectionRange realizedDetectionRange = realizedChannel.DetectionRange;

            // Equals is an exact comparison, so any difference at all produces a warning and an
            // overwrite.
            if (demandedDetectionRange.WavelengthLow.Equals(realizedDetectionRange.WavelengthLow) == false)
            {
                // The warning is built before the overwrite so that it still holds the old
                // demanded value. Both values are formatted with the invariant culture, so the
                // text does not depend on the current culture.
                problems.Add(new ValueAdaptedWarning(deviceForAddingProblems, demandedChannel, SettingType.ChannelSetting, "WavelengthLow", demandedDetectionRange.WavelengthLow.ToString(CultureInfo.InvariantCulture), realizedDetectionRange.WavelengthLow.ToString(CultureInfo.InvariantCulture)));
                demandedDetectionRange.WavelengthLow = realizedDetectionRange.WavelengthLow;
            }

            if (demandedDetectionRange.WavelengthHigh.Equals(realizedDetectionRange.WavelengthHigh) == false)
            {
                problems.Add(new ValueAdaptedWarning(deviceForAddingProblems, demandedChannel, SettingType.ChannelSetting, "WavelengthHigh", demandedDetectionRange.WavelengthHigh.ToString(CultureInfo.InvariantCulture), realizedDetectionRange.WavelengthHigh.ToString(CultureInfo.InvariantCulture)));
                demandedDetectionRange.WavelengthHigh = realizedDetectionRange.WavelengthHigh;
            }
        }
    }
}
