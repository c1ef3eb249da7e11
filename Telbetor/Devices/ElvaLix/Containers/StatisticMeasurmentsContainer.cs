/*
 * Collects MeasurementsContainer snapshots in the order they were added. It computes the mean, the
 * sample standard deviation and the coefficient of variation of one float value, either over all
 * snapshots or over a trailing window. Every statistic returns NaN when the value is not a float
 * kind or is missing from any snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices.ElvaLix.Containers
{
	public class StatisticMeasurmentsContainer
	{
		const int defaultWindowsSize = 20;

		public StatisticMeasurmentsContainer(int windowsSize = defaultWindowsSize)
		{
			this.WindowSize = windowsSize;
		}
		public int WindowSize
		{
			get => _windowSize;
			set
			{
				// The window is never smaller than 10. For example, setting 5 stores 10, while the
				// default 20 is kept.
				_windowSize = Math.Max(value, 10);
			}
		}
		int _windowSize;
		readonly List<MeasurementsContainer> _measurmentsContainers = new List<MeasurementsContainer>();
		public void Add(MeasurementsContainer item)
		{
			_measurmentsContainers.Add(item);
		}
		/// <summary>
		/// Zwraca wszystkie pomiary w kolejnosci dodania
		/// </summary>
		public List<MeasurementsContainer> TakeAll() => TakeLast(_measurmentsContainers.Count);
		/// <summary>
		/// Ostatni dodany pomiar do kontenera
		/// </summary>
		public List<MeasurementsContainer> TakeLast() => TakeLast(1);
		public double AVG(IdValueEnum idValueEnum) => MeasurementsNotExist(idValueEnum) ? double.NaN : GetMeasurment(idValueEnum).Cast<float>().Average();
		public double STD_DEV(IdValueEnum idValueEnum) => MeasurementsNotExist(idValueEnum) ? double.NaN : CalculateStdDev(GetMeasurment(idValueEnum));
		/// <summary>
		/// The result is a percentage. A mean of zero gives infinity or NaN through double
		/// division.
		/// </summary>
		public double CV(IdValueEnum idValueEnum) => MeasurementsNotExist(idValueEnum) ? double.NaN : STD_DEV(idValueEnum) / AVG(idValueEnum) * 100;
		/// <summary>
		/// Needs strictly more snapshots than the window. With a window of 20, 20 snapshots give
		/// NaN, while 21 give the mean of the last 20.
		/// </summary>
		public double MOVE_AVG(IdValueEnum idValueEnum) => (MeasurementsNotExist(idValueEnum) || _measurmentsContainers.Count() <= _windowSize) ? double.NaN : TakeLast(GetMeasurment(idValueEnum), WindowSize).Cast<float>().Average();
		public double MOVE_STD_DEV(IdValueEnum idValueEnum) => (MeasurementsNotExist(idValueEnum) || _measurmentsContainers.Count() <= _windowSize) ? double.NaN : CalculateStdDev(TakeLast(GetMeasurment(idValueEnum), WindowSize));
		public double MOVE_CV(IdValueEnum idValueEnum) => (MeasurementsNotExist(idValueEnum) || _measurmentsContainers.Count() <= _windowSize) ? double.NaN : MOVE_STD_DEV(idValueEnum) / MOVE_AVG(idValueEnum) * 100;
		/// <summary>
		/// Returns null for non-float ids. Values are unboxed as float later, so a stored value of
		/// any other boxed type throws InvalidCastException.
		/// </summary>
		public List<object> GetMeasurment(IdValueEnum idValueEnum) => (ElvaLixContainerTools.GetIdVar(idValueEnum) == IdVarEnum.ID_VAR_FLOAT) ? _measurmentsContainers.Select(x => x.GetValue(idValueEnum)).ToList() : null;
		/// <summary>
		/// Divides by n−1, so a single value gives 0/0, which is NaN. The mean is recomputed for
		/// every element.
		/// </summary>
		static double CalculateStdDev(List<object> source) => Math.Sqrt(source.Sum(x => Math.Pow(((float)x) - source.Cast<float>().Average(), 2)) / (source.Count() - 1));
		bool MeasurementsNotExist(IdValueEnum idValueEnum)
		{
			var l = GetMeasurment(idValueEnum);
			// This is also true when a snapshot lacks the id, because GetValue returns null for
			// absent keys.
			return (l is null || l.Count == 0 || l.Any(x => x is null)) ? true : false;
		}
		/// <summary>
		/// Keeps the last n items in insertion order. When n exceeds the count, it returns all of
		/// them.
		/// </summary>
		List<MeasurementsContainer> TakeLast(int n) => _measurmentsContainers.Skip(Math.Max(0, _measurmentsContainers.Count() - n)).ToList();
		List<object> TakeLast(List<object> source, int n) => source.Skip(Math.Max(0, source.Count() - n)).ToList();
	}
}
