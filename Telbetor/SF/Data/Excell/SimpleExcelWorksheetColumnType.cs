namespace Telbetor.SF.Data.Excell;

  /// <summary> enumeration of worksheet supported column types</summary>
    public enum SimpleExcelWorksheetColumnType
   {
      /// <summary>Undefined column data type</summary>
      None = 0,
      /// <summary>Double data type</summary>
      Numeric = 5,
      /// <summary>Currency data type</summary>
      Currency = 6,
      /// <summary>Date and time data type</summary>
      DateTime = 7,
      /// <summary>Boolean data type</summary>
      Boolean = 0xB,
      /// <summary>Memo data type</summary>
      Memo = 130,
   }
