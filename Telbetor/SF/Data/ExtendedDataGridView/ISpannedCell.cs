using System.Windows.Forms;

namespace Telbetor.SF.Data.ExtendedDataGridView
{
    /// <summary>
    /// represents spanned cell in grid
    /// </summary>
   public interface ISpannedCell
   {
      /// <summary>
      /// Get actual column span value
      /// </summary>
      int ColumnSpan { get; }
      /// <summary>
      /// get actual row span value
      /// </summary>
      int RowSpan { get; }
      /// <summary>
      /// Get owning cell. The owning cell contains row and column span values of itself and spanned cells.
      /// </summary>
      DataGridViewCell OwnerCell { get; }
   }
}
