using System.Windows.Forms;

namespace Telbetor.SF.UI;

/// <summary>
/// Callback function for the dialog window that supports the check procedure.
/// </summary>
/// <returns>The dialog result to pass back to the caller.</returns>
   internal delegate DialogResult DialogProcedure();
