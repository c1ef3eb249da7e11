/*
 * Registration state requests: change point number, stop, or start, numbered 0 to 2.
 */
namespace Telbetor.Devices.Products.Communication.PQM.Enums;

public enum RegistrationStateEnum
{
	ChangePointNumber,
	StopRegistration,
	StartRegistartion
}
