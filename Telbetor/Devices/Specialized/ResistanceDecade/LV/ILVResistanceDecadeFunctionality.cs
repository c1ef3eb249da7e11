/*
 * A resistance and a current limit are set by ref, together with either a resistor type or a 2-,
 * 3- or 4-wire choice; Precision and Wire2p are 0, so they are the defaults.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.LV
{
    public enum ResistorType
    {
        Precision = 0,
        Power = 1
    }

    public enum WireType
    {
        Wire2p = 0,
        Wire3p = 1,
        Wire4p = 2
    }

    public interface ILVResistanceDecadeFunctionality
	{
		void SetResistance(ref double resistance, ref double imax , ResistorType resistorType);
		void SetResistance(ref double resistance, ref double imax, WireType wire);
		void UnsetResistance();
	}
}
