namespace Telbetor.SF.UI.Controls
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class DialogBox : System.Windows.Forms.UserControl
	{
		private bool m_Terminated;
		private IContainer components;

		public DialogBox()
		{
			this.InitializeComponent();

			this.DialogResult = System.Windows.Forms.DialogResult.None;
			this.Visible = false;
		}

		public event EventHandler SignalingDialogBoxShow;
		public event EventHandler SignalingDialogBoxHide;
		public event EventHandler<DialogBoxDialogBegunEventArgs> DialogBegun;

		public bool Finished
		{
			get;
			set;
		}

		public DialogResult DialogResult
		{
			get;
			set;
		}

		public void Dialog()
		{
			if (this.ParentForm is object && !this.ParentForm.Modal)
			{
				this.ParentForm.FormClosing += new FormClosingEventHandler(this.ParentForm_FormClosing);
			}

			this.Finished = false;
			this.m_Terminated = false;
			this.DialogResult = System.Windows.Forms.DialogResult.None;

			if (this.Parent is object)
			{
				this.Parent.Visible = true;
			}

			this.Visible = true;
			this.Focus();
			this.Select();

			if (this.DialogBegun != null)
			{
				this.DialogBegun(this, new DialogBoxDialogBegunEventArgs(this));
			}

			while (!(this.Finished | this.m_Terminated))
			{
				Application.DoEvents();
			}

			if (this.ParentForm is object && !this.ParentForm.Modal)
			{
				this.ParentForm.FormClosing -= new FormClosingEventHandler(this.ParentForm_FormClosing);
			}

			this.Visible = false;
		}

		protected virtual void DialogBoxShow(object sender, System.EventArgs e)
		{
			if (this.SignalingDialogBoxShow != null)
			{
				this.SignalingDialogBoxShow(this, e);
			}
		}

		protected virtual void DialogBoxHide(System.EventArgs e)
		{
			if (this.SignalingDialogBoxHide != null)
			{
				this.SignalingDialogBoxHide(this, e);
			}
		}

		private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.m_Terminated = true;
		}

		private void DialogBox_Load(object sender, System.EventArgs e)
		{
			this.VisibleChanged += new System.EventHandler(this.DialogBox_VisibleChanged);
		}

		private void DialogBox_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
			{
				this.BringToFront();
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
			this.SuspendLayout();
			// 
			// DialogBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "DialogBox";
			this.Size = new System.Drawing.Size(344, 94);
			this.Load += new System.EventHandler(this.DialogBox_Load);
			this.ResumeLayout(false);
		}
	}
}
