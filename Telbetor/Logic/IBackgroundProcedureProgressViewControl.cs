namespace Telbetor.Logic;

/// <summary>
/// A view that shows the messages of a running background procedure.
/// </summary>
public interface IBackgroundProcedureProgressViewControl
{
    void SetMessage(string message);
}
