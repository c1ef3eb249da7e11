using System;
using System.Data;
using System.Data.OleDb;

namespace Telbetor.SF.Data.Excell
{
    /// <summary>
    /// Represents an Excel file and allows direct CRUD operations on an Excel worksheet without the use of the Excel object model.
    /// </summary>
    public sealed class SimpleExcelWorksheet : IDisposable
    {
        #region Private fields

        private string          m_WorksheetName;
        private SimpleExcelWorksheetColumnInfo[]  m_ColumnsInformations;
        private DataTable       m_WorksheetContent;

        private OleDbDataAdapter m_DataAdapter;
        private OleDbConnection  m_Connection;
        private OleDbCommand     m_SelectCommand;
        private OleDbCommand     m_InsertCommand;
        private OleDbCommand     m_DeleteCommand;

        #endregion

        #region Constructors

        /// <summary>
        /// The connection is owned from here on: Dispose closes and disposes it. It should already
        /// be open, since GetColumns reads the schema only from an open connection and otherwise
        /// yields no columns.
        /// </summary>
        internal SimpleExcelWorksheet(string worksheetName, OleDbConnection connection)
        {
            this.m_WorksheetName = worksheetName;
            this.m_Connection = connection;
            
            // Runs before the commands exist, so it may only use the connection and worksheet name
            // set just above.
            m_ColumnsInformations = GetColumns();
            
            m_DataAdapter      = new OleDbDataAdapter();
            m_DeleteCommand    = new OleDbCommand();
            m_InsertCommand    = new OleDbCommand();
            m_SelectCommand    = new OleDbCommand();
            
            m_WorksheetContent = new DataTable();
            // Follows the UI culture, so sorting and string comparison inside the loaded table
            // depend on the user's locale.
            m_WorksheetContent.Locale = System.Globalization.CultureInfo.CurrentUICulture;
            m_DataAdapter.SelectCommand=this.m_SelectCommand;
            m_SelectCommand.Connection = m_Connection;
            m_InsertCommand.Connection = m_Connection;
        }
        /// <summary>
        /// Builds an empty worksheet with its own unopened connection: no name, no columns, and no
        /// SELECT text until Load sets it.
        /// </summary>
        private SimpleExcelWorksheet()
        {
            this.m_WorksheetName = String.Empty;
            m_ColumnsInformations = new SimpleExcelWorksheetColumnInfo[0];

            m_Connection = new OleDbConnection();
            m_DataAdapter      = new OleDbDataAdapter();
            m_DeleteCommand    = new OleDbCommand();
            m_InsertCommand    = new OleDbCommand();
            m_SelectCommand    = new OleDbCommand();
            m_WorksheetContent = new DataTable();
            m_WorksheetContent.Locale = System.Globalization.CultureInfo.CurrentUICulture;
            m_DataAdapter.SelectCommand=this.m_SelectCommand;
            m_SelectCommand.Connection = m_Connection;
            m_InsertCommand.Connection = m_Connection;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the content of the worksheet.
        /// </summary>
        public System.Data.DataTable WorksheetContent
        {
            get { return m_WorksheetContent; }
            set { m_WorksheetContent = value; }
        }
        /// <summary>
        /// Gets information about the columns of the worksheet.
        /// </summary>
        public System.Data.DataTable Schema
        {
            get
            {
                try
                {
                    // Each call goes back to the provider for fresh column metadata. The cached
                    // column list from GetColumns is not updated.
                    return this.m_Connection.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Columns, new object[] { null, null, m_WorksheetName, null });
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Excel worksheet name.
        /// </summary>
        public string WorksheetName
        {
            get { return m_WorksheetName; }
            set { m_WorksheetName = value; }
        }

        #endregion

        #region Public members

        /// <summary>
        /// Adds a row to the Excel worksheet.
        /// </summary>
        /// <returns>Returns bool</returns>
        public bool AddRow(DataRow row)
        {
            // Column names come from the row's column Captions, not from the worksheet, so every
            // caption must name an existing worksheet column.
            this.m_InsertCommand.CommandText = GenerateInsertStatement(row);
            return m_InsertCommand.ExecuteNonQuery() > 0;
        }
        /// <summary>
        /// Adds a row to the Excel worksheet using simple insert statement. To add a new row to the worksheet, the row should contain exactly the same number of colums as the worksheet
        /// </summary>
        public bool AddRowSimple(DataRow row)
        {
            // The statement has no column list, so values line up by position. The row must have
            // as many columns as the worksheet, in the same order.
            this.m_InsertCommand.CommandText = GenerateSimpleInsertStatement(row);
            return m_InsertCommand.ExecuteNonQuery() > 0;
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Cleans up resources.
        /// </summary>
        public void Dispose()
        {
            // Closes before disposing and then nulls the connection, so a second call skips both
            // steps.
            if (m_Connection != null && m_Connection.State == ConnectionState.Open)
                m_Connection.Close();

            if (m_Connection != null)
                m_Connection.Dispose();

            m_Connection = null;

            m_DeleteCommand.Dispose();
            m_InsertCommand.Dispose();
            m_SelectCommand.Dispose();
            m_WorksheetContent.Dispose();
            m_WorksheetName = null;

            m_DataAdapter.Dispose();

            // Throws NullReferenceException on a second Dispose, because m_ColumnsInformations is
            // set to null below.
            foreach (SimpleExcelWorksheetColumnInfo item in m_ColumnsInformations)
            {
                item.Dispose();
            }

            m_ColumnsInformations = null;
        }
        #endregion
        
        #region *** Columns info methods

        
        /// <summary>
        /// Returns an array of SimpleExcelWorksheetColumnInfo objects containing the information about all the columns in the Excel worksheet.
        /// </summary>
        /// <returns>SimpleExcelWorksheetColumnInfo[]</returns>
        public SimpleExcelWorksheetColumnInfo[] GetColumnsInformations()
        {
            return m_ColumnsInformations;
        }
        
        /// <summary>
        /// Returns a list of strings containing only the Excel worksheet column names.
        /// </summary>
        /// <returns>string[]</returns>
        public string[] GetColumnNames()
        {
            string[] colNames  = new string[m_ColumnsInformations.Length];
            for (int i = 0; i < m_ColumnsInformations.Length; i++)
            {
                colNames[i] = m_ColumnsInformations[i].ColumnName;
            }

            return colNames;
        }

        /// <summary>
        /// Loads the content of the Excel worksheet in a DataTable object.
        /// </summary>
        public void Load()
        {
            try
            {
                // Clears rows before columns so the table is empty again before the column list is
                // rebuilt.
                m_WorksheetContent.Rows.Clear();
                m_WorksheetContent.Columns.Clear();

                // Reads the columns again so the DataTable matches the sheet as it is now, not as
                // it was when this object was built.
                m_ColumnsInformations = GetColumns();
                foreach (SimpleExcelWorksheetColumnInfo item in m_ColumnsInformations)
                {
                    // Every column is typed string, so Fill gives text values whatever the cells
                    // hold.
                    m_WorksheetContent.Columns.Add(item.ColumnName, typeof(string));
                }


                // The name is put inside brackets as it is, so a name containing ']' ends the
                // identifier early.
                this.m_SelectCommand.CommandText = "SELECT * FROM [" + m_WorksheetName + "]";
                this.m_DataAdapter.Fill(this.m_WorksheetContent);
            }
            catch
            {
                throw;
            }
        }


        #endregion
        
        #region Private members

        private SimpleExcelWorksheetColumnInfo[] GetColumns()
        {
            
            System.Collections.Generic.List<SimpleExcelWorksheetColumnInfo> columnsInformations = new System.Collections.Generic.List<SimpleExcelWorksheetColumnInfo>();
            
            if (this.m_Connection.State == System.Data.ConnectionState.Open)
            {

                System.Data.DataTable dt = this.m_Connection.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Columns, new object[] { null, null, this.m_WorksheetName, null });
                System.Data.DataRow[] oRows = dt.Select(string.Empty, "ORDINAL_POSITION ASC");

                foreach (DataRow row in oRows)
                {
                    // Every column is recorded with the Memo type code (130) whatever the sheet
                    // holds, so DataTypeName gives "MEMO".
                    columnsInformations.Add(new SimpleExcelWorksheetColumnInfo(row["COLUMN_NAME"].ToString(), (int)SimpleExcelWorksheetColumnType.Memo));
                }
            }

            return columnsInformations.ToArray();
        }

        /// <summary>
        /// Generates an insert statement from a table row.
        /// </summary>
        /// <param name="row">The source row</param>
        /// <returns>The generated insert statement</returns>
        private string GenerateInsertStatement(DataRow row)
        {
            System.Text.StringBuilder insertStatement = new System.Text.StringBuilder();

            bool firstCol = true;
            insertStatement.AppendFormat("INSERT INTO [{0}](", m_WorksheetName);
            foreach (DataColumn col in row.Table.Columns)
            {
                if (!firstCol)
                    insertStatement.Append(",");

                firstCol = false;

                //Source table column name. It will be used as a column name in the worksheet.
                insertStatement.Append("[" + col.Caption + "]");
            }

            insertStatement.Append(") VALUES(");

            firstCol = true;
            for (int i = 0; i <= row.Table.Columns.Count - 1; i++)
            {
                // Only int columns are written without quotes. A DBNull is written as null.
                if (row.Table.Columns[i].DataType != typeof(int))
                {
                    if (row[i] == System.DBNull.Value)
                    {
                        insertStatement.Append("null");
                    }
                    else
                    {
                        insertStatement.Append("'");
                        // Doubling each single quote escapes it, e.g. O'Neil becomes 'O''Neil'.
                        insertStatement.Append(row[i].ToString().Replace("'", "''"));
                        insertStatement.Append("'");
                    }
                }
                else
                {
                    if (row[i] == System.DBNull.Value)
                        insertStatement.Append("null");
                    else
                        insertStatement.Append(row[i].ToString().Replace("'", "''"));
                }

                // Append the comma except in the end of the row
                if (i != row.Table.Columns.Count - 1)
                {
                    insertStatement.Append(",");
                }
            }

            insertStatement.Append(")");

            return insertStatement.ToString();
        }

        /// <summary>
        /// Generates an simple insert statement from a table row.
        /// </summary>
        /// <param name="row">The source row</param>
        /// <returns>The generated insert statement</returns>
        private string GenerateSimpleInsertStatement(DataRow row)
        {
            System.Text.StringBuilder insertStatement = new System.Text.StringBuilder();

            insertStatement.AppendFormat("INSERT INTO [{0}]", m_WorksheetName);
            insertStatement.Append(" VALUES(");

            // The value rules match GenerateInsertStatement, but no column list is sent.
            for (int i = 0; i <= row.Table.Columns.Count - 1; i++)
            {
                if (row.Table.Columns[i].DataType != typeof(int))
                {
                    if (row[i] == System.DBNull.Value)
                    {
                        insertStatement.Append("null");
                    }
                    else
                    {
                        insertStatement.Append("'");
                        insertStatement.Append(row[i].ToString().Replace("'", "''"));
                        insertStatement.Append("'");
                    }
                }
                else
                {
                    if (row[i] == System.DBNull.Value)
                        insertStatement.Append("null");
                    else
                        insertStatement.Append(row[i].ToString().Replace("'", "''"));
                }

                // Append the comma except in the end of the row
                if (i != row.Table.Columns.Count - 1)
                {
                    insertStatement.Append(",");
                }
            }

            insertStatement.Append(")");

            return insertStatement.ToString();
        }

                #endregion
    }
}
