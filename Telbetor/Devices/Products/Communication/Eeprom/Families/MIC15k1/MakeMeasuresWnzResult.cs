using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC15k1;

/// <summary>
/// Результат выполнения калибровки ВНЗ
/// </summary>
public class MakeMeasuresWnzResult
{
	/// <summary>
	/// Конструктор
	/// </summary>
	public MakeMeasuresWnzResult()
	{
		// NaN marks values that were not received, so a failed calibration cannot be mistaken for
		// a zero reading.
		Capacity = Single.NaN;
		QuantityOfWnzPerSec = Single.NaN;
	}
	/// <summary>
	/// Результат выполнения команды
	/// </summary>
	public Boolean OperationResult { get; set; }

	/// <summary>
	/// Ёмкость батареи
	/// </summary>
	public Single Capacity { get; set; }

	/// <summary>
	/// Количество ВНЗ в секунду
	/// </summary>
	public Single QuantityOfWnzPerSec { get; set; }

	/// <summary>
	/// Сообщение
	/// </summary>
	public String? MessageText { get; set; }
}
