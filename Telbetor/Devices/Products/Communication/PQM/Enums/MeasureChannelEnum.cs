/*
 * Measurement channels from 0: four voltages, four currents, battery, then four transient
 * channels.
 */
namespace Telbetor.Devices.Products.Communication.PQM.Enums;

public enum MeasureChannelEnum
{
	VoltageL1,
	VoltageL2,
	VoltageL3,
	VoltageNPe,
	CurrentL1,
	CurrentL2,
	CurrentL3,
	CurrentN,
	Batt,
	TransientsL1Pe,
	TransientsL2Pe,
	TransientsL3Pe,
	TransientsNPe
}
