/*
 * Checks the data helpers against files in a folder of their own: a CSV export built from a values
 * table, an analysis table and grid columns, an XML save that XmlLoad reads back, the CREATE TABLE
 * text asked for a workbook sheet, and cell spanning in the extended grid. xUnit makes a new
 * instance for every test, so the field initializer gives each test a fresh folder. Dispose then
 * deletes that folder together with everything written into it.
 */
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Telbetor.SF.Data;
using Telbetor.SF.Data.Excell;
using Telbetor.SF.Data.ExtendedDataGridView;
using Telbetor.SF.Data.XmlData;
using Telbetor.SF.Workstation;
using Xunit;

namespace Telbetor.Tests.Sessions
{
    public sealed class DataTests : IDisposable
    {
        /// <summary>
        /// A GUID in N form gives a name of hex digits only, so two test instances never share a
        /// folder or see each other's files.
        /// </summary>
        private readonly string m_Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sessions-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// The delete is recursive, so files the tests leave behind do not keep the folder in
        /// place.
        /// </summary>
        public void Dispose() => Directory.Delete(m_Folder, true);

        [Fact]
        public void CsvFileSaveWritesTheGridColumnsOfEachAnalysedLine()
        {
            var values = new DataTable();
            foreach (var name in new[] { "m_ColumnCheckedStageName", "m_ColumnCheckedParameterName", "Value", "Unit" }) values.Columns.Add(name);
            values.Rows.Add("Stage 1", "U", "230,1", "V");
            values.Rows.Add("Stage 1", "I", "5", "A");
            // An apostrophe in a stage name must not stop its row from being matched; the expected
            // Second line depends on it.
            values.Rows.Add("Stage O'Neil", "U", "12", "V");
            var analysis = new DataTable();
            foreach (var name in new[] { "Stage", "Line", "Parameter" }) analysis.Columns.Add(name);
            analysis.Rows.Add("Stage 1", " Napięcie ", "U");
            analysis.Rows.Add("Stage O'Neil", "Second", "U");
            // The grid columns give the header text and the order of the exported columns. Comment
            // has no column in the values table, so Uwagi is expected to be left out.
            var grid = new DataGridView();
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Value", HeaderText = "Wartość" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Comment", HeaderText = "Uwagi" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Unit", HeaderText = "Jedn." });

            Assert.True(CsvFileSave.SaveDataToCsv(values, analysis, grid, m_Folder, "result.csv"));

            // Expected is a fixed Stage name header, then for each analysed line its trimmed Line
            // text and the matched values in grid order, each followed by an empty line. The file
            // is read back as Windows-1250 so that the Polish letters compare equal.
            Assert.Equal(new[] { "Stage name;Wartość;Jedn.", "Napięcie;230,1;V", "", "Second;12;V", "" },
                File.ReadAllLines(Path.Combine(m_Folder, "result.csv"), Encoding.GetEncoding("Windows-1250")));
        }

        [Fact]
        public void XmlSaveWritesWhatXmlLoadReadsBack()
        {
            var path = Path.Combine(m_Folder, "WorkstationPatterns.xml");
            var patterns = new List<WorkstationPattern>
            {
                new WorkstationPattern { DeviceTypeId = 7, DeviceName = "Calibrator", SerialNumber = "C123",
                    PatternParameters = { new WorkstationPatternParameter { ParameterName = "U", NumericRealValue = 229.98, ParameterInsertDate = new DateTime(2024, 5, 6) } } }
            };
            // Saving twice to one path must replace the file rather than add to it; Single below
            // fails if two patterns come back.
            XmlSave.SaveData(patterns, path);
            XmlSave.SaveData(patterns, path);

            var loaded = new XmlLoad<List<WorkstationPattern>>().LoadData(path).Single();
            var parameter = loaded.PatternParameters.Single();
            Assert.Equal((7, "Calibrator", "C123"), (loaded.DeviceTypeId, loaded.DeviceName, loaded.SerialNumber));
            Assert.Equal(("U", 229.98, new DateTime(2024, 5, 6)), (parameter.ParameterName, parameter.NumericRealValue, parameter.ParameterInsertDate));
            // NumericUncertanityValue is never set, so NaN here means an unset uncertainty starts
            // as NaN and keeps that value through the XML.
            Assert.True(double.IsNaN(parameter.NumericUncertanityValue));
            // A missing file is reported by an exception, not by an empty list.
            Assert.Throws<FileNotFoundException>(() => new XmlLoad<List<WorkstationPattern>>().LoadData(Path.Combine(m_Folder, "none.xml")));
        }

