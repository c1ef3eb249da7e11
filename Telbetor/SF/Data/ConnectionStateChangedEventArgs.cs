/*
 * Carries the outcome of opening or closing a database connection from the raiser to its event
 * handlers. Every property is settable, so a handler can change values the raiser reads back
 * afterwards.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;

namespace Telbetor.SF.Data;

public class ConnectionStateChangedEventArgs : EventArgs
{
    #region ----------	Construction	-------------------------------------

    public ConnectionStateChangedEventArgs()
    {
        DBConnection = new SqlConnection();
        Result = false;
        UserName = string.Empty;
        CloseAnyDependentComponents = false;
    }
    #endregion
    #region Properties

    public DbConnection DBConnection { get; set; }

    public bool Result { get; set; }

    public string UserName { get; set; }

    public bool CloseAnyDependentComponents { get; set; }

    #endregion

}
