/*
 * Edits an IPv4 address as four text boxes, one per octet, laid out in a seven-column table with
 * dot-drawing panels between them. The IPAddress property converts between the boxes' text and an
 * IPAddress, and Text wraps it with string formatting and parsing. Key handlers move focus between
 * boxes on arrow keys, Backspace and typing, while an outside rule check filters typed characters.
 * Emptied boxes are refilled with "0", so each box normally holds a number.
 */
using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.ComponentModel;
using Telbetor.Security;

namespace Telbetor.SF.UI.Controls
{
  public class IPv4AddressControl : UserControl
  {
    private IContainer components;
    public IPv4AddressControl()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Reads or writes the four boxes in order, first box as the first octet.
    /// </summary>
    public IPAddress IPAddress
    {
      get
      {
        byte result = 0;

        // Every box must parse as a byte (0–255) in the current culture, or the getter returns
        // null; for example, "256" in any box fails. The out value is discarded, and the boxes are
        // parsed again to build the address.
        if (byte.TryParse(m_TextBox1.Text, System.Globalization.NumberStyles.Integer,
          System.Globalization.CultureInfo.CurrentCulture, out result) &&
          byte.TryParse(m_TextBox2.Text, System.Globalization.NumberStyles.Integer,
          System.Globalization.CultureInfo.CurrentCulture, out result) &&
          byte.TryParse(m_TextBox3.Text, System.Globalization.NumberStyles.Integer,
          System.Globalization.CultureInfo.CurrentCulture, out result) &&
          byte.TryParse(m_TextBox4.Text, System.Globalization.NumberStyles.Integer,
          System.Globalization.CultureInfo.CurrentCulture, out result))
        {
          return new IPAddress(new byte[]
          {
            byte.Parse(m_TextBox1.Text,System.Globalization.CultureInfo.CurrentCulture),
            byte.Parse(m_TextBox2.Text,System.Globalization.CultureInfo.CurrentCulture),
            byte.Parse(m_TextBox3.Text,System.Globalization.CultureInfo.CurrentCulture),
            byte.Parse(m_TextBox4.Text,System.Globalization.CultureInfo.CurrentCulture)
          });
        }
        else
          return null;
      }
      set
      {
        if (value.AddressFamily == AddressFamily.InterNetwork)
        {
          byte[] address = value.GetAddressBytes();

          m_TextBox1.Text = address[0].ToString(System.Globalization.CultureInfo.CurrentCulture);
          m_TextBox2.Text = address[1].ToString(System.Globalization.CultureInfo.CurrentCulture);
          m_TextBox3.Text = address[2].ToString(System.Globalization.CultureInfo.CurrentCulture);
          m_TextBox4.Text = address[3].ToString(System.Globalization.CultureInfo.CurrentCulture);
        }
      }
    }

    public new string Text
    {
      get { return IPAddress.ToString(); }
      set
      {
        IPAddress addr = new IPAddress(0);
        // A string that does not parse leaves the boxes unchanged.
        if (IPAddress.TryParse(value, out addr))
        {
          IPAddress = addr;
        }
      }
    }

    /// <summary>
    /// Moves only when the caret is at the end of the text; the fourth box has no next field.
    /// </summary>
    private void SelectNextField(TextBox textBox)
    {
      if (textBox.SelectionStart == textBox.Text.Length)
      {
        if (textBox == m_TextBox1)
        {
          m_TextBox2.Select();
        }
        else
        if (textBox == m_TextBox2)
        {
          m_TextBox3.Select();
        }
        else
        if (textBox == m_TextBox3)
        {
          m_TextBox4.Select();
        }
      }
    }

    /// <summary>
    /// Moves only when the caret is at the start; the first box has no previous field.
    /// </summary>
    private void SelectPrevoiusField(TextBox textBox)
    {
      if (textBox.SelectionStart == 0)
      {
        if (textBox == m_TextBox4)
        {
          m_TextBox3.Select();
        }
        else
        if (textBox == m_TextBox3)
        {
          m_TextBox2.Select();
        }
        else
        if (textBox == m_TextBox2)
        {
          m_TextBox1.Select();
        }
      }
    }

    private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
      TextBox textBox = (TextBox)sender;

