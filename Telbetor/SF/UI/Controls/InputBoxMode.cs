/*
 * Internal input modes, visible only in this assembly; IntInput is the default.
 */
namespace Telbetor.SF.UI.Controls
{
   internal enum InputBoxMode { IntInput, DecimalInput, DecimalsInput, StringInput, SelectionInput};
}
