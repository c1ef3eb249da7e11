/*
 * Declares per-channel generator settings, each addressed by an int source, with enums for
 * waveform shape, output impedance and amplitude unit.
 */
namespace Telbetor.Devices.Specialized.FunctionGenerator
{
    public interface IFunctionGeneratorFunctionality
    {
        void SetFrequency(int source, double frequency);
        void SetAplitude(int source, double amplitude);
        void SetOffset(int source, double offset);
        void SetFunctionShape(int source, Shapes shape);
        void SetChannelEnable(int source, bool enable);
        void SetImpedance(int source, Impedances impedance);
        void SetUnit(int source, GeneratorUnits units);
    }

    /// <summary>
    /// Members have no explicit values, so they count from SINusoid at 0 to HAVersine at 11, and
    /// reordering them changes any stored number.
    /// </summary>
    public enum Shapes
    {
        SINusoid,
        SQUare,
        PULSe,
        RAMP,
        PRNoise,
        DC,
        SINC,
        GAUSsian,
        LORentz,
        ERISq,
        EDECay,
        HAVersine,
    }

    public enum Impedances
    {
        INFinity = 0,
        MINimum = 1,
        MAXimum = 2,
    }

    public enum GeneratorUnits
    {
        VPP = 0,
        VRMS = 1,
        DBM = 2,
    }
}
