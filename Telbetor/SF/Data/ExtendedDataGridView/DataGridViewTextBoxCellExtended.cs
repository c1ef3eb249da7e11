using System.Drawing;
using System.Windows.Forms;

namespace Telbetor.SF.Data.ExtendedDataGridView;

/// <summary>
/// Text cell that can span several columns and rows: the owner cell paints over the whole span,
/// the cells it covers point at it through OwnerCell and paint nothing.
/// </summary>
public class DataGridViewTextBoxCellExtended : DataGridViewTextBoxCell, ISpannedCell
{
    private int m_ColumnSpan = 1;
    private int m_RowSpan = 1;
    private DataGridViewTextBoxCellExtended m_OwnerCell;

    public int ColumnSpan
    {
        get => m_ColumnSpan;
        set => SetSpan(value, m_RowSpan);
    }

    public int RowSpan
    {
        get => m_RowSpan;
        set => SetSpan(m_ColumnSpan, value);
    }

    /// <summary>
    /// The cell whose span covers this one; null for a cell that is not covered.
    /// </summary>
    public DataGridViewCell OwnerCell => m_OwnerCell;

    public override object Clone()
    {
        var clone = (DataGridViewTextBoxCellExtended)base.Clone();
        clone.m_ColumnSpan = m_ColumnSpan;
        clone.m_RowSpan = m_RowSpan;
        return clone;
    }

    /// <summary>
    /// Frees the cells of the old span and claims those of the new one. The cell must sit in a
    /// grid; the span is cut at the grid's last column and row.
    /// </summary>
    private void SetSpan(int columnSpan, int rowSpan)
    {
        if (DataGridView == null || columnSpan < 1 || rowSpan < 1) return;
        ForEachSpanned(m_ColumnSpan, m_RowSpan, cell => cell.m_OwnerCell = null);
        m_ColumnSpan = System.Math.Min(columnSpan, DataGridView.ColumnCount - ColumnIndex);
        m_RowSpan = System.Math.Min(rowSpan, DataGridView.RowCount - RowIndex);
        ForEachSpanned(m_ColumnSpan, m_RowSpan, cell => cell.m_OwnerCell = this);
        DataGridView.Invalidate();
    }

    private void ForEachSpanned(int columnSpan, int rowSpan, System.Action<DataGridViewTextBoxCellExtended> action)
    {
        for (var row = RowIndex; row < RowIndex + rowSpan && row < DataGridView.RowCount; row++)
            for (var column = ColumnIndex; column < ColumnIndex + columnSpan && column < DataGridView.ColumnCount; column++)
                if ((row != RowIndex || column != ColumnIndex) && DataGridView[column, row] is DataGridViewTextBoxCellExtended cell)
                    action(cell);
    }

    protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState,
        object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
        DataGridViewPaintParts paintParts)
    {
        if (m_OwnerCell != null)
        {
            // A covered cell is drawn by its owner.
            return;
        }
        if (m_ColumnSpan > 1 || m_RowSpan > 1)
        {
            var spanBounds = DataGridView.GetCellDisplayRectangle(ColumnIndex, rowIndex, false);
            for (var column = ColumnIndex + 1; column < ColumnIndex + m_ColumnSpan; column++)
                spanBounds.Width += DataGridView.Columns[column].Width;
            for (var row = rowIndex + 1; row < rowIndex + m_RowSpan; row++)
                spanBounds.Height += DataGridView.Rows[row].Height;
            cellBounds = new Rectangle(cellBounds.Location, spanBounds.Size);
            clipBounds = Rectangle.Union(clipBounds, cellBounds);
            graphics.SetClip(clipBounds);
        }
        base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
    }
}
