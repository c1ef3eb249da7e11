namespace Telbetor.SF.UI.Controls
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class ColorSelectionControl : System.Windows.Forms.UserControl
	{
		private IContainer components;
		private Label m_LabelDescription;
		private Button m_ButtonColor;

		public ColorSelectionControl()
		{
			this.InitializeComponent();
			this.m_ButtonColor.BackColorChanged += new System.EventHandler(this.ButtonColor_BackColorChanged);
		}

		public event EventHandler<ColorChangedEventArgs> ColorChanged;

		public string ColorMeaning
		{
			get
			{
				return this.m_LabelDescription.Text;
			}

			set
			{
				this.m_LabelDescription.Text = value;
			}
		}

		public System.Drawing.Color Color
		{
			get
			{
				return this.m_ButtonColor.BackColor;
			}

			set
			{
				this.m_ButtonColor.BackColor = value;
			}
		}

		private void ButtonColor_BackColorChanged(object sender, EventArgs e)
		{
			if (this.ColorChanged != null)
			{
				this.ColorChanged(this, new ColorChangedEventArgs(this, this.m_ButtonColor.BackColor));
			}
		}

		private void ButtonColor_Click(object sender, EventArgs e)
		{
			var picker = new ColorDialog();
			picker.Color = this.m_ButtonColor.BackColor;
			if (picker.ShowDialog() == DialogResult.OK)
			{
				this.m_ButtonColor.BackColor = picker.Color;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_LabelDescription = new System.Windows.Forms.Label();
			this.m_ButtonColor = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_LabelDescription
			// 
			this.m_LabelDescription.AutoSize = true;
			this.m_LabelDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.m_LabelDescription.Location = new System.Drawing.Point(38, 1);
			this.m_LabelDescription.Name = "m_LabelDescription";
			this.m_LabelDescription.Size = new System.Drawing.Size(0, 13);
			this.m_LabelDescription.TabIndex = 0;
			// 
			// m_ButtonColor
			// 
			this.m_ButtonColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_ButtonColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_ButtonColor.Location = new System.Drawing.Point(0, 0);
			this.m_ButtonColor.Name = "m_ButtonColor";
			this.m_ButtonColor.Size = new System.Drawing.Size(24, 16);
			this.m_ButtonColor.TabIndex = 1;
			this.m_ButtonColor.Click += new System.EventHandler(this.ButtonColor_Click);
			// 
			// ColorSelectionControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.m_ButtonColor);
			this.Controls.Add(this.m_LabelDescription);
			this.Name = "ColorPicker";
			this.Size = new System.Drawing.Size(41, 16);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
