namespace Telbetor.Enums;

/// <summary>
/// Run arguments of the application (ApplicationInstance.RunArguments).
/// </summary>
public enum SessionTypesArguments
{
    Supervisor,
    InternetAccess,
    OfflineAccess,
    LinkAntenna2Access
}
