using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.ElvaLix.Enum;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Major.PAT.PAT86.PAT96
{
    /// <summary>
    /// The storage-place key differs for each model; two models sharing a key would mix their
    /// stored component data.
    /// </summary>
    [ComponentDataStoragePlace("PAT96")]
    public class PAT96 : PAT86Pattern<PAT96SerialController>, IFakeStatus
    {
        /// <summary>
        /// System ID that identifies this model; every model in the family returns a different
        /// value.
        /// </summary>
        public override int DeviceSystemId
        {
            get { return 102; }
        }

        public override string Name
        {
            get { return Properties.Resources.PAT96; }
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
        /// Every error and flag word is passed on in the same order it arrives, except the board
        /// argument, which is dropped. Keep the order matched to the realizer's parameters, since
        /// most of them share the same ushort type and a swap would still compile.
        /// </summary>
        public void WriteErrorsToFakeDevice(ushort programError, ushort systemErrors, ushort chargingErrors, ushort chargingFlags, uint resultsFlags, ushort statusFlags, ushort batteryState, ushort warnings, MeasureBoard mb)
        {
            Realizer.WriteErrorsToFakeDevice(programError, systemErrors, chargingErrors, chargingFlags, resultsFlags, statusFlags, batteryState, warnings);
        }
    }
}
