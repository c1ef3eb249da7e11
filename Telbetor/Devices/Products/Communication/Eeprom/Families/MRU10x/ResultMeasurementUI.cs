/*
 * Holds one decoded voltage and current reading. UmV and ImA start as NaN so an unfilled float
 * reading can be recognized, and BitMeasure tells whether Ubit/Ibit or UmV/ImA carry the values.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU10x;

public class ResultMeasurementUI
{
	public ResultMeasurementUI()
	{
		ScopeU = 0;
		ScopeI = 0;
		OFL_U = false;
		OFL_I = false;
		PAT_U = false;
		PAT_I = false;
		Status = 0;
		Ubit = 0;
		Ibit = 0;
		UmV = float.NaN;
		ImA = float.NaN;
		BitMeasure = false;
	}

	public bool BitMeasure { get; set; }

	public byte ScopeI { get; set; }

	public byte ScopeU { get; set; }

	public bool OFL_I { get; set; }

	public bool OFL_U { get; set; }

	public bool PAT_I { get; set; }

	public bool PAT_U { get; set; }

	public byte Status { get; set; }

	public int Ibit { get; set; }

	public int Ubit { get; set; }

	public float ImA { get; set; }

	public float UmV { get; set; }
}
