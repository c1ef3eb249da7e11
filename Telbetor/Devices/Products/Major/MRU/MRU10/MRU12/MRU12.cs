/*
 * Describes the device with system id 141, an MRU10Pattern variant that also supports firmware
 * upgrade and reading stored measurement memory. Most upgrade settings are constants read from
 * MRU12MeasureBoardUpgradeConsts. Device names, hardware types, the firmware file name, type
 * detection and the page and CRC transfers go through Realizer. Changing the serial number is
 * followed by a reset of the device setup.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Eeprom.Measurements.Intems;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Major.MRU.MRU10.MRU12
{
    [ComponentDataStoragePlace(nameof(MRU12))]
    public class MRU12 : MRU10Pattern<MRU12SerialController>, IUncertaintyOfMeasurement, IUpgrade, IDiscoverableDeviceController,
IControllerTestability,
        IMemoryReader
    {
        public override int DeviceSystemId => 141;

        public override string Name => Resources.MRU12;

        /// <summary>
        /// ResetAllSetup runs only after the base SetSerialNumber returns. Every successful serial
        /// number change is therefore followed by the reset, and an exception in the base call
        /// skips it.
        /// </summary>
        public override void SetSerialNumber(string serialNumber)
        {
            base.SetSerialNumber(serialNumber);

            Realizer.ResetAllSetup();
        }

        #region Upgrade

        /// <summary>
        /// The instruction text comes from the MPI.MPI506 resources, not from this project's
        /// Resources.
        /// </summary>
        public string GetUpgradeInstruction()
        {
            return MPI.MPI506.Properties.Resources.M_UpgradeInstruction;
        }

        /// <summary>
        /// Both checks return true without contacting the device, so they never report a failure to
        /// the upgrade sequence.
        /// </summary>
        public bool CheckBootloaderMode()
        {
            return true;
        }

        public bool CheckCommunicationAfterUpgrade()
        {
            return true;
        }

        public List<string> GetDeviceName()
        {
            return Realizer.MeterDeviceNames;
        }

        public List<string> GetDeviceTypes()
        {
            return Realizer.MeterHwTypes;
        }

        public string GetFirmwareFileName(string deviceTypes)
        {
            return Realizer.FirmwareFileName;
        }

        /// <summary>
        /// Positions, flash fill characters, delays and packet length are constants, so every MRU12
        /// upgrade uses the same values whatever unit is connected.
        /// </summary>
        public uint GetFirmwarePositionEnd()
        {
            return MRU12MeasureBoardUpgradeConsts.GetFirmwarePositionEnd;
        }

        public uint GetFirmwarePositionStart()
        {
            return MRU12MeasureBoardUpgradeConsts.GetFirmwarePositionStart;
        }

        public Communication.Eeprom.Families.PAT.PAT86.Enums.FirmwareVerificationType GetFirmwareVerificationType()
        {
            return Communication.Eeprom.Families.PAT.PAT86.Enums.FirmwareVerificationType.No;
        }

        public byte GetFlashContentCharCR()
        {
            return MRU12MeasureBoardUpgradeConsts.GetFlashContentCharCR;
        }

        public byte GetFlashContentCharDefaultValue()
        {
            return MRU12MeasureBoardUpgradeConsts.GetFlashContentCharDefaultValue;
        }

        public byte GetFlashContentCharLF()
        {
            return MRU12MeasureBoardUpgradeConsts.GetFlashContentCharLF;
        }

        public int GetTimeToDelayStartAfterUpdate()
        {
            return MRU12MeasureBoardUpgradeConsts.GetTimeToDelayStartAfterUpdate;
        }

        public int GetTimeToStartAfterUpdate()
        {
            return MRU12MeasureBoardUpgradeConsts.GetTimeToStartAfterUpdate;
        }

        /// <summary>
        /// Both key arrays are returned as MRU12MeasureBoardUpgradeConsts exposes them, with no
        /// processing here.
        /// </summary>
        public byte[] GetUpgradeKeyValueRC4()
        {
            return MRU12MeasureBoardUpgradeConsts.GetConstKeyValueRC4;
        }

        public byte[] GetUpgradeKeyXor()
        {
            return MRU12MeasureBoardUpgradeConsts.GetConstKeyXor;
        }

        public int GetUpgradeRC4IndexRandomValue1()
        {
            return MRU12MeasureBoardUpgradeConsts.GetUpgradeRC4IndexRandomValue1;
        }

        public int GetUpgradeRC4IndexRandomValue2()
        {
            return MRU12MeasureBoardUpgradeConsts.GetUpgradeRC4IndexRandomValue2;
        }

        public ushort GetUpgradePacketLength()
        {
            return MRU12MeasureBoardUpgradeConsts.GetUpgradePacketLength;
        }

        public string ObtainDeviceType()
        {
            return Realizer.ObtainDeviceType();
        }

        public void UpgradeEraseMemoryEnterCalibrationMode()
        {
        }

        public void UpgradeSendCrcAndComplete(ushort crc)
        {
            Realizer.UpgradeSendCrcAndComplete(crc);
        }

        /// <summary>
        /// Each call sends one chunk together with its page number. The checksum goes separately
        /// through UpgradeSendCrcAndComplete.
        /// </summary>
        public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage)
        {
            Realizer.UpgradeSendPage(pageNumber, quarterPage);
        }
        #endregion

        public UncertaintyOfMeasurementResult Uncertainty(
            double measurmentValue,
            Telbetor.Devices.Measurments.Enums.MeasurementFunction measurementFunction)
        {
            return UncertaintyOfMeasurement.UncertaintyMRU11(measurmentValue, measurementFunction);
        }

        /// <summary>
        /// Stored measurements are addressed by a bank byte and a cell byte. GetLastBusyCellForBank
        /// gives a per-bank cell number from Realizer that can bound a scan of that bank.
        /// </summary>
        public MeasureMemoryResultContainer ReadMeasureMemoryPage(byte bank, byte cell)
        {
            return Realizer.ReadMeasureMemoryPage(bank, cell);
        }

        public byte GetLastBusyCellForBank(byte bank)
        {
            return Realizer.GetLastBusyCellForBank(bank);
        }
    }
}
