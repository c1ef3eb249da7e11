namespace Telbetor.ComponentModel;

/// <summary>
/// Work run in the background; the returned object is the run's result.
/// </summary>
public delegate object BackgroundProcedure();

/// <summary>
/// Work run in the background that reports its progress through the worker.
/// </summary>
public delegate object BackgroundProcedureWithProgress(System.ComponentModel.BackgroundWorker worker);

/// <summary>
/// Runs background procedures while showing a message or the messages of a messenger.
/// </summary>
public interface IBackgroundProcedureController
{
    void Run(BackgroundProcedure backgroundProcedure, string message);

    void Run(BackgroundProcedure backgroundProcedure, BackgroundProcedureMessenger messenger);

    void RunWithProgress(BackgroundProcedureWithProgress backgroundProcedure, string message);

    void RunWithProgress(BackgroundProcedureWithProgress backgroundProcedure, BackgroundProcedureMessenger messenger);
}

/// <summary>
/// The message set on a BackgroundProcedureMessenger.
/// </summary>
public class MessageSetEventArgs : EventArgs
{
    public string Message { get; set; }
}
