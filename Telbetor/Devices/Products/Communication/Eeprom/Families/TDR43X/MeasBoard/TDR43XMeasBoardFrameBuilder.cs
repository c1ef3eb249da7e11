using Telbetor.Devices.ElvaLix.Containers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telbetor.Devices.Products.Communication.Eeprom.Families.TDR43X.MeasBoard.Enums;
using System.Numerics;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.TDR43X.MeasBoard
{
    //# Класс: TDR43XMeasBoardFrameBuilder
    //# Группа: Построение кадров
    //# Описание: Компонент построения кадров измерительной платы TDR430
    public class TDR43XMeasBoardFrameBuilder : ElvaLixFrameBuilder
    {
        //# Метод: override
        //# Группа: Реализация ElvaLixFrameBuilder
        //# Описание: Возвращает адрес устройства
        protected override byte IBProtocolNodeOwnAddress
        {
            get { return 1; }
        }

        //# Метод: override
        //# Группа: Реализация ElvaLixFrameBuilder
        //# Описание: Возвращает адрес приемника
        protected override byte IBProtocolReceiverAddress
        {
            get { return 7; }
        }

        //# Метод: override
        //# Группа: Реализация ElvaLixFrameBuilder
        //# Описание: Возвращает максимальную длину кадра обмена
        public override UInt16 IBProtocolMaxFrameLength
        {
            get { return 2000; }
        }

        //# Метод: CreateReloadFirmwareAfterUpgradeFrame
        //# Группа: Обновление прошивки
        //# Описание: Сформировать кадр перезагрузки прибора после обновления.
        public byte[] CreateReloadFirmwareAfterUpgradeFrame()
        {
            var frame = new byte[] { 90 };
            return ResultFrameCreator(frame);
        }

        //# Метод: CreateRevertToPreviousFirmwareFrame
        //# Группа: Обновление прошивки
        //# Описание: Сформировать кадр отката к предыдущей версии ПО.
        public byte[] CreateRevertToPreviousFirmwareFrame()
        {
            var frame = new byte[] { (byte)'R', (byte)'o' };
            return ResultFrameCreator(frame);
        }

        //# Метод: CreateUpgradeSendPageFrame
        //# Группа: Обновление прошивки
        //# Описание: Сформировать кадр страницы данных при обновлении.
        public override byte[] CreateUpgradeSendPageFrame(UInt16 pageNumber, byte[] packet)
        {
            // Only the packet is sent after the command byte; pageNumber is not put into the
            // frame.
            var frame = new byte[1 + packet.Length];
            frame[0] = 108;
            Array.Copy(packet, 0, frame, 1, packet.Length);
            return ResultFrameCreator(frame);
        }

        //# Метод: CreateTDR43XCommandFrame
        //# Группа: Команды
        //# Описание: Создать кадр команды TDR43X
        public byte[] CreateTDR43XCommandFrame(TDR43XCommands command, float parameter)
        {
            // Layout: a fixed command byte, the command code, then a 4-byte float parameter.
            var frame = new byte[6];
            frame[0] = 67;
            frame[1] = (byte)command;
            byte[] bytes = BitConverter.GetBytes(parameter);
            // The float is always sent little-endian, whatever byte order the host uses.
            if (!BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            Array.Copy(bytes, 0, frame, 2, 4);
            return ResultFrameCreator(frame);
        }

        //# Метод: CreateMakeMeasureFrame
        //# Группа: Команды
        //# Описание: Сформировать кадр выполнения измерения
        public byte[] CreateMakeMeasureFrame()
        {
            return CreateTDR43XCommandFrame(TDR43XCommands.MEAS, 0);
        }

        //# Метод: CreateStartFrame
        //# Группа: Команды
        //# Описание: Сформировать кадр запуска генератора TDR сигнала
        public byte[] CreateStartFrame()
        {
            return CreateTDR43XCommandFrame(TDR43XCommands.START, 0);
        }

        //# Метод: CreateStopFrame
        //# Группа: Команды
        //# Описание: Сформировать кадр остановки генератора TDR сигнала
        public byte[] CreateStopFrame()
        {
            return CreateTDR43XCommandFrame(TDR43XCommands.STOP, 0);
        }

        //# Метод: CreateGoFrame
        //# Группа: Команды
        //# Описание: Сформировать кадр запуска следующей функции из LinkedList
        public byte[] CreateGoFrame()
        {
            return CreateTDR43XCommandFrame(TDR43XCommands.GO, 0);
        }

        //# Метод: CreateSpeedTestFrame
        //# Группа: Команды
        //# Описание: Сформировать кадр запуска теста скорости связи
        public byte[] CreateSpeedTestFrame()
        {
            return CreateTDR43XCommandFrame(TDR43XCommands.TEST, 0);
        }

        //# Метод: CreateSetSyncFrame
        //# Группа: Команды
        //# Описание: Изменить статус работы электроизмерений
        public byte[] CreateSetSyncFrame(byte isReady)
        {
            return CreateTDR43XCommandFrame(TDR43XCommands.CHSYNC, isReady);
        }

        //# Метод: CreateSetNewPhaseFrame
        //# Группа: Команды
        //# Описание: Изменить значение фазы при измерении сдвига фазы
        public byte[] CreateSetNewPhaseFrame(UInt16 value)
        {
            // Integer values are converted to float; UInt16 values convert exactly.
            return CreateTDR43XCommandFrame(TDR43XCommands.CHPHA, value);
        }

        //# Метод: CreateSetNewOffsetFrame
        //# Группа: Команды
        //# Описание: Изменить значение найденного смещения ноля
        public byte[] CreateSetNewOffsetFrame(UInt16 value)
        {
            return CreateTDR43XCommandFrame(TDR43XCommands.CHOFF, value);
        }

        //# Метод: CreateSetNewAvgFrame
        //# Группа: Команды
        //# Описание: Изменить значение количества дополнительных усреднений эхосигнала
        public byte[] CreateSetNewAvgFrame(byte value)
        {
            return CreateTDR43XCommandFrame(TDR43XCommands.CHAVG, value);
        }

        //# Метод: CreateSetStartFrame
        //# Группа: Команды
        //# Описание: Изменить значение начала окна поиска смещения ноля
        public byte[] CreateSetStartFrame(UInt32 position)
        {
            // Sends the START command code with a parameter, so it shares the command code with
            // CreateStartFrame and differs only in the value.
            return CreateTDR43XCommandFrame(TDR43XCommands.START, position);
        }

        //# Метод: CreateSetStopFrame
        //# Группа: Команды
        //# Описание: Изменить значение конца окна поиска смещения ноля
        public byte[] CreateSetStopFrame(UInt32 position)
        {
            // Shares the STOP code with CreateStopFrame; only the parameter tells them apart.
            return CreateTDR43XCommandFrame(TDR43XCommands.STOP, position);
        }

        //# Метод: CreateNewDcOffsetFrame
        //# Группа: Команды
        //# Описание: Изменить значение смещения ноля TDR АЦП
        public byte[] CreateNewDcOffsetFrame(UInt16 value)
        {
            return CreateTDR43XCommandFrame(TDR43XCommands.CHDC, value);
        }

        //# Метод: CreateNewPulseWidthFrame
        //# Группа: Команды
        //# Описание: Изменить значение длительности зондирующего импульса TDR
        public byte[] CreateNewPulseWidthFrame(UInt16 value)
        {
            return CreateTDR43XCommandFrame(TDR43XCommands.CHWIDTH, value);
        }

        //# Метод: CreateNewImpedanceFrame
        //# Группа: Команды
        //# Описание: Изменить значение номинального входного импеданса TDR
        public byte[] CreateNewImpedanceFrame(byte value)
        {
            return CreateTDR43XCommandFrame(TDR43XCommands.CHIMP, value);
        }

        //# Метод: CreateSetDividerFrame
        //# Группа: Команды
        //# Описание: Управление входным делителем TDR (в пассивном режиме). 
        //# CHDIV BIN  1B  25,? 90
        public byte[] CreateSetDividerFrame(byte mode)
        {
            return CreateTDR43XCommandFrame(TDR43XCommands.CHDIV, mode);
        }

        //# Метод: CreateSetSuppressionFrame
        //# Группа: Команды
        //# Описание: Устновка TDR-помех. 
        //# CHSUPP INT 2B 0 – 3 74
        public byte[] CreateSetSuppressionFrame(byte level)
        {
            return CreateTDR43XCommandFrame(TDR43XCommands.CHSUPP, level);
        }

        //# Метод: CreateSetPreampFrame
        //# Группа: Команды
        //# Описание: Установка усилителя. CHAMP INT 2B 0 - 100
        public byte[] CreateSetPreampFrame(byte level)
        {
            return CreateTDR43XCommandFrame(TDR43XCommands.CHAMP, level);
        }

        //# Метод: CreateSetBandFrame
        //# Группа: Команды
        //# Описание: Установка TDR-полосы. CHBAND INT 2B 0 - 2
        public byte[] CreateSetBandFrame(byte band)
        {
            return CreateTDR43XCommandFrame(TDR43XCommands.CHBAND, band);
        }

        //# Метод: CreateSetPulseAmpFrame
        //# Группа: Команды
        //# Описание: Установка амплитуды импульса. CHTUDE FLT 4B
        public byte[] CreateSetPulseAmpFrame(float voltage)
        {
            return CreateTDR43XCommandFrame(TDR43XCommands.CHTUDE, voltage);
        }

        //# Метод: CreateSetMasterFrame
        //# Группа: Команды
        //# Описание: Установка признака главного или ведомого. 
        //# CHMASTER BIN 2B 0 - ведом., 1 - главный, F=fromEnd, 60
        public byte[] CreateSetMasterFrame(byte isMaster)
        {
            return CreateTDR43XCommandFrame(TDR43XCommands.CHMASTER, isMaster);
        }

    }
}
