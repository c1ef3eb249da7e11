/*
 * Status values for a session and connection check; NotConnected is -1.
 */
namespace Telbetor.CommonPrototypes
{
    public enum CheckingDielectricStrengthTypeEnum { NotConnected = -1, SessionDoesntExist = 0, SessionExist = 1, RequiredLogin = 2, NetworkFailure = 3 };
}
