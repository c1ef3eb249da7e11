namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC15k1;

/// <summary>
/// ID функций интерфейса измерителя WNZ
/// </summary>
public interface IWnz
{
    /// <summary>
    /// Старт измерения параметров сопротивления и заземления
    /// </summary>
    MakeMeasuresWnzResult MeasureWnz();
}
