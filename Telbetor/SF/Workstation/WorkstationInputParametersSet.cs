/*
 * Keeps a named set of input parameters with an id, a modification time, a user and a comment, and
 * looks the parameters up by name. The indexer and TryGetValue both scan for the first entry whose
 * name matches and return a new copy, so changing the result does not change the stored entry.
 * When nothing matches, the indexer throws and TryGetValue returns false.
 * ValidateAvaliabilityOfParameterNames uses TryGetValue to list the required names that are absent
 * or hold neither a number nor a text.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Telbetor.SF.Workstation;

public class WorkstationInputParametersSet
{
    private readonly Collection<WorkstationInputParameter> m_InputParameters;

    public WorkstationInputParametersSet()
    {
        // Первоначальная инициализация
        SetName = string.Empty;
        SetId = -1;
        ModificationTime = DateTime.MinValue;
        Comment = string.Empty;
        User = string.Empty;

        // The collection is created once and never replaced. Entries are added or removed through
        // WorkstationParameters, which returns this same instance.
        m_InputParameters = [];
    }

    public Collection<WorkstationInputParameter> WorkstationParameters => m_InputParameters;
    public DateTime ModificationTime { get; set; }
    public long SetId { get; set; }
    public string SetName { get; set; }
    public string User { get; set; }
    public string Comment { get; set; }

    /// <summary>
    /// Возвращает копию входного параметра из коллекции, идентифицированного его именем.
    /// </summary>
    public WorkstationInputParameter this[string measurementParameterName]
    {
        get
        {
            for (var i = 0; i < WorkstationParameters.Count; i++)
            {
                // string.Equals here is ordinal and case-sensitive, so "Volt" does not match
                // "volt"; with duplicate names the first one wins.
                if (WorkstationParameters[i].ParameterName.Equals(measurementParameterName))
                {
                    var source = WorkstationParameters[i];
                    return new WorkstationInputParameter { ParameterNumericValue = source.ParameterNumericValue, ParameterTextValue = source.ParameterTextValue, Description = source.Description, ParameterName = source.ParameterName };
                }
            }
            // Reached when no entry matches, including when the collection is empty.
            throw new ArgumentOutOfRangeException($"WorkstationInputParameter: {measurementParameterName}");
        }
    }

    public bool TryGetValue(string measurementParameterName, out WorkstationInputParameter? parameter)
    {
        if (WorkstationParameters != null)
        {
            // Uses ordinal == like the indexer, so a null ParameterName simply fails to match, and
            // the first of duplicate names is taken.
            var item = WorkstationParameters.FirstOrDefault(x => x.ParameterName == measurementParameterName);
            if (item != null)
            {
                parameter = new WorkstationInputParameter
                {
                    ParameterNumericValue = item.ParameterNumericValue,
                    ParameterTextValue = item.ParameterTextValue,
                    Description = item.Description,
                    ParameterName = item.ParameterName,
                };
                return true;
            }
        }
        parameter = null;
        return false;
    }

    /// <summary>
    /// Возвращает True, если все требуемые имена присутствую в коллекции WorkstationParameters
    /// с повененным значением. 
    /// Если что-то не найдено или пустое, то коллекция missingParameters содержит
    /// список недостающих имён.
    /// </summary>
    public bool ValidateAvaliabilityOfParameterNames(Collection<string> requiredParametersNames, out Collection<string>? missingParameters)
    {
        // The out collection is always a new instance and is never null. With an empty list of
        // required names the method returns true and the collection stays empty.
        missingParameters = [];
        bool result = true;

        // Every name is checked without stopping at the first miss, so all missing names are
        // reported. A missing name given twice is listed twice.
        foreach (string item in requiredParametersNames)
        {
            // An entry is missing when it is absent, or when its number is NaN and its text is
            // null or empty. For example, 5.0 with empty text passes, NaN with "abc" passes, and
            // NaN with "" fails.
            if (!TryGetValue(item, out WorkstationInputParameter? parameter) || parameter == null ||
                (double.IsNaN(parameter.ParameterNumericValue) && string.IsNullOrEmpty(parameter.ParameterTextValue)))
            {
                missingParameters.Add(item);
                result = false;
            }
        }
        return result;
    }
}
