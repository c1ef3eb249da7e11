/*
 * Event data pairing a ColorSelectionControl with its new button back color, passed to
 * ColorChanged handlers whenever that color changes.
 */
namespace Telbetor.SF.UI.Controls
{
	using System.Drawing;

	public class ColorChangedEventArgs : System.EventArgs
	{
		public ColorChangedEventArgs(ColorSelectionControl control, Color color)
		{
			this.Control = control;
			this.Color = color;
		}

		private ColorChangedEventArgs()
		{
		}

		public Color Color
		{
			get;
			set;
		}

		public ColorSelectionControl Control
		{
			get;
			set;
		}
	}
}