        /// <summary>
        /// The workbook's file goes through an OLE DB Excel provider, which Mono has not (its
        /// OleDbConnection throws NotImplementedException): what can run here is the sheet it asks for.
        /// </summary>
        [Fact]
        public void SimpleExcelWorkbookAsksForASheetWithTheGivenColumns()
        {
            // The statement builder is private and static, so it is reached through reflection and
            // given a sheet name and two column descriptions.
            var statement = typeof(SimpleExcelWorkbook).GetMethod("GenerateCreateTableStatement", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
                .Invoke(null, new object[] { "Q1 Sales", new[] { new SimpleExcelWorksheetColumnInfo("Unit Price", SimpleExcelWorksheetColumnType.Currency), new SimpleExcelWorksheetColumnInfo("Taken", SimpleExcelWorksheetColumnType.DateTime) } });
            // Spaces become underscores in the table name and the column names, and the table name
            // is bracketed. Each type is written in upper case, and the columns are joined by
            // commas with no spaces.
            Assert.Equal("CREATE TABLE [Q1_Sales](Unit_Price CURRENCY,Taken DATETIME)", statement);
        }

        [Fact]
        public void ExtendedGridCellSpansColumnsAndRowsWithinTheGrid()
        {
            // Without the new-row line the grid holds exactly three rows, and the span limits
            // below are worked out from that.
            using (var grid = new DataGridView { AllowUserToAddRows = false })
            {
                // Extended columns make every cell a DataGridViewTextBoxCellExtended, so the casts
                // to it and to ISpannedCell hold.
                for (var i = 0; i < 3; i++) grid.Columns.Add(new DataGridViewTextBoxColumnExtended());
                grid.Rows.Add(3);
                var owner = (DataGridViewTextBoxCellExtended)grid[1, 1];
                // The owner sits at column 1, row 1 of a 3 by 3 grid, so only columns 1 to 2 and
                // rows 1 to 2 fit. A column span of 5 is cut to 2, and a row span of 2 stays as it
                // is.
                owner.ColumnSpan = 5;
                owner.RowSpan = 2;
                Assert.Equal((2, 2), (owner.ColumnSpan, owner.RowSpan));
                // Cells inside the span point back to their owner; cells outside it, such as the
                // one to its left, have no owner.
                Assert.Same(owner, ((ISpannedCell)grid[2, 2]).OwnerCell);
                Assert.Null(((ISpannedCell)grid[0, 1]).OwnerCell);
                // Shrinking the column span frees column 2 but keeps the lower cell of column 1
                // covered by the row span.
                owner.ColumnSpan = 1;
                Assert.Null(((ISpannedCell)grid[2, 2]).OwnerCell);
                Assert.Same(owner, ((ISpannedCell)grid[1, 2]).OwnerCell);

                // With column headers visible and the default border style, no single horizontal
                // border is expected. Hiding the headers and choosing SingleHorizontal changes
                // that, and it still does not count as a vertical border.
                Assert.False(grid.SingleHorizontalBorderAdded());
                grid.ColumnHeadersVisible = false;
                grid.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
                Assert.True(grid.SingleHorizontalBorderAdded());
                Assert.False(grid.SingleVerticalBorderAdded());
            }
        }
    }
}
