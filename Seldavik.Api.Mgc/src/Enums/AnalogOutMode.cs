namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>
    /// the analog output modes
    /// </summary>
    public enum AnalogOutMode
    {
        /// <summary>fixed 0v</summary>
        Fixed0V = 1908,

        /// <summary>Adjustable</summary>
        Adjustable = 1909,

        /// <summary>linked to signal</summary>
        LinkedToSignal = 1910,

        /// <summary>linked to function generator 1</summary>
        LinkedToFunctionGenerator1 = 1911,

        /// <summary>linked to function generator 2</summary>
        LinkedToFunctionGenerator2 = 1912,

        /// <summary>linked to function generator 3</summary>
        LinkedToFunctionGenerator3 = 1913,

        /// <summary>linked to function generator 4</summary>
        LinkedToFunctionGenerator4 = 1914,

        /// <summary>linked to function generator 5</summary>
        LinkedToFunctionGenerator5 = 1915,

        /// <summary>linked to function generator 6</summary>
        LinkedToFunctionGenerator6 = 1916,

        /// <summary>linked to function generator 7</summary>
        LinkedToFunctionGenerator7 = 1917,

        /// <summary>linked to function generator 8</summary>
        LinkedToFunctionGenerator8 = 1918,

        /// <summary>linked to function generator 9</summary>
        LinkedToFunctionGenerator9 = 1919,

        /// <summary>linked to function generator 10</summary>
        LinkedToFunctionGenerator10 = 1920
    }
}
