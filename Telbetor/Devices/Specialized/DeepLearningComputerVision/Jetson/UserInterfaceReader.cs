/*
 * Turns an XML annotation of recognised display symbols into a UIModel. The annotation is
 * deserialised, and the timestamp comes from its file name. Object names are parsed into Symbols
 * flags, and the symbol names are converted to a string that is parsed as a decimal, with a
 * separate text form kept when it differs. A k flag multiplies the number by 1000.
 * UserInterfaceReader is the device wrapper whose Realizer exposes the controller as
 * IUserInterfaceReader<Symbols>.
 */
using Telbetor.ComponentModel;
using Telbetor.Data;
using Telbetor.Devices.Specialized.DeepLearningComputerVision.Jetson.Px;
using Telbetor.SF;
using Telbetor.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;

namespace Telbetor.Devices.Specialized.DeepLearningComputerVision.Jetson;
public class XMLToUIModelConverter
{
    /// <summary>
    /// Each map is keyed by enum member name. The None member maps to '\0' in both maps.
    /// </summary>
    readonly IReadOnlyDictionary<string, char> _textToCharConverter;
    readonly IReadOnlyDictionary<string, char> _numericlToCharConverter;
    readonly IReadOnlyDictionary<string, char> _numericAndTextToCharConverter;

    public XMLToUIModelConverter()
    {
        _textToCharConverter = new Dictionary<string, char>
        {
               {Px.TextSymbols.None.ToString(),  '\0'},
               {Px.TextSymbols.e.ToString(), 'e'},
               {Px.TextSymbols.r.ToString(), 'r'},
               {Px.TextSymbols.l.ToString(), 'l'},
               {Px.TextSymbols.c.ToString(), 'c'},
               {Px.TextSymbols.o.ToString(), 'o'},
               {Px.TextSymbols.n.ToString(), 'n'},
               {Px.TextSymbols.t.ToString(), 't'},
           };

        _numericlToCharConverter = new Dictionary<string, char>
               {
                   {Px.NumericSymbols.None.ToString(),  '\0'},
                   {Px.NumericSymbols.minus.ToString(), '-'},
                   {Px.NumericSymbols.d0.ToString(), '0'},
                   {Px.NumericSymbols.d1.ToString(), '1'},
                   {Px.NumericSymbols.d2.ToString(), '2'},
                   {Px.NumericSymbols.d3.ToString(), '3'},
                   {Px.NumericSymbols.d4.ToString(), '4'},
                   {Px.NumericSymbols.d5.ToString(), '5'},
                   {Px.NumericSymbols.d6.ToString(), '6'},
                   {Px.NumericSymbols.d7.ToString(), '7'},
                   {Px.NumericSymbols.d8.ToString(), '8'},
                   {Px.NumericSymbols.d9.ToString(), '9'},
                   {Px.NumericSymbols.dot.ToString(), '.'},
               };

        // Union compares whole key/value pairs, so the "None" entry shared by both maps collapses
        // into one. A shared key with different characters would make ToDictionary throw.
        _numericAndTextToCharConverter = _textToCharConverter.Union(_numericlToCharConverter).ToDictionary(k => k.Key, v => v.Value);
    }


    public UIModel<Symbols> GetUIModel(string xml)
    {
        var annotation = AnnotationExtension.Deserialize(xml);
        var dateTimeOffset = GetTimeStamp(annotation);
        var (symbol, symbols) = GetSymbols(annotation);

        // Only numeric symbols are used here. If parsing fails, the value is 0 and the flag is
        // false.
        var (isNumericValue, decimalValue) = GetDecimalValue(annotation, _numericlToCharConverter);
        // Uses the combined map. Text is left empty when its string equals the parsed decimal's
        // invariant text, so a purely numeric reading is carried only as a number.
        var textValue = GetTextValue(annotation, decimalValue, _numericAndTextToCharConverter);
        // Example: a reading of 1.5 with the k flag set gives NumericValue 1500, while
        // NumericValueWithoutMultiplier stays 1.5.
        var converted = GetDecimalValueMultiplied(decimalValue, symbol);

        var uiModel = new UIModel<Symbols>
        {
            TimeStamp = dateTimeOffset,
            Text = textValue,
            IsNumericValueParseable = isNumericValue,
            NumericValue = converted,
            NumericValueWithoutMultiplier = decimalValue,
            Symbols = symbol,
            SymbolsArray = symbols
        };

        return uiModel;
    }

    static (Symbols Symbol, Symbols[] Symbols) GetSymbols(Annotation annotations)
    {
        // A name that fails to parse leaves default(Symbols). Entries equal to None are dropped.
        var symbolsList = annotations.Object.Select(o =>
               {
                   Enum.TryParse(o.Name, out Symbols symbol);
                   return symbol;
               }).Where(e => e != Symbols.None).ToList();

        Symbols symbolsFlags = Symbols.None;
        // The flags combine by OR, while the array keeps the annotation's order and any
        // duplicates.
        symbolsList.ForEach(s => symbolsFlags |= s);

        var symbols = symbolsList.ToArray();
        return (symbolsFlags, symbols);
    }

    static DateTimeOffset GetTimeStamp(Annotation annotations)
    {
        // All ".jpg" occurrences are removed case-sensitively, and the rest must be exactly 14
        // digits. With DateTimeStyles.None and no offset in the text, the local offset is used.
        // Any other name gives DateTimeOffset.MinValue.
        if (DateTimeOffset.TryParseExact(annotations.Filename.Replace(".jpg", string.Empty), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d))
        {
            return d;
        }

        return DateTimeOffset.MinValue;
    }

    static string GetTextValue(Annotation annotations, decimal decimalValue, IReadOnlyDictionary<string, char> numericAndTextToChar)
    {
        var textValue = annotations.ConvertToString(numericAndTextToChar);
        textValue = textValue != decimalValue.ToString(CultureInfo.InvariantCulture) ? textValue : string.Empty;

        return textValue;
    }

    static (bool, decimal) GetDecimalValue(Annotation annotations, IReadOnlyDictionary<string, char> numericToChar)
    {
        // NumberStyles.Number permits surrounding whitespace, a leading or trailing sign, a
        // decimal point and thousands separators.
        if (decimal.TryParse(annotations.ConvertToString(numericToChar), NumberStyles.Number, CultureInfo.InvariantCulture, out var result))
        {
            return (true, result);
        }

        return (false, 0);
    }

    static decimal GetDecimalValueMultiplied(decimal decimalValue, Symbols symbols)
    {
        if (symbols.HasFlag(Symbols.k) == true)
            return decimalValue * 1000;
        else
            return decimalValue;
    }
}

[ComponentDataStoragePlace("UserInterfaceReader")]
public class UserInterfaceReader : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, IUserInterfaceReader<Symbols>>, IDeviceTypeIdentification
{
    /// <summary>
    /// Gives null when the controller does not implement IUserInterfaceReader&lt;Symbols&gt;.
    /// </summary>
    public override IUserInterfaceReader<Symbols> Realizer => Controller as IUserInterfaceReader<Symbols>;

    public override string Name => Properties.Resources.C_Jetson;

    public DeviceTypes DeviceTypeId()
    {
        return DeviceTypes.C_Jetson;
    }
}
