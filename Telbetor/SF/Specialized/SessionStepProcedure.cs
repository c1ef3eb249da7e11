namespace Telbetor.SF.Specialized;

/// <summary>
/// The delegate that will be invoked to handle the current check step procedure. If the user will decide to terminate the procedure the return value is true.
/// </summary>
/// <param name="currentSessionStep">The currently processed TestSession step.</param>
/// <returns></returns>
   public delegate bool SessionStepProcedure(SessionStep currentSessionStep);

/// <summary>
/// The delegate that will be invoked to handle assigning of allowable measurement ranges.
/// </summary>
/// <param name="currentSessionStep">The currently processed TestSession step.</param>
   public delegate void SessionStepRangesProcedure(SessionStep currentSessionStep);

/// <summary>
/// Callcback function for step preparation task
/// </summary>
   public delegate void SessionStepTaskProcedure();
