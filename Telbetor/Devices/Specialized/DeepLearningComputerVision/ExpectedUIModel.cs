/*
 * Holds what a UI check expects to find: text, an optional decimal range, and per-flag symbol
 * expectations.
 */
using System;
using Telbetor.Enums;

namespace Telbetor.Devices.Specialized.DeepLearningComputerVision
{
    public class ExpectedUIModel<TEnumFlags> where TEnumFlags : struct, Enum
    {
        public string Text { get; set; }

        public (decimal min, decimal max)? Numeric { get; set; }

        public (TEnumFlags, SymbolExpected)[] Symbols { get; set; }
    }
}
