/*
 * Device roles, where the top bit marks a device that is reached through a router.
 */
namespace SELDAVIK.QuantumX 
{
    using SELDAVIK.DeviceComponents;


    public enum eDeviceTypes : uint
    {
        UNKNOWN = 0x00000000,
        ROUTER = 0x00000001,
        LEAF = 0x00000002,

        // Encoded modes, only use masked value!
        ROUTER_VIAROUTER = 0x80000000 + ROUTER,
        /// <summary>
        /// 0x80000000 + LEAF gives 0x80000002, and masking off the top bit gives LEAF again.
        /// </summary>
        LEAF_VIAROUTER = 0x80000000 + LEAF
    }
}
