using Telbetor.SF.Properties;
using System;

namespace Telbetor.SF.Workstation;

public class WorkstationPatternParameter
{
    public WorkstationPatternParameter()
    {
        ParameterName = string.Empty;
        NumericRealValue = double.NaN;
        NumericReferenceNumber = double.NaN;
        NumericUncertanityValue = double.NaN;
        TextValue = string.Empty;

        // DateTime.MinValue marks a parameter whose insert time has not been set.
        ParameterInsertDate = DateTime.MinValue;
    }

    public string ParameterName { get; set; }

    /// <summary>
    /// Номер образца, для сертификации.
    /// </summary>
    public double NumericReferenceNumber { get; set; }

    /// <summary>
    /// Действительное значение единицы измерения, записанное в сертификате.
    /// </summary>
    public double NumericRealValue { get; set; }

    /// <summary>
    /// Неопределённость действительного значения единицы измерения, записанная в сертификате.
    /// </summary>
    public double NumericUncertanityValue { get; set; }

    /// <summary>
    /// Текст, записанный в сертификате.
    /// </summary>
    public string TextValue { get; set; }

    /// <summary>
    /// Время загрузки образца из базы данных.
    /// </summary>
    public DateTime ParameterInsertDate { get; set; }

    /// <summary>
    /// Формирует единую текстовую строку.
    /// </summary>
    public override string ToString()
    {
        // Non-empty text takes precedence. The three numeric values are then left out of the
        // result entirely.
        if (string.IsNullOrEmpty(TextValue))
        {
            // The resource format must use {0} for the reference number, {1} for the real value
            // and {2} for the uncertainty. Numbers are formatted with the current culture, and
            // fields never set print as NaN.
            return string.Format(Resources.C_PatternValue, NumericReferenceNumber, NumericRealValue, NumericUncertanityValue);
        }
        return string.Format(Resources.C_PatternTextValue, TextValue);
    }
}
