/*
 * Result of a credentials prompt: the dialog outcome starting at None, a newly constructed
 * credentials object, and a stay-signed flag starting false. Only code in the same assembly can
 * create it.
 */
using System.Windows.Forms;
using Telbetor.Security;

namespace Telbetor.SF.UI
{
    public class UserCredentialsInputResult
    {
        internal UserCredentialsInputResult()
            : base()
        {
            DialogResult = DialogResult.None;
            UserCredentials = new UserCredentials();
        }

        public DialogResult DialogResult { get; set; }
        public UserCredentials UserCredentials { get; set; }
        public bool StaySigned { get; set; }

    }
}
