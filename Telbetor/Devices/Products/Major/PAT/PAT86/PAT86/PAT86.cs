using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.ElvaLix.Enum;

namespace Telbetor.Devices.Products.Major.PAT.PAT86.PAT86
{
    /// <summary>
    /// Supports the fake-device operations, like PAT96.
    /// </summary>
    [ComponentDataStoragePlace("PAT86")]
    public class PAT86 : PAT86Pattern<PAT86SerialController>, IFakeStatus
    {
        /// <summary>
        /// System ID for this model; it must stay unique across the family.
        /// </summary>
        public override int DeviceSystemId
        {
            get { return 80; }
        }

        public override string Name
        {
            get { return Properties.Resources.PAT86; }
        }

        /// <summary>
        /// Прочитать статус на фэйковом приборе
        /// </summary>
        /// <param name="measurementType">Тип измерения</param>
        /// <param name="mb">MB1 or MB2</param>
        public float FakeMeasurementRead(int measurementType, MeasureBoard mb)
		{
            return Realizer.FakeMeasurementRead(measurementType);
        }

        /// <summary>
        /// Записать статус на фэйковом приборе
        /// </summary>
        /// <param name="measurementType">Тип измерения</param>
        /// <param name="measValue">Значение статуса</param>
        /// <param name="mb">MB1 or MB2</param>
        public void FakeMeasurementWrite(int measurementType, float measValue, MeasureBoard mb)
		{
            Realizer.FakeMeasurementWrite(measurementType, measValue);
        }

        /// <summary>
        /// Загрузить в фэйковый прибор стандартный профиль протокола
        /// </summary>
        public void SetDefaultProtocol()
        {
            Realizer.SetDefaultProtocol();
        }

        /// <summary>
        /// Argument order follows the realizer call one to one, with the board dropped; most
        /// arguments are ushort, so a swap would compile unnoticed.
        /// </summary>
        public void WriteErrorsToFakeDevice(ushort programError, ushort systemErrors, ushort chargingErrors, ushort chargingFlags, uint resultsFlags, ushort statusFlags, ushort batteryState, ushort warnings, MeasureBoard mb)
        {
            Realizer.WriteErrorsToFakeDevice(programError, systemErrors, chargingErrors, chargingFlags, resultsFlags, statusFlags, batteryState, warnings);
        }
    }
}
