/*
 * State codes for a single acquired value, with explicit values 0 to 3.
 */
namespace SELDAVIK.QuantumX
{
    public enum eDAQValueState
    {
        OK = 0,
        NOK = 1,
        PosOVR = 2,
        NegOVR = 3
    }
}
