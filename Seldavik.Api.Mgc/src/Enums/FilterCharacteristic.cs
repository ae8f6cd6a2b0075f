namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>
    /// the available options for the analogout signal filtering
    /// </summary>
    internal enum FilterCharacteristic
    {
        /// <summary>Filter off</summary>
        NoFilter = 140,

        /// <summary>Butterworth Characteristic</summary>
        Butterworth = 141,

        /// <summary>Bessel Characteristic</summary>
        Bessel = 142
    }
}
