/*
 * Writes a semicolon-separated text file in which each analysis row pulls its matching rows from
 * the original-values table. The header line is a stage title followed by the header texts of grid
 * columns bound to existing table columns. Each data line is the line name followed by those
 * columns' values, in grid order.
 */
using System.Collections.Generic;
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Telbetor.SF.Data
{
   public static class CsvFileSave
    {
        public static bool SaveDataToCsv(
         DataTable dataTableOriginalValues,
         DataTable  dataTableAnalysis,
         DataGridView dataGridViewComponentValue,
         string directoryPath,
         string fileName)
        {
            List<string> lines = new();
            // Maps output position to bound column name, so every data line follows the header's
            // order; if only grid columns 0 and 2 are bound to table columns, it holds {0: name of
            // col 0, 1: name of col 2}.
            Dictionary<int, string> columnNameDictionary = new();

            
            System.Text.StringBuilder lineHeader = new();
            lineHeader.Append(Telbetor.SF.Properties.Resources.C_StageName);
            
            int columnCounter = 0;
            for (int i = 0; i < dataGridViewComponentValue.ColumnCount; i++)
            {
                DataGridViewColumn column = dataGridViewComponentValue.Columns[i];
                // Grid columns whose DataPropertyName is not a table column get no header entry
                // and no value.
                if (!dataTableOriginalValues.Columns.Contains(column.DataPropertyName))
                    continue;
                lineHeader.Append(";");
                lineHeader.Append(column.HeaderText);
                columnNameDictionary.Add(columnCounter, column.DataPropertyName);
                columnCounter++;
            }
            lines.Add(lineHeader.ToString());

            for (int i = 0; i < dataTableAnalysis.Rows.Count; i++)
            {
                // Analysis rows are read by position: column 0 is the stage, 1 the line name and 2
                // the parameter.
                var stageName = dataTableAnalysis.Rows[i][0].ToString();
                var lineName = dataTableAnalysis.Rows[i][1].ToString();
                var parameterName = dataTableAnalysis.Rows[i][2].ToString();
                // Doubling single quotes keeps a name that contains a quote from ending the
                // filter's string literal early.
                var filter = $"m_ColumnCheckedStageName LIKE '{stageName.Replace("'", "''")}' AND m_ColumnCheckedParameterName LIKE '{parameterName.Replace("'", "''")}'";
                foreach (DataRow dataRow in dataTableOriginalValues.Select(filter))
                {
                    System.Text.StringBuilder line = new();
                    line.Append(lineName.Trim());
                    for (int i2 = 0; i2 < columnNameDictionary.Count; i2++)
                    {
                        line.Append(";");
                        line.Append(dataRow[columnNameDictionary[i2]].ToString());
                    }
                    lines.Add(line.ToString());
                }
                // A blank line closes each analysis row's group, even when no original row
                // matched.
                lines.Add("");
            }

            File.WriteAllLines(
                     $"{directoryPath}\\{fileName}",
                     lines,
                     System.Text.Encoding.GetEncoding("Windows-1250"));
            // Returns true whenever the write completes; an I/O error from the write leaves as an
            // exception instead.
            return true;
        }



    }
}
