/*
 * Serial controller for the AKUTESTER1 that builds its parameter-name-to-address table from the
 * CoefficientsNames enum and exposes the generic base controller's memory operations through
 * IMemoryDeviceParameter. The table is filled once, in the constructor, before any interface call
 * can reach the instance. Every interface member is an explicit implementation that only forwards
 * to the base method of the same name, so callers reach them through an IMemoryDeviceParameter
 * reference.
 */
using System;
using System.Collections.Generic;
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.AKUTESTER1;
using Telbetor.Devices.Products.Communication.Eeprom.Families.AKUTESTER1.Enums;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Others.AKUTESTER1
{
    [ComponentDataStoragePlace("AKUTESTER1SerialController")]
    [ComponentDescription("CID_AKUTESTER1SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AlwaysOpen)]
    public class AKUTESTER1SerialController : AKUTESTER1SerialController<AKUTESTER1SerialPortCommunication<AKUTESTER1FrameBuilder>, AKUTESTER1FrameBuilder>, IMemoryDeviceParameter
    {
        public AKUTESTER1SerialController()
        {

            // Each enum member is added under its own name with its numeric value as the address,
            // so a member valued 16 maps to address 0x0010.
            foreach (CoefficientsNames coefficient in Enum.GetValues(typeof(CoefficientsNames)))
            {
                this.DeviceParameterMemoryLocation.Add(coefficient.ToString(), (ushort)coefficient);
            }
        }

        /// <summary>
        /// Explicit implementation: visible only through an IMemoryDeviceParameter reference, and
        /// passes value, name and value type unchanged to the base.
        /// </summary>
        void IMemoryDeviceParameter.WriteDeviceParameterIntoMemory(double parameterValue, string parameterName, DeviceParameterValueType parameterValueType)
        {
            base.WriteDeviceParameterIntoMemory(parameterValue, parameterName, parameterValueType);
        }

        double IMemoryDeviceParameter.ReadDeviceParameterFromMemory(string parameterName, DeviceParameterValueType parameterValueType)
        {
            return base.ReadDeviceParameterFromMemory(parameterName, parameterValueType);
        }

        ushort IMemoryDeviceParameter.GetMemoryLocation(string parameterName)
        {
            return base.GetMemoryLocation(parameterName);
        }

        /// <summary>
        /// This and the UInt16 and byte accessors below take a raw ushort address instead of a
        /// parameter name.
        /// </summary>
        float IMemoryDeviceParameter.ReadSingle(ushort memoryAddress)
        {
            return base.ReadSingle(memoryAddress);
        }

        void IMemoryDeviceParameter.WriteUInt16(ushort memoryAddress, ushort memoryValue)
        {
            base.WriteUInt16(memoryAddress, memoryValue);
        }

        void IMemoryDeviceParameter.WriteByte(ushort memoryAddress, byte memoryValue)
        {
            base.WriteByte(memoryAddress, memoryValue);
        }

        byte IMemoryDeviceParameter.ReadByte(ushort memoryAddress)
        {
            return base.ReadByte(memoryAddress);
        }

        List<string> IMemoryDeviceParameter.GetAllCoefficientsNames()
        {
            return base.GetAllCoefficientsNames();
        }
    }
}
