using System.Data.SqlClient;

namespace Telbetor.SF.ArchiveAccess;

/// <summary>
/// This delegate is used to hook up a general action of the archive transportion unit.
/// </summary>
/// <param name="dataConnection">Data base connection</param>
public delegate void RunArchiveAccess(SqlConnection dataConnection);
