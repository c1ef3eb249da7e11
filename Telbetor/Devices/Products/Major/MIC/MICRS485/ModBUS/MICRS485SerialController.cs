using System;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MICRS485
{
    /// <summary>
    /// Modbus controller of the MIC-RS485 meters: each register of MICRSRegisters is read or
    /// written at the meter's address.
    /// </summary>
    public abstract class MICRS485SerialController<TSerialPortCommunication, TFrameBuilder> : ModBUSDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
        where TSerialPortCommunication : MICRS485SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : ModBUSDeviceFrameBuilder, new()
    {
        /// <summary>
        /// The Modbus default address of a single meter on the line.
        /// </summary>
        protected override byte SlaveAddress => 1;

        public byte[] ReadRegisters(MICRSRegisters registerAddress, ushort registerCount)
        {
            return ReadRegisters(SlaveAddress, (ushort)registerAddress, registerCount);
        }

        public float ReadRegisterFloat(MICRSRegisters registerAddress)
        {
            return ReadRegisterFloat(SlaveAddress, (ushort)registerAddress);
        }

        public void WriteRegister(MICRSRegisters registerAddress, ushort registerValue)
        {
            WriteRegister(SlaveAddress, (ushort)registerAddress, registerValue);
        }

        /// <summary>
        /// The register map holds no battery, serial number or MPI-530 coefficient: these are not
        /// supported, and a meter without serial number reports an empty one.
        /// </summary>
        public override double GetSupplyVoltage()
        {
            throw new NotSupportedException();
        }

        public override string GetSerialNumber()
        {
            return string.Empty;
        }

        public override void SetSerialNumber(string serialNumber)
        {
            throw new NotSupportedException();
        }

        public override float LoadCoefficient(string coefficientName, MPI530Registers coefficientAddress)
        {
            throw new NotSupportedException();
        }
    }
}
