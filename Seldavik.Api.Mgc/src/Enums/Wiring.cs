namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>
    /// "See ""MGC plus – Enumerations"""
    /// </summary>
    internal enum Wiring
    {
        /// <summary>
        /// "3L (2750101)"
        /// </summary>
        Wiring3L = 25,

        /// <summary>
        /// 2 (4-wire or 6-wire depending on channel type, where 6-wire connection may
        /// need external connection of sensor sense wires)
        /// </summary>
        Wiring4L = 26
    }
}
