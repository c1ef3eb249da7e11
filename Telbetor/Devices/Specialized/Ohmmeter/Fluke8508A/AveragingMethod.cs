using Telbetor.Devices.Specialized.Ohmmeter.Fluke8508A.Enum;

namespace Telbetor.Devices.Specialized.Ohmmeter.Fluke8508A
{
    /// <summary>
    /// Averaging codes passed to Fluke8508ASerialCommunication.SetAveragingMethod: NONE switches
    /// averaging off, RUA averages over the block size set before it.
    /// </summary>
    public static class AveragingMethod
    {
        public const byte NONE = (byte)Fluke8508AAveragingEnum.OFF;
        public const byte RUA = (byte)Fluke8508AAveragingEnum.BLOC_N;
    }
}
