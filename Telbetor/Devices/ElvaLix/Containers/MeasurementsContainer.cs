using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices.ElvaLix.Containers
{
	/// <summary>
	/// Readings decoded from one result frame, with typed accessors for errors, warnings, events,
	/// measure types and device state. Every accessor returns null when its identifier is not in
	/// the frame.
	/// </summary>
	public class MeasurementsContainer : PrototypeContainer
	{
		public MeasurementsContainer(byte[] resultFrame) : base(resultFrame)
		{
		}

		public int? ErrorsCount
		{
			// Returns null rather than 0 when there are no errors, so a caller must treat null as
			// none.
			get { return (Errors?.Any() ?? false) ? GetIdValueList(IdVarEnum.ID_VAR_ERROR).Count : null; }
		}
		/// <summary>
		/// Zwracana lista ID_VALUE_ERROR_XXX
		/// </summary>
		public List<IdValueEnum> Errors => GetIdValueList(IdVarEnum.ID_VAR_ERROR);
		/// <summary>
		/// Zwracana lista ([ID_VALUE_ERROR_XXX])
		/// </summary>
		public List<string> ErrorsText
		{
			get
			{
				// Formats each identifier as its enum name in brackets, for example
				// "[ID_VALUE_ERROR_ADJ_MODE]".
				return Errors.Select(x => $"[{System.Enum.Parse(typeof(IdValueEnum), x.ToString())}]").ToList();
			}
		}
		public bool IsErrorAdjustmentMode => (Equal(IdValueEnum.ID_VALUE_ERROR_ADJ_MODE)) ? true : false;
		public object GetErrorsValue
		{
			get
			{
				if (Errors?.Any() ?? false)
				{
					// The sequence is lazy and reads the container each time it is enumerated.
					return Errors.Select(x => GetValue(x));
				}
				return null;
			}
		}
		/// <summary>
		/// Program error
		/// Kazdy bit to index w SetGetEnums::enSOFTWARE_ERROR
		/// </summary>
		public uint? ErrorProgram
		{
			// The cast to uint? only succeeds if the stored value is boxed as a uint, so the
			// decoder must store exactly that type.
			get { return (Equal(IdValueEnum.ID_VALUE_UINT32_PROGRAM_ERROR)) ? (uint?)ContainerResults[IdValueEnum.ID_VALUE_UINT32_PROGRAM_ERROR] : null; }
		}
		/// <summary>
		/// Stan urzadzenia jak IDLE, Measure,..
		/// </summary>
		public byte? State
		{
			// The stored value must be a boxed byte, otherwise the cast throws
			// InvalidCastException.
			get { return (Equal(IdValueEnum.ID_VALUE_UINT8_STATE)) ? (byte?)ContainerResults[IdValueEnum.ID_VALUE_UINT8_STATE] : null; }
		}
		/// <summary>
		/// jesli mamy Measure i Peoriod Trodes to MEAS_ACTIVITY_ENABLE, MEAS_ACTIVITY_DISABLE;
		/// </summary>
		public ushort? SubState
		{
			// The stored value must be a boxed ushort for this cast to work.
			get { return (Equal(IdValueEnum.ID_VALUE_UINT16_SUBSTATE)) ? (ushort?)ContainerResults[IdValueEnum.ID_VALUE_UINT16_SUBSTATE] : null; }
		}
		/// <summary>
		/// Podstan w stanie MEAS_ACTIVITY_ENABLE
		/// </summary>
		public byte? MeasState
		{
			get { return (Equal(IdValueEnum.ID_VALUE_UINT8_MEAS_STATE)) ? (byte?)ContainerResults[IdValueEnum.ID_VALUE_UINT8_MEAS_STATE] : null; }
		}
		public int? EventsCount
		{
			get { return (Events?.Any() ?? false) ? Events.Count : null; }
		}
		/// <summary>
		/// Zwracano ID_VALUE_EVENT_XX. W efekcie mamy liste List<ENUM_ID_VALUEs>
		/// </summary>
		public List<IdValueEnum> Events => GetIdValueList(IdVarEnum.ID_VAR_EVENT);
		public object GetEventsValue
		{
			get
			{
				if (Events?.Any() ?? false)
				{
					return Events.Select(x => GetValue(x));
				}
				return null;
			}
		}
		public int? MeasureTypesCount
		{
			get { return (MeasureTypes?.Any() ?? false) ? MeasureTypes.Count : null; }
		}
		/// <summary>
		/// Zwracano ID_VALUE_MEASURE_TYPE_xx. W efekcie mamy liste List<ENUM_ID_VALUEs>
		/// </summary>
		public List<IdValueEnum> MeasureTypes => GetIdValueList(IdVarEnum.ID_VAR_MEASURE);
		/// <summary>
		/// Otrzymujemy listę wartości ID_VALUE_MEASURE_TYPEs 
		/// </summary>
		public object GetMeasureTypesValue
		{
			get
			{
				if (MeasureTypes?.Any() ?? false)
				{
					return MeasureTypes.Select(x => GetValue(x));
				}
				return null;
			}
		}

		public uint? TimeOfMeterWorking
		{
			get { return (Equal(IdValueEnum.ID_VALUE_UINT32_MS_TIME_OF_METER_WORKING)) ? (uint?)ContainerResults[IdValueEnum.ID_VALUE_UINT32_MS_TIME_OF_METER_WORKING] : null; }
		}
		public int? WarningsCount
		{
			// Returns null rather than 0 when there are no warnings.
			get { return (Warnings?.Any() ?? false) ? GetIdValueList(IdVarEnum.ID_VAR_WARNING).Count : null; }
		}
		/// <summary>
		/// Zwracana lista ID_VALUE_Warning_XXX
		/// </summary>
		public List<IdValueEnum> Warnings => GetIdValueList(IdVarEnum.ID_VAR_WARNING);
		/// <summary>
		/// Zwracana lista ([ID_VALUE_Warnign_XXX])
		/// </summary>
		public List<string> WarningsText
		{
			get
			{
				return Warnings.Select(x => $"[{System.Enum.Parse(typeof(IdValueEnum), x.ToString())}]").ToList();
			}
		}

		/// <summary>
		/// Dodaje wartosc do slownika kontenera lub nadpisuje istniejaca
		/// </summary>
		public void AddToContainer(Object key, object value)
		{
			var k = this.ContainerResults;
			if (k.ContainsKey(key))
			{
				k[key] = value;
			}
			else
			{
				k.Add(key, value);
			}
		}
		/// <summary>
		/// Removing a key that is not present does nothing.
		/// </summary>
		public void RemoveKeyFromContainer(Object key)
		{
			var k = this.ContainerResults;
			if (k.ContainsKey(key))
			{
				k.Remove(key);
			}
		}
	}
}
