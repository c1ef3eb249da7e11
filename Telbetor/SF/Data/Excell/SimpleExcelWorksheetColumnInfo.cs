using System;

namespace Telbetor.SF.Data.Excell
{
    /// <summary>
    /// Represents information for a column from a worksheet.
    /// </summary>
    public sealed class SimpleExcelWorksheetColumnInfo : IDisposable
    {
        #region * Private fields
        private string m_ColumnName = String.Empty;
        private int m_DataTypeCode;
        #endregion

        #region * Constructors
        /// <summary>
        /// Creates a new instance of the SimpleExcelWorksheetColumnInfo class.
        /// </summary>
        /// <param name="columnName">The name of the column in the Excel worksheet.</param>
        /// <param name="dataType">A SimpleExcelWorksheetColumnType object representing the type of the column.</param>
        public SimpleExcelWorksheetColumnInfo(string columnName, SimpleExcelWorksheetColumnType dataType)
        {
            // The enum value is stored as its int code, so DataType can read it back by casting.
            this.m_ColumnName = columnName;
            this.m_DataTypeCode = (int)dataType;
        }

        /// <summary>
        /// Leaves the type code at 0.
        /// </summary>
        internal SimpleExcelWorksheetColumnInfo()
        {
            this.m_ColumnName = String.Empty;
        }

        /// <summary>
        /// Lets internal callers pass a raw code that may not be a defined
        /// SimpleExcelWorksheetColumnType value.
        /// </summary>
        internal SimpleExcelWorksheetColumnInfo(string columnName, int dataTypeCode)
        {
            this.m_ColumnName = columnName;
            this.m_DataTypeCode = dataTypeCode;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets a value representing the type of the field.
        /// </summary>
        public int DataTypeCode
        {
            get { return this.m_DataTypeCode; }
        }


        /// <summary>
        /// Gets or sets the name of the column.
        /// </summary>
        public string ColumnName
        {
            set { this.m_ColumnName = value; }
            get { return this.m_ColumnName; }
        }

        /// <summary>
        /// Gets a SimpleExcelWorksheetColumnType representing the type of the field.
        /// </summary>
        public SimpleExcelWorksheetColumnType DataType
        {
            get
            {
                try
                {
                    // Casting an int to an enum never throws, so an undefined code is returned as
                    // it is instead of raising an error.
                    return (SimpleExcelWorksheetColumnType)m_DataTypeCode;
                }
                catch (InvalidCastException)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the name of the worksheet data type of the field.
        /// </summary>
        public string DataTypeName
        {
            get
            {
                // The default covers Memo and any code without a matching case, including
                // undefined ones.
                string dataTypeName = "MEMO";

                try
                {
                    switch ((SimpleExcelWorksheetColumnType)m_DataTypeCode)
                    {
                        case SimpleExcelWorksheetColumnType.Boolean:
                            dataTypeName = "BIT";
                            break;
                        case SimpleExcelWorksheetColumnType.Currency:
                            dataTypeName = "CURRENCY";
                            break;
                        case SimpleExcelWorksheetColumnType.DateTime:
                            dataTypeName = "DATETIME";
                            break;
                        case SimpleExcelWorksheetColumnType.Numeric:
                            // Numeric maps to DOUBLE, so decimal values stored in such a column
                            // keep their fraction.
                            dataTypeName = "DOUBLE";
                            break;
                        case SimpleExcelWorksheetColumnType.Memo:
                            break;
                        default:
                            break;
                    }
                }
                catch (InvalidCastException)
                {

                }

                return dataTypeName;
            }
        }

        #endregion

        #region *** Public methods
        /// <summary>
        /// Cleans up resources and releases memory.
        /// </summary>
        public void Dispose()
        {
            // Only drops the name, and there is nothing unmanaged to release. ColumnName reads
            // null afterwards.
            this.m_ColumnName = null;
        }



        #endregion

        #region *** Public methods
        /// <summary>
        /// Sets the column data type handled by the queries used in SimpleExcelWorksheet.
        /// </summary>
        /// <param name="type"></param>
        public void SetDataType(SimpleExcelWorksheetColumnType type)
        {
            this.m_DataTypeCode = (int)type;
        }
        #endregion
    }
}
