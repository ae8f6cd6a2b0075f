/*
 * Reconciles a demanded signal's filter with the filter the device realized for the same signal.
 * There is one overload for analog-in, one for FBG and one for analog-out signals, and all three
 * follow the same steps. Each finds the realized signal with the same unique ID, then compares the
 * two filters. If the filter types match, only a differing frequency is copied over. If the types
 * differ, the whole realized filter replaces the demanded one. Each change adds a
 * ValueAdaptedWarning to the caller's list.
 */
using System.Collections.Generic;
using System.Linq;
using global::Seldavik.Api.Common.Entities;
using global::Seldavik.Api.Common.Entities.Problems;
using global::Seldavik.Api.Common.Enums;
using global::Seldavik.Api.QuantumX.Channels;
using global::Seldavik.Api.QuantumX.Signals;

namespace Seldavik.Api.QuantumX.Core.DataComparer
{
    internal static class FilterComparer
    {
        internal static void CompareAndTakeChanges(QuantumXAnalogInSignal demandedSignal, QuantumXAnalogInChannel realizedChannel, QuantumXDevice deviceForAddingProblems, List<Problem> problems)
        {
            // A null signal or channel makes the call a no-op.
            if (demandedSignal == null || realizedChannel == null) { return; }

            // The realized counterpart is the first signal on the realized channel with a matching
            // unique ID. If no signal matches, or the match is not a QuantumXAnalogInSignal, the
            // as-cast yields null and nothing is compared.
            var changedSignal = realizedChannel.Signals.Where(s => s.GetUniqueID() == demandedSignal.GetUniqueID()).FirstOrDefault() as QuantumXAnalogInSignal;

            if (changedSignal != null)
            {
                var demandedFilter = demandedSignal.SelectedFilter;
                var changedFilter = changedSignal.SelectedFilter;

                // Filters are compared by runtime type. Frequencies are compared only when both
                // filters are the same kind of filter.
                if (demandedFilter.GetType() == changedFilter.GetType())
                {
                    if (demandedFilter.Frequency.Equals(changedFilter.Frequency) == false)
                    {
                        // The frequencies are formatted with parameterless ToString. This differs
                        // from the invariant-culture formatting in DetectionRangeComparer.
                        problems.Add(new ValueAdaptedWarning(deviceForAddingProblems, demandedSignal, SettingType.FilterSetting, "Frequency", demandedFilter.Frequency.ToString(), changedFilter.Frequency.ToString()));
                        // Only the frequency is taken over; the demanded signal keeps its own
                        // filter object.
                        demandedSignal.SelectedFilter.Frequency = changedFilter.Frequency;
                    }
                }
                else
                {
                    // The FilterType warning records the simple class names of both filters.
                    problems.Add(new ValueAdaptedWarning(deviceForAddingProblems, demandedSignal, SettingType.FilterSetting, "FilterType", demandedFilter.GetType().Name, changedFilter.GetType().Name));
                    // The realized filter is assigned in place of the demanded one, so its
                    // frequency comes along with it.
                    demandedSignal.SelectedFilter = changedFilter;
                }
            }
        }

        /// <summary>
        /// Same steps as the analog-in overload, applied to FBG signals on an FBG channel. A
        /// matching signal that is not a QuantumXFbgSignal counts as no match.
        /// </summary>
        internal static void CompareAndTakeChanges(QuantumXFbgSignal demandedSignal, QuantumXFbgChannel realizedChannel, QuantumXDevice deviceForAddingProblems, List<Problem> problems)
        {
            if (demandedSignal == null || realizedChannel == null) { return; }

            var changedSignal = realizedChannel.Signals.Where(s => s.GetUniqueID() == demandedSignal.GetUniqueID()).FirstOrDefault() as QuantumXFbgSignal;

            if (changedSignal != null)
            {
                var demandedFilter = demandedSignal.SelectedFilter;
                var changedFilter = changedSignal.SelectedFilter;

                if (demandedFilter.GetType() == changedFilter.GetType())
                {
                    if (demandedFilter.Frequency.Equals(changedFilter.Frequency) == false)
                    {
                        problems.Add(new ValueAdaptedWarning(deviceForAddingProblems, demandedSignal, SettingType.FilterSetting, "Frequency", demandedFilter.Frequency.ToString(), changedFilter.Frequency.ToString()));
                        demandedSignal.SelectedFilter.Frequency = changedFilter.Frequency;
                    }
                }
                else
                {
                    problems.Add(new ValueAdaptedWarning(deviceForAddingProblems, demandedSignal, SettingType.FilterSetting, "FilterType", demandedFilter.GetType().Name, changedFilter.GetType().Name));
                    demandedSignal.SelectedFilter = changedFilter;
                }
            }
        }

        /// <summary>
        /// Same steps as the analog-in overload, applied to analog-out signals on an analog-out
        /// channel.
        /// </summary>
        internal static void CompareAndTakeChanges(QuantumXAnalogOutSignal demandedSignal, QuantumXAnalogOutChannel realizedChannel, QuantumXDevice deviceForAddingProblems, List<Problem> problems)
        {
            if (demandedSignal == null || realizedChannel == null) { return; }

            var changedSignal = realizedChannel.Signals.Where(s => s.GetUniqueID() == demandedSignal.GetUniqueID()).FirstOrDefault() as QuantumXAnalogOutSignal;

            if (changedSignal != null)
            {
                var demandedFilter = demandedSignal.SelectedFilter;
                var changedFilter = changedSignal.SelectedFilter;

                if (demandedFilter.GetType() == changedFilter.GetType())
                {
                    if (demandedFilter.Frequency.Equals(changedFilter.Frequency) == false)
                    {
                        problems.Add(new ValueAdaptedWarning(deviceForAddingProblems, demandedSignal, SettingType.FilterSetting, "Frequency", demandedFilter.Frequency.ToString(), changedFilter.Frequency.ToString()));
                        demandedSignal.SelectedFilter.Frequency = changedFilter.Frequency;
                    }
                }
                else
                {
                    problems.Add(new ValueAdaptedWarning(deviceForAddingProblems, demandedSignal, SettingType.FilterSetting, "FilterType", demandedFilter.GetType().Name, changedFilter.GetType().Name));
                    demandedSignal.SelectedFilter = changedFilter;
                }
            }
        }
    }
}
