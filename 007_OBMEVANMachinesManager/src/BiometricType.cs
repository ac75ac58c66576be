/*
 * Lists the biometric methods, with Simple as the first member.
 */
namespace OBMEVAN.MachinesManager
{
    public enum BiometricType
    {
        Simple,
        FingerPrint,
        Face,
        Voice,
        Iris,
        Retina,
        PalmPrint,
        FingerVein,
        PalmVein
    }

   
}
