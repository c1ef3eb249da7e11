namespace SerialPortDeviceUpgradeToolTemplate
{
    partial class UpgradeMultideviceTemplateForm<TSerialController, TSerialCommunication, TFrameBuilder>
    {
        System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        System.Windows.Forms.StatusStrip m_StatusStrip;
        System.Windows.Forms.Button m_ButtonCipher;
        System.Windows.Forms.PictureBox m_PictureBoxMeterView;
        public System.Windows.Forms.ProgressBar m_ProgressBar;
        System.Windows.Forms.Button m_ButtonExitButton;
        System.Windows.Forms.Button m_ButtonGoButton;
        System.Windows.Forms.PictureBox m_PictureBoxTelbetorLogo;
        public System.Windows.Forms.ToolStripStatusLabel m_ToolStripStatusLabel;
        System.Windows.Forms.OpenFileDialog m_OpenFileDialog;
        System.Windows.Forms.ToolStripStatusLabel m_ToolStripStatusLabelDetectedMeter;

        private void InitializeComponent()
        {
            m_StatusStrip = new System.Windows.Forms.StatusStrip();
            m_ToolStripStatusLabelDetectedMeter = new System.Windows.Forms.ToolStripStatusLabel();
            m_ToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            m_ButtonCipher = new System.Windows.Forms.Button();
            m_PictureBoxMeterView = new System.Windows.Forms.PictureBox();
            m_ProgressBar = new System.Windows.Forms.ProgressBar();
            m_ButtonExitButton = new System.Windows.Forms.Button();
            m_ButtonGoButton = new System.Windows.Forms.Button();
            m_PictureBoxTelbetorLogo = new System.Windows.Forms.PictureBox();
            m_OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            m_StatusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(m_PictureBoxMeterView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_PictureBoxTelbetorLogo)).BeginInit();
            SuspendLayout();
            // 
            // m_StatusStrip
            // 
            m_StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { m_ToolStripStatusLabelDetectedMeter, m_ToolStripStatusLabel });
            m_StatusStrip.Location = new System.Drawing.Point(0, 209);
            m_StatusStrip.Name = "m_StatusStrip";
            m_StatusStrip.Size = new System.Drawing.Size(516, 22);
            m_StatusStrip.SizingGrip = false;
            m_StatusStrip.TabIndex = 16;
            m_StatusStrip.Text = "statusStrip1";
            // 
            // m_ToolStripStatusLabelDetectedMeter
            // 
            m_ToolStripStatusLabelDetectedMeter.Name = "m_ToolStripStatusLabelDetectedMeter";
            m_ToolStripStatusLabelDetectedMeter.Size = new System.Drawing.Size(0, 17);
            // 
            // m_ToolStripStatusLabel
            // 
            m_ToolStripStatusLabel.Name = "m_ToolStripStatusLabel";
            m_ToolStripStatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // m_ButtonCipher
            // 
            m_ButtonCipher.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            m_ButtonCipher.Location = new System.Drawing.Point(344, 147);
            m_ButtonCipher.Name = "m_ButtonCipher";
            m_ButtonCipher.Size = new System.Drawing.Size(48, 32);
            m_ButtonCipher.TabIndex = 14;
            m_ButtonCipher.Text = "Cipher";
            m_ButtonCipher.UseVisualStyleBackColor = true;
            m_ButtonCipher.Visible = false;
            m_ButtonCipher.Click += ButtonCipher_Click;
            // 
            // m_PictureBoxMeterView
            // 
            m_PictureBoxMeterView.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            m_PictureBoxMeterView.InitialImage = null;
            m_PictureBoxMeterView.Location = new System.Drawing.Point(331, 6);
            m_PictureBoxMeterView.Name = "m_PictureBoxMeterView";
            m_PictureBoxMeterView.Size = new System.Drawing.Size(173, 190);
            m_PictureBoxMeterView.TabIndex = 15;
            m_PictureBoxMeterView.TabStop = false;
            // 
            // m_ProgressBar
            // 
            m_ProgressBar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            m_ProgressBar.Location = new System.Drawing.Point(16, 127);
            m_ProgressBar.Name = "m_ProgressBar";
            m_ProgressBar.Size = new System.Drawing.Size(299, 23);
            m_ProgressBar.TabIndex = 13;
            // 
            // m_ButtonExitButton
            // 
            m_ButtonExitButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            m_ButtonExitButton.Location = new System.Drawing.Point(189, 156);
            m_ButtonExitButton.Name = "m_ButtonExitButton";
            m_ButtonExitButton.Size = new System.Drawing.Size(126, 32);
            m_ButtonExitButton.TabIndex = 12;
            m_ButtonExitButton.Text = "Close";
            m_ButtonExitButton.UseVisualStyleBackColor = true;
            m_ButtonExitButton.Click += ButtonExitButton_Click;
            // 
            // m_ButtonGoButton
            // 
            m_ButtonGoButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            m_ButtonGoButton.Location = new System.Drawing.Point(16, 156);
            m_ButtonGoButton.Name = "m_ButtonGoButton";
            m_ButtonGoButton.Size = new System.Drawing.Size(126, 32);
            m_ButtonGoButton.TabIndex = 11;
            m_ButtonGoButton.Text = "Start";
            m_ButtonGoButton.UseVisualStyleBackColor = true;
            m_ButtonGoButton.Click += ButtonGoButton_Click;
            // 
            // m_PictureBoxTelbetorLogo
            // 
            m_PictureBoxTelbetorLogo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            m_PictureBoxTelbetorLogo.Location = new System.Drawing.Point(12, 6);
            m_PictureBoxTelbetorLogo.Name = "m_PictureBoxTelbetorLogo";
            m_PictureBoxTelbetorLogo.Size = new System.Drawing.Size(304, 114);
            m_PictureBoxTelbetorLogo.TabIndex = 10;
            m_PictureBoxTelbetorLogo.TabStop = false;
            // 
            // m_OpenFileDialog
            // 
            m_OpenFileDialog.FileName = "MIC-2501.hex";
            m_OpenFileDialog.Filter = "HEX files (*.hex)|*.hex|All files (*.*)|*.*";
            // 
            // UpdaterTemplateForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(516, 231);
            Controls.Add(m_StatusStrip);
            Controls.Add(m_ButtonCipher);
            Controls.Add(m_PictureBoxMeterView);
            Controls.Add(m_ProgressBar);
            Controls.Add(m_ButtonExitButton);
            Controls.Add(m_ButtonGoButton);
            Controls.Add(m_PictureBoxTelbetorLogo);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "UpdaterTemplateForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "UpdaterTemplateForm";
            FormClosing += UpgradeTemplateForm_FormClosing;
            Load += UpgradeTemplateForm_Load;
            KeyDown += UpgradeTemplateForm_KeyDown;
            m_StatusStrip.ResumeLayout(false);
            m_StatusStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(m_PictureBoxMeterView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_PictureBoxTelbetorLogo)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
