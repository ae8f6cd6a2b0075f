/*
 * Extends the common Zero entity with one settable boolean inhibit flag.
 */
using Seldavik.Api.Common.Entities;

namespace Seldavik.Api.QuantumX
{
    public class QuantumXZero : Zero
    {
        public bool IsInhibited { get; set; }
    }
}
