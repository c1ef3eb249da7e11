/*
 * Configuration frame revisions 1 to 9, skipping 4; NotDefined is int.MaxValue.
 */
namespace Telbetor.Devices.Products.Communication.PQM.Enums;

public enum ConfigurationFrameRevisionEnum
{
	Revision1 = 1,
	Revision2,
	Revision3,
	Revision5 = 5,
	Revision6,
	Revision7,
	Revision8,
	Revision9,
	NotDefined = int.MaxValue
}
