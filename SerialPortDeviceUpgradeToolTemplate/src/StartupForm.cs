/*
 * Shows a warning dialog with a caution text that includes the meter name, with the Continue
 * button enabled only while the agreement box is ticked. The constructor picks the UI culture from
 * the current culture (Polish, Spanish, otherwise US English), and each flag click switches it.
 * SetFlag greys every flag except the chosen one, then reloads all texts from resources so they
 * follow the thread's UI culture. Closing the dialog any way other than Continue also closes its
 * owner form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SerialPortDeviceUpgradeToolTemplate.Properties;

namespace SerialPortDeviceUpgradeToolTemplate;

public class StartupForm : Form
{
    /// <summary>
    /// Zmienna do przechowywania nazwy miernika
    /// </summary>
    private string m_MeterName;

    /// <summary>
    /// Set only by the Continue click; FormClosing reads it to tell that close apart from all
    /// others.
    /// </summary>
    private bool m_Continued;

    private System.ComponentModel.IContainer components;
    private TextBox m_TextBoxCaution;
    private Button m_ButtonContinue;
    private CheckBox m_CheckBoxAgreeCheckVale;
    private PictureBox m_PictureBoxFlagPolish;
    private PictureBox m_PictureBoxFlagEnglish;
    private PictureBox m_PictureBoxFlagSpain;

    private void SetFlag(PictureBox picBox)
    {
        //szare flagi
        var colorMatrix = new System.Drawing.Imaging.ColorMatrix(new[]
            {
   new float[] {.3f, .3f, .3f, 0, 0},
   new float[] {.59f, .59f, .59f, 0, 0},
   new float[] {.11f, .11f, .11f, 0, 0},
   new float[] {0, 0, 0, 1, 0, 0},
   new float[] {0, 0, 0, 0, 1, 0},
   new float[] {0, 0, 0, 0, 0, 1}
  });
        var imageAttributes = new System.Drawing.Imaging.ImageAttributes();
        imageAttributes.SetColorMatrix(colorMatrix);
        // Every flag is rebuilt from its InitialImage, never from its current Image. This lets a
        // greyed flag regain its colour when chosen again, and greying is never applied twice.
        foreach (var curPictureBox in new[] { m_PictureBoxFlagPolish, m_PictureBoxFlagEnglish, m_PictureBoxFlagSpain })
        {
            if (picBox == curPictureBox)
            {
                curPictureBox.Image = curPictureBox.InitialImage;
            }
            else
            {
                var initialImage = curPictureBox.InitialImage;
                // The copy has the same size as the source, so drawing over it through the matrix
                // replaces every pixel.
                var grayImage = new System.Drawing.Bitmap(initialImage);
                var graphics = Graphics.FromImage(grayImage);
                graphics.DrawImage(
                        initialImage,
                        new System.Drawing.Rectangle(0, 0, initialImage.Width, initialImage.Height),
                        0, 0, initialImage.Width, initialImage.Height,
                        GraphicsUnit.Pixel, imageAttributes
                    );
                graphics.Dispose();

                curPictureBox.Image = grayImage;
            }
        }
        // Runs after the UI culture has already been changed by the caller, so the resource
        // lookups return the new language.
        FormTextRefresh();
        return;
    }

    private void FormTextRefresh()
    {
        Text = Resources.m_Warning;
        // The meter name is the format argument of the localized caution text.
        m_TextBoxCaution.Text = string.Format(Resources.m_Caution, m_MeterName);
        m_CheckBoxAgreeCheckVale.Text = Resources.m_Agree;
        m_ButtonContinue.Text = Resources.m_Continue;
        return;
    }

    public StartupForm(string meterName, System.Drawing.Icon meterIcon)
    {
        InitializeComponent();
        Icon = meterIcon;

        m_MeterName = meterName;

        // The formatting culture's name decides the starting language. When the name matches, that
        // culture also becomes the UI culture.
        if (System.Globalization.CultureInfo.CurrentCulture.Name == System.Globalization.CultureInfo.GetCultureInfo("pl-PL").Name)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentCulture;
            SetFlag(m_PictureBoxFlagPolish);
        }
        else if (System.Globalization.CultureInfo.CurrentCulture.Name == System.Globalization.CultureInfo.GetCultureInfo("es-ES").Name)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentCulture;
            SetFlag(m_PictureBoxFlagSpain);
        }
        else
        {
            // Any culture other than pl-PL or es-ES falls back to US English.
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
            SetFlag(m_PictureBoxFlagEnglish);
        }

        Text = Resources.m_Warning;
        return;
    }

    private void PictureBoxFlagEnglish_Click(object sender, EventArgs e)
    {
        System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
        SetFlag(m_PictureBoxFlagEnglish);
        return;
    }

    private void PictureBoxFlagPolish_Click(object sender, EventArgs e)
    {
        System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("pl-PL");
        SetFlag(m_PictureBoxFlagPolish);
        return;
    }

    private void PictureBoxFlagSpain_Click(object sender, EventArgs e)
    {
        System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("es-ES");
        SetFlag(m_PictureBoxFlagSpain);
        return;
    }

    private void ButtonContinue_Click(object sender, EventArgs e)
    {
        // Must be set before Close, because FormClosing runs during Close and uses this flag to
        // leave the owner open.
        m_Continued = true;
        Hide();
        Close();
        return;
    }

    private void CheckBoxAgreeCheckVale_CheckedChanged(object sender, EventArgs e)
    {
        // Continue follows the checkbox both ways. It starts disabled, so the dialog cannot be
        // continued until the box is ticked.
        m_ButtonContinue.Enabled = m_CheckBoxAgreeCheckVale.Checked;
        return;
    }

    /// <summary>
    /// Returning on FormOwnerClosing keeps this handler from closing the owner again while the
    /// owner is already closing itself. With no owner there is nothing to close. The close from
    /// Continue leaves the owner open; any other close also closes the owner.
    /// </summary>
    private void StartupForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (e.CloseReason == CloseReason.FormOwnerClosing) return;
        if (m_Continued) return;
        if (Owner is null) return;
        Owner.Close();
        return;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Each flag gets the same resource as both Image and InitialImage, so SetFlag has a colour
    /// source to restore or grey. Continue carries DialogResult.OK, so a modal ShowDialog returns
    /// OK when it is clicked.
    /// </summary>
    private void InitializeComponent()
    {
        m_TextBoxCaution = new TextBox();
        m_ButtonContinue = new Button();
        m_CheckBoxAgreeCheckVale = new CheckBox();
        m_PictureBoxFlagPolish = new PictureBox();
        m_PictureBoxFlagEnglish = new PictureBox();
        m_PictureBoxFlagSpain = new PictureBox();
        ((System.ComponentModel.ISupportInitialize)m_PictureBoxFlagPolish).BeginInit();
        ((System.ComponentModel.ISupportInitialize)m_PictureBoxFlagEnglish).BeginInit();
        ((System.ComponentModel.ISupportInitialize)m_PictureBoxFlagSpain).BeginInit();
        SuspendLayout();
        // m_TextBoxCaution
        m_TextBoxCaution.Location = new System.Drawing.Point(12, 28);
        m_TextBoxCaution.Multiline = true;
        m_TextBoxCaution.Name = "m_TextBoxCaution";
        m_TextBoxCaution.ReadOnly = true;
        m_TextBoxCaution.Size = new System.Drawing.Size(450, 332);
        m_TextBoxCaution.TabIndex = 9;
        // m_ButtonContinue
        m_ButtonContinue.DialogResult = DialogResult.OK;
        m_ButtonContinue.Enabled = false;
        m_ButtonContinue.Location = new System.Drawing.Point(340, 379);
        m_ButtonContinue.Name = "m_ButtonContinue";
        m_ButtonContinue.Size = new System.Drawing.Size(114, 29);
        m_ButtonContinue.TabIndex = 7;
        m_ButtonContinue.Text = "Continue";
        m_ButtonContinue.UseVisualStyleBackColor = true;
        m_ButtonContinue.Click += new EventHandler(ButtonContinue_Click);
        // m_CheckBoxAgreeCheckVale
        m_CheckBoxAgreeCheckVale.AutoSize = true;
        m_CheckBoxAgreeCheckVale.Location = new System.Drawing.Point(71, 386);
        m_CheckBoxAgreeCheckVale.Name = "m_CheckBoxAgreeCheckVale";
        m_CheckBoxAgreeCheckVale.Size = new System.Drawing.Size(54, 17);
        m_CheckBoxAgreeCheckVale.TabIndex = 8;
        m_CheckBoxAgreeCheckVale.Text = "Agree";
        m_CheckBoxAgreeCheckVale.UseVisualStyleBackColor = true;
        m_CheckBoxAgreeCheckVale.CheckedChanged += new EventHandler(CheckBoxAgreeCheckVale_CheckedChanged);
        // m_PictureBoxFlagPolish
        m_PictureBoxFlagPolish.Image = SerialPortDeviceUpgradeToolTemplate.Properties.Resources.Pl;
        m_PictureBoxFlagPolish.InitialImage = SerialPortDeviceUpgradeToolTemplate.Properties.Resources.Pl;
        m_PictureBoxFlagPolish.Location = new System.Drawing.Point(381, 4);
        m_PictureBoxFlagPolish.Name = "m_PictureBoxFlagPolish";
        m_PictureBoxFlagPolish.Size = new System.Drawing.Size(22, 18);
        m_PictureBoxFlagPolish.TabIndex = 10;
        m_PictureBoxFlagPolish.TabStop = false;
        m_PictureBoxFlagPolish.WaitOnLoad = true;
        m_PictureBoxFlagPolish.Click += new EventHandler(PictureBoxFlagPolish_Click);
        // m_PictureBoxFlagEnglish
        m_PictureBoxFlagEnglish.Image = SerialPortDeviceUpgradeToolTemplate.Properties.Resources.En;
        m_PictureBoxFlagEnglish.InitialImage = SerialPortDeviceUpgradeToolTemplate.Properties.Resources.En;
        m_PictureBoxFlagEnglish.Location = new System.Drawing.Point(409, 5);
        m_PictureBoxFlagEnglish.Name = "m_PictureBoxFlagEnglish";
        m_PictureBoxFlagEnglish.Size = new System.Drawing.Size(21, 17);
        m_PictureBoxFlagEnglish.TabIndex = 11;
        m_PictureBoxFlagEnglish.TabStop = false;
        m_PictureBoxFlagEnglish.Click += new EventHandler(PictureBoxFlagEnglish_Click);
        // m_PictureBoxFlagSpain
        m_PictureBoxFlagSpain.Image = SerialPortDeviceUpgradeToolTemplate.Properties.Resources.Es;
        m_PictureBoxFlagSpain.InitialImage = SerialPortDeviceUpgradeToolTemplate.Properties.Resources.Es;
        m_PictureBoxFlagSpain.Location = new System.Drawing.Point(436, 4);
        m_PictureBoxFlagSpain.Name = "m_PictureBoxFlagSpain";
        m_PictureBoxFlagSpain.Size = new System.Drawing.Size(21, 17);
        m_PictureBoxFlagSpain.TabIndex = 12;
        m_PictureBoxFlagSpain.TabStop = false;
        m_PictureBoxFlagSpain.Click += new EventHandler(PictureBoxFlagSpain_Click);
        // StartupForm
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(474, 432);
        Controls.Add(m_PictureBoxFlagSpain);
        Controls.Add(m_TextBoxCaution);
        Controls.Add(m_ButtonContinue);
        Controls.Add(m_CheckBoxAgreeCheckVale);
        Controls.Add(m_PictureBoxFlagPolish);
        Controls.Add(m_PictureBoxFlagEnglish);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "StartupForm";
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Warning";
        FormClosing += new FormClosingEventHandler(StartupForm_FormClosing);
        ((System.ComponentModel.ISupportInitialize)m_PictureBoxFlagPolish).EndInit();
        ((System.ComponentModel.ISupportInitialize)m_PictureBoxFlagEnglish).EndInit();
        ((System.ComponentModel.ISupportInitialize)m_PictureBoxFlagSpain).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
