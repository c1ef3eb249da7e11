using Microsoft.Win32.SafeHandles;
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.TDR43X
{
    //# Класс: TDR43XCommunicationTimeouts
    //# Группа: Таймауты
    //# Описание: Таймауты обмена с TDR43X
    public static class TDR43XCommunicationTimeouts
	{
        //# Свойства: TDR43XMeasBoardCommunicationTimeout
        //# Группа: Таймауты
        //# Значение: Время обмена с платой измерения
        //# Описание: Время обмена с платой измерения
        public static UInt32 TDR43XMeasBoardCommunicationTimeout
		{
			// Given in milliseconds, in the same units as the other communication timeouts.
			get { return 200; }
		}

        //# Свойства: TDR43XMeasBoardUpdateInterFrameSeparation
        //# Группа: Таймауты
        //# Значение: Интервал между кадрами при обмене с платой измерения
        //# Описание: Интервал между кадрами при обмене с платой измерения
        public static int TDR43XMeasBoardUpdateInterFrameSeparation
		{
			// The gap between frames during a firmware update; currently the same as the normal
			// gap.
			get { return 20; }
		}

        //# Свойства: TDR43XMeasBoardInterFrameSeparation
        //# Группа: Таймауты
        //# Значение: Интервал между кадрами при обмене с платой измерения
        //# Описание: Интервал между кадрами при обмене с платой измерения
        public static int TDR43XMeasBoardInterFrameSeparation
        {
            get { return 20; }
        }

        //# Свойства: GetTimeToResponseAfterRestartInSeconds
        //# Группа: Таймауты
        //# Значение: Время ожидания готовности прибора после перезагрузки после обновления
        //# Описание: Время ожидания готовности прибора после перезагрузки после обновления
        public static int GetTimeToResponseAfterRestartInSeconds
        {
            // Seconds to wait for the device to respond once it has restarted; applied after the
            // restart wait.
            get { return 5; }
        }

        //# Свойства: GetTimeToWaitOnRestartAfterUpdateInSeconds
        //# Группа: Таймауты
        //# Значение: Время ожидания перезагрузки после обновления
        //# Описание: Время ожидания перезагрузки после обновления
        public static int GetTimeToWaitOnRestartAfterUpdateInSeconds
        {
            // Seconds to wait for the restart itself after the update, before polling for a
            // response.
            get { return 3; }
        }


    }
}
