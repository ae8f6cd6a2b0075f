using System;
using System.Collections.Generic;

namespace Seldavik.Api.Common.Entities.Signals
{
    /// <summary>
    /// Contains digital data for all signals of a specific group of a DigitalInput or DigitalOutput channel.
    /// </summary>
    public class DigitalCompressedGroupSignal : DigitalSignal
    {
        /// <summary>
        /// Creates a new instance of <see cref="DigitalCompressedGroupSignal"/>.
        /// </summary>
        /// <param name="compressedDigitalSignals">digital compressed signal for every digital bit of group, member of this group</param>
        public DigitalCompressedGroupSignal(int groupNo, List<DigitalCompressedSignal> compressedDigitalSignals)
        {
            // An empty list is allowed; it yields a group with default properties.
            if (compressedDigitalSignals == null)
            {
                throw new ArgumentNullException("compressedDigitalSignals");
            }
            Group = groupNo;
            DigitalCompressedSignals = compressedDigitalSignals;

            Name = string.Format("Digital compressed group signal for group {0}", Group);

            if (DigitalCompressedSignals.Count > 0)
            {
                // The first member sets the shared settings, and every member must match them.
                var someSignal = DigitalCompressedSignals[0];

                IsMeasurable = someSignal.IsMeasurable;
                SynchronousMode = someSignal.SynchronousMode;
                // Uses Equals so the floating-point rate is compared exactly, the same as ==,
                // except that it also treats NaN as equal to NaN.
                SampleRate = someSignal.SampleRate;

                foreach (var signal in DigitalCompressedSignals)
                {
                    if (signal.IsMeasurable != IsMeasurable)
                    {
                        throw new ArgumentException("DigitalCompressedGroupSignal contains at least one DigitalCompressedSignal with a different value in property 'IsMeasurable'");
                    }
                    if (signal.SynchronousMode != SynchronousMode)
                    {
                        throw new ArgumentException("DigitalCompressedGroupSignal contains at least one DigitalCompressedSignal with a different value in property 'SynchronMode'");
                    }
                    if (!signal.SampleRate.Equals(SampleRate))
                    {
                        throw new ArgumentException("DigitalCompressedGroupSignal contains at least one DigitalCompressedSignal with a different value in property 'SampleRate'");
                    }
                }
            }
        }

        /// <summary>
        /// ID of the measuring group.
        /// </summary>
        public int Group { get; set; }

        /// <summary>
        /// digital compressed signal for each digital bit of group
        /// </summary>
        public List<DigitalCompressedSignal> DigitalCompressedSignals { get; set; }

        /// <summary>
        /// Would usually return the associated channel's name. NOTE: This can not be done here since the parent of the signal is an abstract generic type.
        /// <remarks>On the other hand, channel name may change after the signal structure has been initialized.</remarks>
        /// </summary>
        /// <returns>The channel name of the first DigitalCompressedSignal or an empty string if there are no DigitalCompressedSignals in the collection.</returns>
        public override string GetUniqueID()
        {
            if (DigitalCompressedSignals == null || DigitalCompressedSignals.Count == 0)
            {
                // An empty group has no channel to name, so it returns an empty ID instead of
                // throwing.
                return string.Empty;
            }

            return DigitalCompressedSignals[0].GetUniqueID();
        }
    }
}
