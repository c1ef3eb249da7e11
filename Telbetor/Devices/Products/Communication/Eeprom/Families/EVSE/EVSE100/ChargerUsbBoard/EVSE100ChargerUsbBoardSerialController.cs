/*
 * A serial controller for a charger USB board that reads the device's identification string and
 * slices it into discovery fields at fixed character positions. Event setting and measurement
 * reads can go two ways: to the serial link, or to an in-memory virtual measurement container.
 * VirtualModuleExecutor receives both alternatives and picks the path. The virtual container lives
 * as long as the controller, so every virtual call works on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.ChargerUsbBoard
{
    public class EVSE100ChargerUsbBoardSerialController<TSerialPortCommunication, TFrameBuilder> : MIC2511ChargerUsbBoardSerialController<TSerialPortCommunication, TFrameBuilder>, IDebugService, IControllerTestability, IVirtualableModule where TSerialPortCommunication : MIC2511ChargerUsbBoardSerialPortCommunication<TFrameBuilder>, new() where TFrameBuilder : MIC2511ChargerUsbBoardFrameBuilder, new()
    {
        /// <summary>
        /// Created once per controller, so the virtual measurements returned by
        /// GetMeasurmentsContainer are always this same object.
        /// </summary>
        private readonly
            EVSE100ChargerUsbBoardVirtualMeasurementContainer _virtualMeasurementContainer =
                new EVSE100ChargerUsbBoardVirtualMeasurementContainer();

        public override List<string> MeterDeviceNames => EVSE100Consts.EvseMeterDeviceNames.ToList();

        public bool VirtualModule { get; set; }

        public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            var operationResult = new DeviceDiscoveryResult();

            try
            {
                var existingFwVersion = SerialCommunication.ObtainDeviceName();
                // The identification string needs at least 21 characters for all the Substring
                // calls below. A shorter one throws ArgumentOutOfRangeException, which the catch
                // turns into a failed result carrying the exception message. Here the characters
                // at 10–12 and 13–15 are joined with "E-", e.g. "ABC" and "123" give "ABCE-123".
                operationResult.DeviceName = $"{existingFwVersion.Substring(10, 3)}E-{existingFwVersion.Substring(13, 3)}";
                operationResult.SerialNumber = existingFwVersion.Substring(0, 6);
                // One character at index 6, a dot, then the two characters at 7–8; e.g. "2", "0",
                // "5" give "2.05".
                operationResult.SoftwareVersion = $"{existingFwVersion[6]}.{existingFwVersion.Substring(7, 2)}";
                operationResult.HardwareVersion = existingFwVersion.Substring(17, 4);
                
                // In bootloader mode the parsed serial number is overwritten with the
                // ElvaLixConsts.Update marker; the other parsed fields are kept.
                if (PAT86Upgrade.CheckBootloaderMode(existingFwVersion))
                {
                    operationResult.SerialNumber = ElvaLixConsts.Update;
                }

                operationResult.OperationResult = true;
            }
            catch (Exception e)
            {
                operationResult.OperationResult = false;
                operationResult.ErrorMessage = e.Message;
            }

            return operationResult;
        }

        public override void SetEvent(EventContainer eventContainer)
        {
            // Both alternatives are lambdas, so only the chosen path runs.
            this.VirtualModuleExecutor(() =>
            {
                SerialCommunication.SetEvent(eventContainer);
                return;
            }, () =>
            {
                _virtualMeasurementContainer.SetEvent(eventContainer);
                return;
            });
        }

        public override MeasurementsContainer GetMeasurmentsContainer()
        {
            // Unlike SetEvent, the virtual alternative is passed as a value.
            // GetMeasurementContainer therefore runs before VirtualModuleExecutor chooses a path,
            // even when the real base read is used.
            return this.VirtualModuleExecutor(() =>
            {
                return base.GetMeasurmentsContainer();
            }, _virtualMeasurementContainer.GetMeasurementContainer());
        }
    }
}
