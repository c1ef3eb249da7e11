/*
 * Shows a modal dialog that collects a user name, a password and a stay-signed choice, all checked
 * only by the optional rules passed in. GetCredentialsWithoutAuthentication builds the form, shows
 * it, and on OK copies the fields into a result: the password is handed only to EncryptPassword.
 * ButtonOk_Click decides whether OK closes the dialog. Cancel closes it through its DialogResult.
 * The constructor relies on InitializeComponent having created every control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telbetor.Security;

namespace Telbetor.SF.UI.Forms
{
    /// <summary>
    /// Asks for a user name and password; OK closes the window only when both pass their rules.
    /// The entered data are not checked against any account here.
    /// </summary>
    public class UserCredentialsInputForm : Form
    {
        private Label m_LabelUserName;
        private Label m_LabelPassword;
        private TextBox m_TextBoxUserName;
        private TextBox m_TextBoxPassword;
        private CheckBox m_CheckBoxStaySigned;
        private Button m_ButtonOk;
        private Button m_ButtonCancel;
        private ErrorProvider m_ErrorProvider;
        /// <summary>
        /// Either rule may be null, and a null rule accepts any text.
        /// </summary>
        private readonly ValidateString m_PasswordRule;
        private readonly ValidateString m_UserNameRule;

        public UserCredentialsInputForm(string userName, int maxUserNameLength, int maxPasswordLength, ValidateString passwordRule, ValidateString userNameRule, bool lockCurrentUser)
        {
            // This must come first, because the lines below set properties on the controls it
            // creates.
            InitializeComponent();
            m_PasswordRule = passwordRule;
            m_UserNameRule = userNameRule;
            m_TextBoxUserName.Text = userName ?? string.Empty;
            m_TextBoxUserName.MaxLength = maxUserNameLength;
            // A locked user can only type the password.
            m_TextBoxUserName.ReadOnly = lockCurrentUser;
            m_TextBoxPassword.MaxLength = maxPasswordLength;
            m_LabelUserName.Text = Telbetor.Properties.Resources.C_UserName;
            m_LabelPassword.Text = Telbetor.Properties.Resources.C_Password;
            m_CheckBoxStaySigned.Text = Telbetor.Properties.Resources.C_StaySigned;
            m_ButtonOk.Text = Telbetor.Properties.Resources.C_OK;
            m_ButtonCancel.Text = Telbetor.Properties.Resources.C_Cancel;
        }

        public static UserCredentialsInputResult GetCredentialsWithoutAuthentication(string userName, Form owner, int maxUserNameLength, int maxPasswordLength,
            ValidateString passwordRule, ValidateString userNameRule, bool lockCurrentUser)
        {
            var result = new UserCredentialsInputResult();
            using (var form = new UserCredentialsInputForm(userName, maxUserNameLength, maxPasswordLength, passwordRule, userNameRule, lockCurrentUser))
            {
                // The owner is optional, and with null the dialog is shown without one.
                result.DialogResult = owner == null ? form.ShowDialog() : form.ShowDialog(owner);
                // On Cancel or a window close, the returned result keeps its default credentials
                // and StaySigned.
                if (result.DialogResult == DialogResult.OK)
                {
                    result.UserCredentials.UserName = form.m_TextBoxUserName.Text;
                    result.UserCredentials.EncryptPassword(form.m_TextBoxPassword.Text);
                    result.StaySigned = form.m_CheckBoxStaySigned.Checked;
                }
            }
            return result;
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            var userNameValid = m_UserNameRule == null || m_UserNameRule(m_TextBoxUserName.Text);
            var passwordValid = m_PasswordRule == null || m_PasswordRule(m_TextBoxPassword.Text);
            // An empty message clears any error mark left by an earlier click.
            m_ErrorProvider.SetError(m_TextBoxUserName, userNameValid ? string.Empty : Telbetor.SF.Properties.Resources.M_PleaseSpecifyUserName);
            m_ErrorProvider.SetError(m_TextBoxPassword, passwordValid ? string.Empty : Telbetor.SF.Properties.Resources.C_Incorrect);
            // The OK button has no DialogResult of its own, so the form stays open until both
            // rules pass.
            if (userNameValid && passwordValid)
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void InitializeComponent()
        {
            m_LabelUserName = new Label();
            m_LabelPassword = new Label();
            m_TextBoxUserName = new TextBox();
            m_TextBoxPassword = new TextBox();
            m_CheckBoxStaySigned = new CheckBox();
            m_ButtonOk = new Button();
            m_ButtonCancel = new Button();
            m_ErrorProvider = new ErrorProvider();
            SuspendLayout();
            m_LabelUserName.Location = new Point(12, 15);
            m_LabelUserName.Name = "m_LabelUserName";
            m_LabelUserName.Size = new Size(90, 20);
            m_TextBoxUserName.Location = new Point(108, 12);
            m_TextBoxUserName.Name = "m_TextBoxUserName";
            m_TextBoxUserName.Size = new Size(180, 20);
            m_LabelPassword.Location = new Point(12, 41);
            m_LabelPassword.Name = "m_LabelPassword";
            m_LabelPassword.Size = new Size(90, 20);
            m_TextBoxPassword.Location = new Point(108, 38);
            m_TextBoxPassword.Name = "m_TextBoxPassword";
            m_TextBoxPassword.Size = new Size(180, 20);
            m_TextBoxPassword.UseSystemPasswordChar = true;
            m_CheckBoxStaySigned.Location = new Point(108, 64);
            m_CheckBoxStaySigned.Name = "m_CheckBoxStaySigned";
            m_CheckBoxStaySigned.Size = new Size(180, 20);
            m_ButtonOk.Location = new Point(132, 92);
            m_ButtonOk.Name = "m_ButtonOk";
            m_ButtonOk.Size = new Size(75, 23);
            m_ButtonOk.Click += ButtonOk_Click;
            m_ButtonCancel.DialogResult = DialogResult.Cancel;
            m_ButtonCancel.Location = new Point(213, 92);
            m_ButtonCancel.Name = "m_ButtonCancel";
            m_ButtonCancel.Size = new Size(75, 23);
            m_ErrorProvider.ContainerControl = this;
            AcceptButton = m_ButtonOk;
            CancelButton = m_ButtonCancel;
            ClientSize = new Size(310, 127);
            Controls.AddRange(new Control[] { m_LabelUserName, m_TextBoxUserName, m_LabelPassword, m_TextBoxPassword, m_CheckBoxStaySigned, m_ButtonOk, m_ButtonCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "UserCredentialsInputForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
