using System.Windows.Forms;

namespace Telbetor.SF.Data.ExtendedDataGridView;

/// <summary>Столбец DataGridView для displaying Text.</summary>
public class DataGridViewTextBoxColumnExtended : DataGridViewColumn
{
  /// <summary>Initializes a new instance.</summary>
  public DataGridViewTextBoxColumnExtended() : base(new DataGridViewTextBoxCellExtended())
  {
  }
}
