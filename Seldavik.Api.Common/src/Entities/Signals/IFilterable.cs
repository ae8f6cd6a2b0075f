/*
 * Lets an implementer expose its selected Filter as a property that can be read and replaced.
 */
using Seldavik.Api.Common.Entities.Filters;

namespace Seldavik.Api.Common.Entities.Signals
{
    public interface IFilterable
    {
        Filter SelectedFilter { get; set; }
    }
}
