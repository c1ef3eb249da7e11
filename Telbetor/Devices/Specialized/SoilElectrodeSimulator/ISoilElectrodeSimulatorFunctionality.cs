/*
 * Each electrode pair is set with a resistance value and a bool state, one pair at a time or both
 * at once; DisconnectAllElectrodes takes no arguments.
 */
namespace Telbetor.Devices.Specialized.SoilElectrodeSimulator
{
	public interface ISoilElectrodeSimulatorFunctionality
	{
		void SetElectrodeE_ES(ResistanceElectrodeE_ES resistance, bool state);
		void SetElectrodeH_S(ResistanceElectrodeH_S resistance, bool state);
		void SetElectrodes(ResistanceElectrodeH_S resistanceHS, ResistanceElectrodeE_ES resistanceEES, bool state);
		void DisconnectAllElectrodes();
	}
}
