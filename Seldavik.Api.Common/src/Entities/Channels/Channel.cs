using System.Collections.Generic;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.Common.Entities.Channels
{
    /// <summary>
    /// Common class for all analog and digital channels.
    /// </summary>
    public abstract class Channel
    {
        /// <summary>
        /// Every channel starts with an empty, non-null signal list, so callers can add signals
        /// without a null check.
        /// </summary>
        public Channel()
        {
            Signals = new List<Signal>();
        }

        /// <summary>
        /// Name of channel as displayed in CatmanEasy
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Signals that belong to the channel
        /// </summary>
        [IgnoreInTms]
        public List<Signal> Signals { get; set; }

        /// <summary>
        /// Signal TEDS usage.
        /// </summary>
        public virtual TedsUsageMode TedsUsageMode
        {
            // Channels without TEDS support report NotSupported; subclasses that support TEDS
            // override both accessors.
            get { return TedsUsageMode.NotSupported; }
            // Writes are ignored so that loading a configuration that sets this value does not
            // fail on channels without TEDS.
            set { }
        }

        /// <summary>
        /// A unique identifier for the channel
        /// </summary>
        /// <remarks>
        /// Even after save and reload of TMS file, channel unique ID should be the same.
        /// NOTE:Usually it is channel name.
        /// </remarks>
        public abstract string GetUniqueID();
    }
}
