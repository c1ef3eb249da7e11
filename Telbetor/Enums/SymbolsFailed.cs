#region Using directives


using Telbetor.Data;

using Telbetor.Properties;



#endregion



namespace Telbetor.Enums;



/// <summary>Błędne symbole</summary>

public enum SymbolsFailed
{
    /// <summary>Brakuje symbolu</summary>

    [LocalizedDescription(nameof(Resources.M_Missing), typeof(Resources))]
    Missing = 0,



    /// <summary>Nadmierny symbol</summary>

    [LocalizedDescription(nameof(Resources.M_Excessive), typeof(Resources))]
    Excessive = 1
}
