/*
 * Parametrization busy state; the aliases call 0 inactive and 1 active.
 */
namespace Seldavik.Api.Common.Enums
{
    public enum ConnectorParamBusyValueType
    {
        NotSupported = -1, NotBusy = 0, Busy = 1,
        ParametrizationIsNotActive = NotBusy, ParametrizationIsActive = Busy        
    }
}