      // The outside rule decides acceptance; setting Handled suppresses a rejected character.
      bool correctChar = ValidationRules.ByteCharCorrect(e.KeyChar, textBox.Text, (uint)textBox.SelectionStart);

      // Move to next text box if the input has max char
      if (textBox.Text.Length == 2 && !char.IsControl(e.KeyChar))
        SelectNextField(textBox);

      e.Handled = !correctChar;
    }

    private void TextBox_KeyDown(object sender, KeyEventArgs e)
    {
      TextBox textBox = (TextBox)sender;

      if (e.KeyCode == Keys.Left)
        SelectPrevoiusField(textBox);
      else if (e.KeyCode == Keys.Right)
        SelectNextField(textBox);
      else if (e.KeyCode == Keys.Back && textBox.SelectionStart == 0)
        SelectPrevoiusField(textBox);
    }

    private void TextBox_TextChanged(object sender, EventArgs e)
    {
      TextBox textBox = (TextBox)sender;

      // Keeps a box from staying empty, so the IPAddress getter can still parse it.
      if (textBox.Text.Length == 0)
        textBox.Text = "0";
    }

    private void Panel_Paint(object sender, PaintEventArgs e)
    {
      Panel p = (Panel)sender;

      // Draws a 3×3 dot near the bottom left of a separator panel, showing the dots between
      // octets.
      e.Graphics.FillEllipse(SystemBrushes.WindowText, 1, p.Height - 6, 3, 3);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      m_TextBox1 = new System.Windows.Forms.TextBox();
      m_TextBox2 = new System.Windows.Forms.TextBox();
      m_TextBox3 = new System.Windows.Forms.TextBox();
      m_TextBox4 = new System.Windows.Forms.TextBox();
      m_TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      m_Panel3 = new System.Windows.Forms.Panel();
      m_Panel2 = new System.Windows.Forms.Panel();
      m_Panel1 = new System.Windows.Forms.Panel();
      m_TableLayoutPanel.SuspendLayout();
      SuspendLayout();
      //
      // m_TextBox1
      //
      m_TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
      m_TextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      m_TextBox1.Location = new System.Drawing.Point(2, 2);
      m_TextBox1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      m_TextBox1.MaxLength = 3;
      m_TextBox1.MinimumSize = new System.Drawing.Size(22, 13);
      m_TextBox1.Name = "m_TextBox1";
      m_TextBox1.Size = new System.Drawing.Size(22, 13);
      m_TextBox1.TabIndex = 0;
      m_TextBox1.Text = "0";
      m_TextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      m_TextBox1.TextChanged += TextBox_TextChanged;
      m_TextBox1.KeyDown += TextBox_KeyDown;
      m_TextBox1.KeyPress += TextBox_KeyPress;
      //
      // m_TextBox2
      //
      m_TextBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
      m_TextBox2.Dock = System.Windows.Forms.DockStyle.Fill;
      m_TextBox2.Location = new System.Drawing.Point(38, 2);
      m_TextBox2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      m_TextBox2.MaxLength = 3;
      m_TextBox2.MinimumSize = new System.Drawing.Size(22, 13);
      m_TextBox2.Name = "m_TextBox2";
      m_TextBox2.Size = new System.Drawing.Size(22, 13);
      m_TextBox2.TabIndex = 2;
      m_TextBox2.Text = "0";
      m_TextBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      m_TextBox2.TextChanged += TextBox_TextChanged;
      m_TextBox2.KeyDown += TextBox_KeyDown;
      m_TextBox2.KeyPress += TextBox_KeyPress;
      //
      // m_TextBox3
      //
      m_TextBox3.BorderStyle = System.Windows.Forms.BorderStyle.None;
      m_TextBox3.Dock = System.Windows.Forms.DockStyle.Fill;
      m_TextBox3.Location = new System.Drawing.Point(74, 2);
      m_TextBox3.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      m_TextBox3.MaxLength = 3;
      m_TextBox3.MinimumSize = new System.Drawing.Size(22, 13);
      m_TextBox3.Name = "m_TextBox3";
      m_TextBox3.Size = new System.Drawing.Size(22, 13);
      m_TextBox3.TabIndex = 4;
      m_TextBox3.Text = "0";
      m_TextBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      m_TextBox3.TextChanged += TextBox_TextChanged;
      m_TextBox3.KeyDown += TextBox_KeyDown;
      m_TextBox3.KeyPress += TextBox_KeyPress;
      //
      // m_TextBox4
      //
      m_TextBox4.BorderStyle = System.Windows.Forms.BorderStyle.None;
      m_TextBox4.Dock = System.Windows.Forms.DockStyle.Fill;
      m_TextBox4.Location = new System.Drawing.Point(110, 2);
      m_TextBox4.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      m_TextBox4.MaxLength = 3;
      m_TextBox4.MinimumSize = new System.Drawing.Size(22, 13);
      m_TextBox4.Name = "m_TextBox4";
      m_TextBox4.Size = new System.Drawing.Size(25, 13);
      m_TextBox4.TabIndex = 6;
      m_TextBox4.Text = "0";
      m_TextBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      m_TextBox4.TextChanged += TextBox_TextChanged;
      m_TextBox4.KeyDown += TextBox_KeyDown;
      m_TextBox4.KeyPress += TextBox_KeyPress;
      //
      // m_TableLayoutPanel
      //
      m_TableLayoutPanel.AutoSize = true;
      m_TableLayoutPanel.BackColor = System.Drawing.SystemColors.Window;
      m_TableLayoutPanel.ColumnCount = 7;
      m_TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
      m_TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      m_TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
      m_TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      m_TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
      m_TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
      m_TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
      m_TableLayoutPanel.Controls.Add(m_Panel3, 5, 0);
      m_TableLayoutPanel.Controls.Add(m_Panel2, 3, 0);
      m_TableLayoutPanel.Controls.Add(m_TextBox4, 6, 0);
      m_TableLayoutPanel.Controls.Add(m_TextBox3, 4, 0);
      m_TableLayoutPanel.Controls.Add(m_TextBox2, 2, 0);
      m_TableLayoutPanel.Controls.Add(m_TextBox1, 0, 0);
      m_TableLayoutPanel.Controls.Add(m_Panel1, 1, 0);
      m_TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      m_TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
      m_TableLayoutPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      m_TableLayoutPanel.Name = "m_TableLayoutPanel";
      m_TableLayoutPanel.RowCount = 1;
      m_TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      m_TableLayoutPanel.Size = new System.Drawing.Size(137, 17);
      m_TableLayoutPanel.TabIndex = 0;
      //
      // m_Panel3
      //
      m_Panel3.Dock = System.Windows.Forms.DockStyle.Fill;
      m_Panel3.Location = new System.Drawing.Point(100, 2);
      m_Panel3.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      m_Panel3.Name = "m_Panel3";
      m_Panel3.Size = new System.Drawing.Size(6, 13);
      m_Panel3.TabIndex = 9;
      m_Panel3.Paint += Panel_Paint;
      //
      // m_Panel2
      //
      m_Panel2.Dock = System.Windows.Forms.DockStyle.Fill;
      m_Panel2.Location = new System.Drawing.Point(64, 2);
      m_Panel2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      m_Panel2.Name = "m_Panel2";
      m_Panel2.Size = new System.Drawing.Size(6, 13);
      m_Panel2.TabIndex = 8;
      m_Panel2.Paint += Panel_Paint;
      //
      // m_Panel1
      //
      m_Panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      m_Panel1.Location = new System.Drawing.Point(28, 2);
      m_Panel1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      m_Panel1.Name = "m_Panel1";
      m_Panel1.Size = new System.Drawing.Size(6, 13);
      m_Panel1.TabIndex = 7;
      m_Panel1.Paint += Panel_Paint;
      //
      // IPv4AddressControl
      //
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      AutoSize = true;
      BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      Controls.Add(m_TableLayoutPanel);
      Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
      Name = "IPv4AddressControl";
      Size = new System.Drawing.Size(137, 17);
      m_TableLayoutPanel.ResumeLayout(false);
      m_TableLayoutPanel.PerformLayout();
      ResumeLayout(false);
      PerformLayout();

    }
    /// <summary>
    /// Boxes 1 to 4 hold the octets; panels 1 to 3 draw the separators between them.
    /// </summary>
    private TextBox m_TextBox4;
    private TextBox m_TextBox3;
    private TextBox m_TextBox2;
    private TextBox m_TextBox1;
    private Panel m_Panel1;
    private Panel m_Panel2;
    private Panel m_Panel3;
    private TableLayoutPanel m_TableLayoutPanel;
  }
}
