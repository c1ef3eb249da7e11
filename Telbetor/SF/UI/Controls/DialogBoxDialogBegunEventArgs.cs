/*
 * Event data naming the DialogBox that Dialog has just shown, raised before Dialog starts its wait
 * loop.
 */
namespace Telbetor.SF.UI.Controls
{
	using System;

	public class DialogBoxDialogBegunEventArgs : System.EventArgs
	{
		public DialogBoxDialogBegunEventArgs(DialogBox control)
		{
			this.Control = control;
		}

		private DialogBoxDialogBegunEventArgs()
		{
		}

		public DialogBox Control
		{
			get;
			set;
		}
	}
}
