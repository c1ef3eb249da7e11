using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.FS.Families;
using Telbetor.Devices.Products.Communication.FS.Families.MPI520;
using System;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;

namespace Telbetor.Devices.Products.Communication.FS.Families.MPI520
{
    //# Класс: MPI520SerialController
    //# Группа: Компонен управления
    //# Описание: Компонент управления прототипом прибора
	public abstract class MPI520SerialController<TSerialPortCommunication, TFrameBuilder> :
        FSDeviceSerialController<TSerialPortCommunication, TFrameBuilder>, IControllerTestability, ISettingsAutodetection, IDiscoverableDeviceController
		where TSerialPortCommunication : MPI520SerialPortCommunication<TFrameBuilder>, new()
		where TFrameBuilder : MPI520FrameBuilder, new()
	{
		//# Метод: get
		//# Группа: Коэффициенты
		//# Описание: Возвращает индекс коэффициента для измерения напряжения батареи
		public override UInt16 CoeffBatteryIndex 
        {
			// The fixed coefficient index for battery voltage on this family, used by the battery
			// measurement of the base controller.
			get { return 103; }
		}

		//# Метод: MeasureIntegrator
		//# Группа: Команды
		//# Описание: Измерение интегратора
		public Double MeasureIntegrator(IntegrationModeEnum mode, Byte count, UInt16 time, Byte calibrate, UInt16 coeffID)
		{
            // Stays NaN if the background procedure never assigns a result, so callers get NaN
            // rather than zero when nothing was measured.
            double measureResult = double.NaN;

			// Run is expected to finish before returning, because the captured result is read
			// straight afterwards.
			BackgroundProcedureController.Run(new BackgroundProcedure(() =>
			{
                // SerialCommunication is cast to the family type to reach MeasureIntegrator; the
                // generic constraint on TSerialPortCommunication ensures the cast holds.
                measureResult = ((MPI520SerialPortCommunication<TFrameBuilder>)SerialCommunication).MeasureIntegrator((byte)mode, count, time, calibrate, coeffID);
                return null;
			}), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
			return measureResult;
		}

		//# Метод: MeasureIntegratorRe
		//# Группа: Команды
		//# Описание: Измерение интегратора по фазе Re
		public Double MeasureIntegratorRe(ReIntegrationModeEnum mode)
		{
			// NaN marks "no result" when the procedure did not assign a value.
			double measureResult = double.NaN;

			BackgroundProcedureController.Run(new BackgroundProcedure(() =>
			{
				measureResult = ((MPI520SerialPortCommunication<TFrameBuilder>)SerialCommunication).MeasureIntegratorRe((byte)mode);
                return null;
			}), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return measureResult;
        }

		//# Метод: GetSupplyVoltageBit
		//# Группа: Команды
		//# Описание: Получить напряжение батареи в битах
		public override double GetSupplyVoltageBit()
		{
			// Channels are steered in this order before reading the battery, first channel 1 and
			// then channel 39, both with the same parameters 8 and 0.
			SterringMeasureChannel(1, 8, 0);
			SterringMeasureChannel(39, 8, 0);
			return MeasureBattery();
		}


	}
}
