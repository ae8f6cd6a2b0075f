namespace Seldavik.Api.Common.Enums
{
    public enum DataRateDomainType
    {
        /// <summary>
        /// Value one is not defined; stored numbers must stay as listed.
        /// </summary>
        Classic = 0, Decimal = 2, Binary = 3,
        V1 = Classic, CanoPus = Classic, Decimal_V1 = Decimal, QuantumX_Max = Decimal, V2 = Binary, QuantumX_MX840B_e = Binary,
        /// <summary>
        /// Values arrive as the device streams them, without a rate domain of their own.
        /// </summary>
        Realtime = 4
    }
}
