/*
 * Drives an EVSE100 cross control board over a serial link. It offers relay, IO-state,
 * measurement, firmware-upgrade and discovery operations, all of which forward to the typed
 * SerialCommunication object. Most operations pass through
 * VirtualableModuleExtension.VirtualModuleExecutor along with the VirtualModule flag, and some
 * also hand it a substitute. SetEvent routes events into a private virtual measurement container,
 * and the measurement getters pass values read from that same container, so earlier events shape
 * what later virtual reads return. The upgrade, DAC and RMS methods call SerialCommunication
 * directly, without the executor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard
{
    public abstract class EVSE100CrossControlBoardSerialController<TSerialPortCommunication, TFrameBuilder>
        : ElvaLixSerialController<TSerialPortCommunication, TFrameBuilder>, IVirtualableModule
        where TSerialPortCommunication : EVSE100CrossControlBoardSerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : EVSE100CrossControlBoardFrameBuilder, new()
    {
        /// <summary>
        /// A new single-element list is built on every get, so a caller that changes it does not
        /// affect later reads.
        /// </summary>
        public List<string> MeterHwTypes
        {
            get { return new List<string>() { "2321" }; }
        }

        /// <summary>
        /// ToList copies the constant names on each call, so the returned list can be modified
        /// without touching EVSE100Consts.
        /// </summary>
        public override List<string> MeterDeviceNames
        {
            get { return EVSE100Consts.EvseMeterDeviceNames.ToList(); }
        }

        public bool VirtualModule { get; set; }

        /// <summary>
        /// Shared by SetEvent, GetMeasurmentsContainer and GetArrayMeasurmentsContainer, and kept
        /// for the controller's lifetime.
        /// </summary>
        private readonly EVSE100CrossControlBoardVirtualMeasurementContainer _virtualMeasurementContainer =
            new EVSE100CrossControlBoardVirtualMeasurementContainer();

        public void SetRelay(RelayId relayId, bool state)
        {
            VirtualableModuleExtension.VirtualModuleExecutor(this,
                () => { SerialCommunication.SetRelay(relayId, state); });
        }

        public void ClearAll()
        {
            VirtualableModuleExtension.VirtualModuleExecutor(this, () =>
            {
                SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetResetAll());
            });
        }

        public bool CheckRelay(RelayId relayId)
        {
            return VirtualableModuleExtension.VirtualModuleExecutor(this,
                () => SerialCommunication.CheckRelay(relayId), false);
        }

        public void SetState(StateId stateId, bool state)
        {
            VirtualableModuleExtension.VirtualModuleExecutor(this,
                () => SerialCommunication.SetState(stateId, state));
        }

        public bool CheckState(StateId stateId)
        {
            return VirtualableModuleExtension.VirtualModuleExecutor(this,
                () => SerialCommunication.CheckState(stateId), false);
        }

        public override void SetEvent(EventContainer eventContainer)
        {
            VirtualableModuleExtension.VirtualModuleExecutor(this,
                () => { SerialCommunication.SetEvent(eventContainer); },
                () => { _virtualMeasurementContainer.SetEvent(eventContainer); });
        }

        public override MeasurementsContainer GetMeasurmentsContainer()
        {
            // The substitute container is fetched before the executor runs, whatever the mode,
            // because C# evaluates arguments eagerly.
            return VirtualableModuleExtension.VirtualModuleExecutor(this,
                (() => { return base.GetMeasurmentsContainer(); }),
                _virtualMeasurementContainer.MeasurementsContainer());
        }

        public string ObtainDeviceType()
        {
            return VirtualableModuleExtension.VirtualModuleExecutor(this,
                (() => { return SerialCommunication.ObtainDeviceType(); }),
                "FAKE");
        }

        public bool CheckBootloaderMode()
        {
            // The bootloader check receives the full raw name string, the same string that
            // ObtainDeviceDiscoveryParameters parses.
            return VirtualableModuleExtension.VirtualModuleExecutor(this,
                () => { return PAT86Upgrade.CheckBootloaderMode(ObtainDeviceName()); },
                false);
        }

        /// <summary>
        /// The upgrade methods call SerialCommunication regardless of VirtualModule, because they
        /// bypass the executor.
        /// </summary>
        public void UpgradeSendCrcAndComplete(UInt16 crc)
        {
            SerialCommunication.UpgradeSendCrcAndComplete(crc);
        }

        public void UpgradeSendPage(UInt16 pageNumber, byte[] quarterPage)
        {
            SerialCommunication.UpgradeSendPage(pageNumber, quarterPage);
        }

        public void UpgradeEraseMemoryEnterCalibrationMode()
        {
            SerialCommunication.UpgradeEraseMemoryEnterCalibrationMode();
        }

        public override List<object[]> GetArrayMeasurmentsContainer(IdVarEnum idVarType, ushort arrayLength,
            ushort arrayBufferSize, byte columnCount)
        {
            return VirtualableModuleExtension.VirtualModuleExecutor(this,
                () => { return base.GetArrayMeasurmentsContainer(idVarType, arrayLength, arrayBufferSize, columnCount); },
                _virtualMeasurementContainer.FakePwmSignalGenerator(1000, arrayLength, 2, (float)-12.0, (float)6.0,
                    (float)0.6));
        }

        /// <summary>
        /// Sends the DAC event straight to the port rather than through SetEvent, so the virtual
        /// container never sees it.
        /// </summary>
        public void SetDacGeneralPurpose(ushort dacValue)
        {
            SerialCommunication.SetEvent(new PredefinedEventContainer.AdjustmentSetDacGeneralPurpose(dacValue));
        }

        /// <summary>
        /// Splits the raw device name at fixed character positions. Any failure, such as a string
        /// shorter than 21 characters making Substring throw, is caught and reported through
        /// OperationResult and ErrorMessage instead of being thrown.
        /// </summary>
        public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            DeviceDiscoveryResult deviceDiscoveryResult = new DeviceDiscoveryResult();

            try
            {
                string deviceName = SerialCommunication.ObtainDeviceName();

                // Worked example with the name "ABCDEFGHIJKLMNOPQRSTU": characters 10–12 and 13–15
                // give "KLME-NOP", the software version is "G.HI", the tag comes from 'J', and the
                // hardware version is "RSTU". Character 16 is not used.
                deviceDiscoveryResult.DeviceName = deviceName.Substring(10, 3) + @"E-" + deviceName.Substring(13, 3);
                // A name listed in MeterDeviceNames gets ElvaLixConsts.Update when in bootloader
                // mode, otherwise its first 6 characters. Any other name gets its first 8
                // characters.
                deviceDiscoveryResult.SerialNumber = MeterDeviceNames.Contains(deviceDiscoveryResult.DeviceName)
                    ? PAT86Upgrade.CheckBootloaderMode(deviceName) ? ElvaLixConsts.Update : deviceName.Substring(0, 6)
                    : deviceName.Substring(0, 8);

                deviceDiscoveryResult.SoftwareVersion = deviceName[6] + @"." + deviceName.Substring(7, 2);
                deviceDiscoveryResult.SoftwareTagVersion = SoftwareTagVersionHelper.SoftwareTagVersion((byte)deviceName[9]);
                deviceDiscoveryResult.HardwareVersion = deviceName.Substring(17, 4);

                deviceDiscoveryResult.OperationResult = true;
            }
            catch (Exception e)
            {
                deviceDiscoveryResult.OperationResult = false;
                deviceDiscoveryResult.ErrorMessage = e.Message;
            }

            return deviceDiscoveryResult;
        }

        /// <summary>
        /// Both RMS methods skip the virtual executor and always query the serial link.
        /// </summary>
        public RmsAvgResult MeasureNoScaleRmsAvg(Ranges range)
        {
            return SerialCommunication.MeasureNoScaleRmsAvg(range);
        }

        public RmsAvgResult CheckMeasureRmsAvg(Ranges range)
        {
            return SerialCommunication.CheckMeasureRmsAvg(range);
        }
    }
}
