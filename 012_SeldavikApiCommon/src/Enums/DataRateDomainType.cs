namespace Seldavik.Api.Common.Enums
{
    public enum DataRateDomainType
    {
        /// <summary>
        /// Value one is not defined; stored numbers must stay as listed.
        /// </summary>
        Classic = 0, Decimal = 2, Binary = 3
    }
}
