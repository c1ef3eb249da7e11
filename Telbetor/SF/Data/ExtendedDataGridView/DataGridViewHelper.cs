/*
 * Extension methods that report whether a grid with hidden column or row headers uses single
 * horizontal or vertical cell borders.
 */
using System.Windows.Forms;

namespace Telbetor.SF.Data.ExtendedDataGridView;

public static class DataGridViewHelper
{
    /// <summary>
    /// True only with column headers hidden and either all advanced borders Single or cell borders
    /// SingleHorizontal.
    /// </summary>
    public static bool SingleHorizontalBorderAdded(this DataGridView dataGridView)
    {
        return !dataGridView.ColumnHeadersVisible &&
               ((dataGridView.AdvancedCellBorderStyle.All == DataGridViewAdvancedCellBorderStyle.Single) ||
                (dataGridView.CellBorderStyle == DataGridViewCellBorderStyle.SingleHorizontal));
    }


    /// <summary>
    /// Same test for hidden row headers with SingleVertical borders.
    /// </summary>
    public static bool SingleVerticalBorderAdded(this DataGridView dataGridView)
    {
        return !dataGridView.RowHeadersVisible &&
               ((dataGridView.AdvancedCellBorderStyle.All == DataGridViewAdvancedCellBorderStyle.Single) ||
                (dataGridView.CellBorderStyle == DataGridViewCellBorderStyle.SingleVertical));
    }
}
