/*
 * Holds a user name and a password kept in a SecureString, which EncryptPassword fills and
 * DecryptPassword reads back as a plain string. Dispose releases the SecureString, after which the
 * password methods can't be used.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Telbetor.Security;

public sealed class UserCredentials : IDisposable
{
    public UserCredentials()
    {
        m_UserName = string.Empty;
        m_Password = new SecureString();
    }

    ~UserCredentials()
    {
        Dispose(false);
    }

    public string UserName
    {
        get => m_UserName;
        set => m_UserName = value;
    }

    public void EncryptPassword(string password)
    {
        m_Password.Clear();
        foreach (char c in password)
        {
            m_Password.AppendChar(c);
        }
    }

    public string DecryptPassword()
    {
        // The BSTR copy is zeroed and freed right after the managed string is built, but the
        // returned string stays in ordinary memory.
        IntPtr unmanagedBytes = Marshal.SecureStringToBSTR(m_Password);
        string str = Marshal.PtrToStringBSTR(unmanagedBytes);
        Marshal.ZeroFreeBSTR(unmanagedBytes);
        return str;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public void Dispose(bool disposing)
    {
        if (disposing)
        {
            m_Password.Dispose();
        }
    }

    #region Private fields

    private string m_UserName;

    private SecureString m_Password;

    #endregion
}
