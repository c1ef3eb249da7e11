/*
 * Checks a UI model read from a device against expected symbols, a numeric range and an exact
 * text, and logs each outcome in colour. ValidateResult builds an ExpectedUIModel, converting flag
 * pairs through FlagsToArray when given, then runs TestUIModel and throws
 * OperationCanceledException on failure. TestUIModel reads a fresh model on each attempt, up to
 * retryMax times, and ANDs every enabled check into one Result. It stops at the first attempt that
 * passes, and the returned TestUIResult holds the values of the last attempt.
 */
using Telbetor.Data;
using Telbetor.Enums;
using Telbetor.UI;
using Telbetor.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace Telbetor.Devices.Specialized.DeepLearningComputerVision;

public static class UIModelValidator<TEnumFlags> where TEnumFlags : struct, Enum
{
    /// <summary>
    /// A zero-valued member named "None" is skipped everywhere, because HasFlag(0) is true for any
    /// value and would otherwise always count as expected or forbidden.
    /// </summary>
    private const string OmitFlag = "None";

    public static void ValidateResult(ILogger logger, IUserInterfaceReader<TEnumFlags> jetson, string? text = null, (decimal, decimal)? numeric = null, (TEnumFlags, TEnumFlags)? requiredSymbols = null, int retryMax = 1)
    {
        // Example: (A|B, C) becomes [(A, Present), (B, Present), (C, Missing)] before the shared
        // overload runs.
        var symbols = requiredSymbols is null ? null : FlagsToArray(requiredSymbols.Value.Item1, requiredSymbols.Value.Item2);
        ValidateResult(logger, jetson, text, numeric, symbols, retryMax);
    }

    public static void ValidateResult(ILogger logger, IUserInterfaceReader<TEnumFlags> jetson, string? text = null, (decimal, decimal)? numeric = null, (TEnumFlags, SymbolExpected)[]? requiredSymbols = null, int retryMax = 1)
    {
        var expectedModel = new ExpectedUIModel<TEnumFlags>
        {
            Numeric = numeric,
            Text = text,
            Symbols = requiredSymbols
        };

        var result = TestUIModel(logger, jetson.GetUIModel, expectedModel, retryMax);

        if (result.Result is false)
        {
            // Details are already logged by the checks, so the caller only gets a cancellation.
            throw new OperationCanceledException();
        }
    }

    private static void LogError(ILogger logger)
    {
        logger.Log(Specialized.Properties.Resources.M_TestFailed, Color.Red, newLine: true);
    }

    public static TestUIResult<TEnumFlags> TestUIModel(ILogger logger, Func<UIModel<TEnumFlags>> getUImodel, ExpectedUIModel<TEnumFlags> expectedModel, int retryMax = 1)
    {
        var result = new TestUIResult<TEnumFlags>();

        // With retryMax of zero or less, the device is never read and the result comes back as
        // constructed.
        for (var retry = 0; retry < retryMax; retry++)
        {
            // Result is reset on each attempt so a failure from an earlier read doesn't carry into
            // a later one.
            result.Result = true;

            var model = getUImodel();
            result.UIModelResult = model;

            if (expectedModel.Symbols != null)
            {
                CheckSymbols(logger, expectedModel.Symbols, model, result);
            }

            if (expectedModel.Numeric != null)
            {
                CheckNumericValue(logger, expectedModel.Numeric, model, result);
            }

            if (expectedModel.Text != null)
            {
                CheckTextValue(logger, expectedModel.Text, model, result);
            }

            if (result.Result)
            {
                break;
            }

            else if (retry < retryMax - 1)
            {
                // The retry message is logged only when another attempt actually follows.
                logger.Log(Specialized.Properties.Resources.M_Retry, Color.Black, newLine: true);
            }
        }

        return result;
    }

    private static void CheckSymbols(ILogger logger, (TEnumFlags, SymbolExpected)[] expected, UIModel<TEnumFlags> model, TestUIResult<TEnumFlags> result)
    {
        var expectedSymbols = expected.Where(i => OmitFlag != Enum.GetName(typeof(TEnumFlags), i.Item1) && i.Item2 == SymbolExpected.Present).Select(i => i.Item1);
        var forbiddenSymbols = expected.Where(i => OmitFlag != Enum.GetName(typeof(TEnumFlags), i.Item1) && i.Item2 == SymbolExpected.Missing).Select(i => i.Item1);

        // Except and Intersect are set operations, so a symbol listed twice is reported once.
        var missing = expectedSymbols.Except(model.SymbolsArray).ToArray();
        var excessive = forbiddenSymbols.Intersect(model.SymbolsArray).ToArray();

        // Missing symbols are listed before excessive ones; an empty array means the symbol check
        // passed.
        result.SymbolsFailed = missing.Select(i => (i, SymbolsFailed.Missing)).Concat(
                                excessive.Select(i => (i, SymbolsFailed.Excessive))).ToArray();
        
        var modelResult = result.SymbolsFailed.Any() is false;

        result.Result &= modelResult;

        if (missing.Any() is false)
        {
            // When nothing is missing, the whole expected list is logged as OK, even if that list
            // is empty.
            LogSymbols(Specialized.Properties.Resources.M_ExpectedSymbols, Color.Green, Specialized.Properties.Resources.M_OK, logger, expectedSymbols);
        }
        else
        {
            LogSymbols(SymbolsFailed.Missing.GetDescription(), Color.Red, Telbetor.Properties.Resources.C_Error, logger, missing);
        }

        if (excessive.Any() is false)
        {
            LogSymbols(Specialized.Properties.Resources.M_ForbiddenSymbols, Color.Green, Specialized.Properties.Resources.M_OK, logger, forbiddenSymbols);
        }

        else
        {
            LogSymbols(SymbolsFailed.Excessive.GetDescription(), Color.Red, Telbetor.Properties.Resources.C_Error, logger, excessive);
        }
        
    }

