namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>The types of amplifiers that exist within the mgc plus range.</summary>
    public enum AmplifierType
    {
        //all the ids must match the enum ids in MX-API for MGCplus Firmware!!
        //except for the unknown type cause MX-API doesn't have one

        /// <summary>Unknown amplifier</summary>
        Unknown = -1,

        /// <summary>ML30B, ML30C</summary>
        ML30 = 5000,
        /// <summary>ML50B, ML50C</summary>
        ML50 = 5001,
        /// <summary>ML01B, ML01C</summary>
        ML01 = 5002,
        /// <summary>ML55B</summary>
        ML55 = 5003,
        /// <summary>ML60B, ML60C</summary>
        ML60 = 5004,
        /// <summary>ML35B, ML35C</summary>
        ML35 = 5005,
        /// <summary>ML10B, ML10C</summary>
        ML10 = 5006,
        /// <summary>ML51B, ML51C</summary>
        ML51 = 5007,
        /// <summary>ML55S6B, ML55S6C</summary>
        ML55S6 = 5008,
        /// <summary>ML38B, ML38C, Upgrade</summary>
        ML38 = 5009,
        /// <summary>ML85B</summary>
        ML85_3 = 5010,
        /// <summary>ML85B</summary>
        ML85_1 = 5011,
        /// <summary>ML70B, ML70C</summary>
        ML70 = 5012,
        /// <summary>ML71B</summary>
        ML71 = 5013,
        /// <summary>ML77B, ML77C</summary>
        ML77 = 5014,
        /// <summary>ML801B, ML801C</summary>
        ML801 = 5015,
        /// <summary>ML78B, ML78C</summary>
        ML78 = 5016,
        /// <summary>ML71S6</summary>
        ML71S6 = 5017,
        /// <summary>ML460B</summary>
        ML460 = 5018,
        /// <summary>ML74B</summary>
        ML74 = 5019,
        /// <summary>ML455B</summary >
        ML455 = 5020,
    }
}
