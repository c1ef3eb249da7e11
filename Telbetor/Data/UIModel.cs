/*
 * One reading as shown to the user: its timestamp, its text, and its numeric value with and
 * without multiplier. It also holds the symbol flags, both as one enum value and as an array.
 */
using System;

namespace Telbetor.Data
{
    public struct UIModel<TEnumFlags> where TEnumFlags : Enum
    {
        public DateTimeOffset TimeStamp { get; set; }

        public string Text { get; set; }

        public bool IsNumericValueParseable { get; set; }

        public decimal NumericValue { get; set; }

        public decimal NumericValueWithoutMultiplier { get; set; }

        public TEnumFlags Symbols { get; set; }

        public TEnumFlags[] SymbolsArray { get; set; }
    }
}
