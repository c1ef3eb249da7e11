/*
 * Carries the outcome of a UI check: a pass flag, the read number and text, the parsed model, and
 * symbols that failed, which default to an empty array.
 */
using System;
using Telbetor.Data;
using Telbetor.Enums;

namespace Telbetor.Devices.Specialized.DeepLearningComputerVision
{
    public class TestUIResult<TEnum> where TEnum : struct, Enum
    {
        public bool Result { get; set; }

        public decimal NumericResult { get; set; }

        public string TextResult { get; set; }

        public UIModel<TEnum> UIModelResult { get; set; }

        public (TEnum, SymbolsFailed)[] SymbolsFailed { get; set; } = Array.Empty<(TEnum, SymbolsFailed)>();
    }
}
