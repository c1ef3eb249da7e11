/*
 * Opens Excel workbooks through OLE DB and exposes their sheets as SimpleExcelWorksheet objects.
 * The two static factories choose the ACE provider for .xlsx or the Jet provider for .xls from the
 * file extension, open the connection, and then call ImportWorksheets, which rebuilds the
 * worksheet list from the provider's table schema. Creating a workbook also runs a CREATE TABLE
 * for its first sheet before that import. Every worksheet is built on the single connection held
 * here, which Open, Close and Dispose manage. Two static helpers write Jet Excel engine settings
 * under HKLM that affect how column types are guessed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Xml;
using System.Data.OleDb;
using System.Text;

using Telbetor.SF.Data;


namespace Telbetor.SF.Data.Excell;

/// 
/// This class represents a wrapper of XLS document structure.
/// 
public sealed class SimpleExcelWorkbook : IDisposable
{
  #region Fields (2)

  // List of worksheets in current workbook.

  /// <summary>List of worksheets.</summary>
  List<SimpleExcelWorksheet> m_Worksheets;

  // Current connection associated with the XLS document.

  /// <summary>Connection.</summary>
  OleDbConnection m_Connection;

  #endregion Fields

  #region Constructors (1)

  // Prevents direct instantiation.
  SimpleExcelWorkbook()
  {
    // The connection starts with no connection string; only the factory methods set one and open
    // it.
    m_Worksheets = [];
    m_Connection = new OleDbConnection();
  }

  #endregion Constructors

  #region Properties (1)

  /// <summary>Подключение.</summary>
  public OleDbConnection Connection
  {
    // The setter swaps the connection without closing the old one, and Open, Close and Dispose
    // then act only on the new one.
    get => m_Connection;
    set => m_Connection = value;
  }

  #endregion Properties

  #region Methods (12)

  // Public methods. (10) 

  /// <summary>New workbook creator.</summary>
  /// <param name="directoryPath"></param>
  /// <param name="workbookFileName"></param>
  /// <param name="firstWorksheetName"></param>
  /// <param name="columnsInformations"></param>
  /// <returns></returns>
  /// <exception cref="ArgumentException"></exception>
  public static SimpleExcelWorkbook CreateNewWorkbook
  (
    string directoryPath, string workbookFileName,
    string firstWorksheetName,
    params SimpleExcelWorksheetColumnInfo[] columnsInformations
  )
  {
    // The parts are joined with a single backslash, so "out" and "book.xls" give "out\book.xls"; a
    // directory that already ends in a backslash yields a doubled one.
    string workbookPath = directoryPath + "\\" + workbookFileName;
    var ret = new SimpleExcelWorkbook();
    try
    {
      string strCon = string.Empty;
      // The extension test is ordinal and so case-sensitive: "book.XLSX" matches neither branch
      // and ends in the ArgumentException below. The test uses the trimmed path, but the
      // connection string gets the untrimmed one.
      if (workbookPath.Trim().EndsWith(".xlsx", StringComparison.Ordinal))
      {
        // HDR=YES makes the first row hold column names, which is what the CREATE TABLE column
        // list fills in.
        strCon = string.Format
        (
          System.Globalization.CultureInfo.CurrentCulture,
          "Provider = Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=\"Excel 12.0 Xml;HDR = YES\";",
          workbookPath
        );
      }
      else if (workbookPath.Trim().EndsWith(".xls", StringComparison.Ordinal))
      {
        strCon = string.Format
        (
          System.Globalization.CultureInfo.CurrentCulture,
          "Provider = Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=\"Excel 8.0;HDR = YES\";",
          workbookPath
        );
      }
      else
      {
        throw new ArgumentException(Telbetor.Properties.Resources.M_InvalidFileType);
      }
      //
      ret.m_Connection.ConnectionString = strCon;
      // The connection must be open before AddNewWorksheet, because the command runs on it.
      ret.m_Connection.Open();
    }
    catch
    {
      throw;
    }
    ret.AddNewWorksheet(firstWorksheetName, columnsInformations);
    // The import runs after the table is created, so the new sheet appears in the worksheet list.
    ret.ImportWorksheets();
    return ret;
  }

  #region  Registry settings access routines.

  /// <summary>Установить TypeGuessRows.</summary>
  /// <param name="amount"></param>
  /// <returns></returns>
  public static bool SetRegistryTypeGuessRows(int amount)
  {
    try
    {
      // The key is opened writable; a missing key gives false rather than an exception.
      var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey
      (
        "SOFTWARE\\Microsoft\\Jet\\4.0\\Engines\\Excel", true
      );
      if (key == null) return false;
      var valueNames = new List<string>(key.GetValueNames());
      if (valueNames.Contains("TypeGuessRows"))
      {
        // The stored value is compared as text with the culture-formatted amount. If it is "8" and
        // amount is 0, the value is rewritten; an equal value is left as is and the method still
        // returns true.
        if (!key.GetValue("TypeGuessRows").ToString().
          Equals(amount.ToString(System.Globalization.CultureInfo.CurrentCulture)))
        {
          key.SetValue("TypeGuessRows", amount);
        }
      }
      else
      {
        key.SetValue("TypeGuessRows", amount);
      }
    }
    catch (IOException) { return false; }
    catch (ObjectDisposedException) { return false; }
    catch (UnauthorizedAccessException) { return false; }
    catch (ArgumentException) { return false; }
    catch (System.Security.SecurityException) { return false; }
    //
    return true;
  }

  /// <summary>Установить ImportMixedTypes.</summary>
  /// <param name="types"></param>
  /// <returns></returns>
  public static bool SetRegistryImportMixedTypes(string types)
  {
    try
    {
      var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey
      (
        "SOFTWARE\\Microsoft\\Jet\\4.0\\Engines\\Excel", true
      );
      if (key == null) return false;
      var valueNames = new List<string>(key.GetValueNames());
      // This has the same flow as the TypeGuessRows helper, but the string is compared with
      // ordinal Equals, so a value that differs only in case is rewritten.
      if (valueNames.Contains("ImportMixedTypes"))
      {
        if (!key.GetValue("ImportMixedTypes").ToString().Equals(types))
        {
          key.SetValue("ImportMixedTypes", types);
        }
      }
      else
      {
        key.SetValue("ImportMixedTypes", types);
      }
    }
    catch (IOException) { return false; }
    catch (ObjectDisposedException) { return false; }
    catch (UnauthorizedAccessException) { return false; }
    catch (ArgumentException) { return false; }
    catch (System.Security.SecurityException) { return false; }
    //
    return true;
  }

  #endregion

  /// <summary>Привязаться к существующей электронной книге.</summary>
  /// <param name="workbookPath"></param>
  /// <returns></returns>
  /// <exception cref="ArgumentException"></exception>
  public static SimpleExcelWorkbook BindToExistingWorkbook(string workbookPath)
  {
    var ret = new SimpleExcelWorkbook();
    try
    {
      string strCon = string.Empty;
      if (workbookPath.Trim().EndsWith(".xlsx", StringComparison.Ordinal))
      {
        // HDR=NO reads the first row as data and names columns F1, F2 and so on; IMEX=1 puts the
        // driver in import mode, where mixed-type columns follow the ImportMixedTypes setting.
        strCon = string.Format
        (
          System.Globalization.CultureInfo.CurrentCulture,
          "Provider = Microsoft.ACE.OLEDB.12.0;Data Source={0};Extended Properties=\"Excel 12.0 Xml;HDR = NO;IMEX = 1\";",
          workbookPath
        );
      }
      else if (workbookPath.Trim().EndsWith(".xls", StringComparison.Ordinal))
      {
        strCon = string.Format
        (
          System.Globalization.CultureInfo.CurrentCulture,
          "Provider = Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=\"Excel 8.0;HDR = NO;IMEX = 1\";",
          workbookPath
        );
      }
      else
      {
        throw new ArgumentException(Telbetor.Properties.Resources.M_InvalidFileType);
      }
      //
      ret.m_Connection.ConnectionString = strCon;
      ret.m_Connection.Open();
      ret.ImportWorksheets();
    }
    catch
    {
      throw;
    }
    return ret;
  }

  /// <summary>Get the worksheets information stored in the current workbook.</summary>
  /// <returns></returns>
  public SimpleExcelWorksheet[] GetWorksheets()
  {
    // The array is a new copy, so changing it does not change the internal list, but its elements
    // are the same worksheet objects.
    return m_Worksheets.ToArray();
  }

  /// <summary>Get only the worksheets names stored in the current workbook.</summary>
  /// <returns></returns>
  public string[] GetWorksheetNames()
  {
    var ret = new string[m_Worksheets.Count];
    for (int i = 0; i < m_Worksheets.Count; i++)
    {
      ret[i] = m_Worksheets[i].WorksheetName;
    }
    return ret;
  }

  /// <summary>Adds a new XLS worksheet (table) into the current workbook.</summary>
  /// <param name="worksheetName"></param>
  /// <param name="columnsInformations"></param>
  /// <returns></returns>
  public bool AddNewWorksheet(string worksheetName, params SimpleExcelWorksheetColumnInfo[] columnsInformations)
  {
    // The worksheet list is not refreshed here, so the new sheet is missing from GetWorksheets
    // until ImportWorksheets runs again.
    using (var cmd = new OleDbCommand(GenerateCreateTableStatement(worksheetName, columnsInformations), m_Connection))
    {
      // The result is true only when the provider reports affected rows for the CREATE TABLE.
      return cmd.ExecuteNonQuery() > 0;
    }
  }

  /// <summary>Closes the connections.</summary>
  public void Close()
  {
    if (m_Connection != null && m_Connection.State == ConnectionState.Open)
    {
      m_Connection.Close();
    }
  }
  /// <summary>Открывает подключение.</summary>
  public void Open()
  {
    // Checking the state lets Open be called again after Close without an error; after Dispose the
    // null check makes it do nothing.
    if (m_Connection != null && m_Connection.State != ConnectionState.Open)
    {
      m_Connection.Open();
    }
  }

  /// <summary>Выполните определяемые приложением задачи, связанные с удалением, высвобождением или сбросом неуправляемых ресурсов.</summary>
  public void Dispose()
  {
    if (m_Connection != null && m_Connection.State == ConnectionState.Open)
    {
      m_Connection.Close();
    }
    if (m_Connection != null) m_Connection.Dispose();
    // Setting the field to null turns later Open and Close calls into no-ops instead of calls on a
    // disposed object.
    m_Connection = null;
    //
    foreach (var item in m_Worksheets)
    {
      item.Dispose();
    }
  }

  // Private methods. (2) 

  /// <summary>Create create table statement.</summary>
  /// <param name="worksheetName"></param>
  /// <param name="columnsInformations"></param>
  /// <returns></returns>
  private static string GenerateCreateTableStatement
  (
    string worksheetName,
    params SimpleExcelWorksheetColumnInfo[] columnsInformations
  )
  {
    // Spaces in the sheet and column names become underscores. For example, sheet "My Sheet" with
    // columns "First Name" TEXT and Age NUMBER gives "CREATE TABLE [My Sheet]" with the sheet part
    // written as My_Sheet and the columns as "First_Name TEXT,Age NUMBER". Column names are not
    // bracketed.
    var sb = new StringBuilder();
    bool flagFirstRun = true;
    //
    sb.AppendFormat
    (
      "CREATE TABLE [{0}](",
      worksheetName.Replace(' ', '_')
    );
    //
    flagFirstRun = true;
    foreach (var item in columnsInformations)
    {
      // The flag puts a comma before every column except the first; with no columns the statement
      // ends in "()".
      if (!flagFirstRun)
      {
        sb.Append(",");
      }
      flagFirstRun = false;
      sb.AppendFormat
      (
        "{0} {1}",
        item.ColumnName.Replace(' ', '_'),
        item.DataTypeName
      );
    }
    sb.Append(")");
    //
    return sb.ToString();
  }

  private void ImportWorksheets()
  {
    try
    {
      // The restriction array limits the schema rows to TABLE_TYPE "TABLE".
      var dtExcelSchema = m_Connection.GetOleDbSchemaTable
      (
        OleDbSchemaGuid.Tables_Info,
        new object[] { null, null, null, "TABLE" }
      );
      // The list is cleared only after the schema has been read, so a failed schema call leaves
      // the old list intact.
      m_Worksheets.Clear();
      // In this DataTable filter, '' inside a literal is an escaped quote, so the second pattern
      // matches names ending in $' (quoted sheet names). Names without the trailing $, such as
      // named ranges, are skipped. The rows are sorted by name.
      foreach (DataRow row in dtExcelSchema.Select("TABLE_NAME LIKE '*$' OR TABLE_NAME LIKE '*$'''", "TABLE_NAME ASC"))
      {
        m_Worksheets.Add(new SimpleExcelWorksheet(row["TABLE_NAME"].ToString(), m_Connection));
      }
    }
    catch
    {
      throw;
    }
  }

  #endregion Methods

}