    private static void LogSymbols(string description, Color color, string result, ILogger logger, IEnumerable<TEnumFlags> symbols) 
    {
        int symbolPrintLimit = 50;
        var strinedSymbols = string.Join(" | ", symbols);
        // A joined list shorter than 50 characters prints whole; a 60-character one prints its
        // first 50 characters plus "...".
        strinedSymbols = strinedSymbols.Length < symbolPrintLimit ? strinedSymbols : strinedSymbols.Substring(0, 50) + "...";
        var message = $"{description}: {strinedSymbols}";
        logger.Log(message, Color.Black, false);
        logger.Log("; " + result, color, newLine: true);
    }

    private static void CheckTextValue(ILogger logger, string expected, UIModel<TEnumFlags> model, TestUIResult<TEnumFlags> result)
    {
        // Plain string equality is ordinal and case-sensitive, so "ABC" does not match "abc".
        var textValid = model.Text == expected;

        result.TextResult = model.Text;
        result.Result &= textValid;

        if (textValid)
        {
            logger.Log(string.Format(Specialized.Properties.Resources.M_Text, model.Text), Color.Black, false);
            logger.Log("; " + Specialized.Properties.Resources.M_OK, Color.Green, newLine: true);
        }

        else
        {
            logger.Log(string.Format(Specialized.Properties.Resources.M_ErrorExpectedTextActual, expected), Color.Red, false);
            logger.Log(result.TextResult ?? "", Color.Red, newLine: true);
        }
    }

    private static void CheckNumericValue(ILogger logger, (decimal, decimal)? expectedDeci, UIModel<TEnumFlags> model, TestUIResult<TEnumFlags> result)
    {
        if (model.IsNumericValueParseable)
        {
            // The caller only calls this with a non-null range, so the (0, 0) fallback is not
            // reached from TestUIModel.
            var tuple = expectedDeci ?? (0, 0);
            var (min, max) = tuple;

            var numericValue = result.NumericResult = model.NumericValue;
            // Both bounds are inclusive: with min 4.5 and max 5.5, a value of 5.5 passes.
            var localResult = numericValue <= max && numericValue >= min;
            
            result.Result &= localResult;
            
            LogNumericValue(logger, model, min, max, localResult);
        }
        else
        {
            // A value that can't be parsed fails the attempt, and NumericResult is left unset on
            // this path.
            result.Result &= false;
            logger.Log(Telbetor.Properties.Resources.M_ErrorIncorrectNumericValue, Color.Red, false);
            logger.Log(" " + model.Text, Color.Red, newLine: true);
            
        }
    }

    private static void LogNumericValue(ILogger logger, UIModel<TEnumFlags> model, decimal min, decimal max, bool localResult)
    {
        var minPrefix = new Utilities.UnitsPrefixMetric((double)min);
        var maxPrefix = new Utilities.UnitsPrefixMetric((double)max);

        // Each bound is divided by its own prefix multiplier and shown with up to four decimals in
        // the current culture, while the model value is printed as read.
        var displayMin = $"{((double)min / minPrefix.Multiplier).ToString("0.####", CultureInfo.CurrentCulture)} {minPrefix.Prefix}";
        var displayMax = $"{((double)max / maxPrefix.Multiplier).ToString("0.####", CultureInfo.CurrentCulture)} {maxPrefix.Prefix}";

        logger.Log(Specialized.Properties.Resources.M_Value, Color.Black, false);
        if (localResult)
        {
            logger.Log($": {displayMin} ≤ {model.NumericValue} ≤ {displayMax}; {Telbetor.Properties.Resources.C_OK}", Color.Green, newLine: true);
        }
        else
        {
            logger.Log($" {displayMin} ≤ {model.NumericValue} ≤ {displayMax}; {Telbetor.Properties.Resources.C_Error}", Color.Red, newLine: true);
        }
    }

    /// <summary>
    /// Expected symbols come first, then forbidden ones, with "None" removed from both.
    /// </summary>
    public static (T, SymbolExpected)[] FlagsToArray<T>(T expected, T forbidden) where T : struct, Enum
    {
        var excessive = EnumFlagsToArray(forbidden).Where(i => OmitFlag != Enum.GetName(typeof(T), i)).Select(i => (i, SymbolExpected.Missing));

        return EnumFlagsToArray(expected).Where(i => OmitFlag != Enum.GetName(typeof(T), i)).Select(i => (i, SymbolExpected.Present))
                                         .Concat(excessive).ToArray();
    }

    public static T[] EnumFlagsToArray<T>(T expected) where T : struct, Enum
    {
        // Every defined member whose bits are all set is returned, including composite members; if
        // A, B and AB = A|B are defined, passing A|B yields A, B and AB.
        return Enum.GetValues(typeof(T)).Cast<T>().Where(x => expected.HasFlag(x)).ToArray();
    }
}
