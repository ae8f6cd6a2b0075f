namespace Seldavik.Api.Mgc.Enums
{
    /// <summary>
    /// The connection boards (AP..) an MGCplus amplifier reports; the reply names the board.
    /// </summary>
    public enum ConnectionBoardType
    {
        /// <summary>The reply named no known board (a failed parse yields 0).</summary>
        Unknown = 0,

        /// <summary>No connection board at this position.</summary>
        NoAP = 1,

        /// <summary>AP75: digital inputs and outputs, two analog outputs.</summary>
        AP75 = 2,

        /// <summary>AP78: analog outputs.</summary>
        AP78 = 3
    }
}
