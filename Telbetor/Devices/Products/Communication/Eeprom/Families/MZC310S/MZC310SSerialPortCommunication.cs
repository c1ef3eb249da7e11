/*
 * Carries out the MZC310S measurement, calibration and coefficient exchanges over the serial port,
 * on top of the EEPROM device communication base. Every exchange temporarily sets
 * ReadTotalTimeoutConstant in the shared timeouts field and reapplies it, sends a frame built by
 * MZC310SFrameBuilder with or without CRC confirmation, and restores the earlier timeout in a
 * finally block. The measurement exchanges assemble a scope or channel byte first. Most exchanges
 * then require an exact reply length and decode fixed offsets, most significant byte first, into
 * result objects and error codes. The controller must assign Timeouts and Delays before any
 * exchange runs.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC310S;

using System;
using System.Collections.ObjectModel;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.IO.SerialCommunication;
using Telbetor.Utilities;
using Telbetor.Devices.Products.Major.MZC.MZC310S.Enums;

public class MZC310SSerialPortCommunication : EepromDeviceSerialPortCommunication<MZC310SFrameBuilder>
{
    #region Constants

    /// <summary>
    /// 32768 bytes (0x8000), reported through EepromSize.
    /// </summary>
    internal static readonly ushort s_EEPROMSize = 32768;
    /// <summary>
    /// The controller's ObtainSerialNumber also reads this address directly.
    /// </summary>
    internal static readonly ushort s_SerialNumberAddress = 0x00F0;
    #endregion

    /// <summary>
    /// Backing field of Timeouts. Exchanges write ReadTotalTimeoutConstant here directly, then
    /// overwrite it with the value read from SerialPort.Timeouts at their start, so the port's
    /// earlier value is what gets restored.
    /// </summary>
    private CommunicationTimeouts timeouts;

    #region Properties

    public override uint EepromSize
    {
        get { return s_EEPROMSize; }
    }

    public override MemoryValueRepresentation MemoryValueRepresentation
    {
        // Every multi-byte reply field decoded below uses this most-significant-byte-first order.
        get { return MemoryValueRepresentation.MsbToLsb; }
    }

    public override ushort SerialNumberAddress
    {
        get { return s_SerialNumberAddress; }
    }

    public CommunicationTimeouts Timeouts
    {
        get { return timeouts; }
        set { timeouts = value; }
    }

    public CommunicationDelays Delays { get; set; }

    public string SoftwareSum { get; private set; }

    protected override int ObtaintDeviceNameReceiveLength
    {
        // The device-name reply is 18 bytes long, and ObtainDeviceName reads bytes 14 and 15 of it
        // into SoftwareSum.
        get { return 18; }
    }

    #endregion


    public override Collection<CrcInfo> InitCrcInfo()
    {
        return new Collection<CrcInfo> { new CrcInfo(16, 0x00fd, 0x00fe) };
    }

    public override string ObtainDeviceName()
    {
        var deviceName = base.ObtainDeviceName();

        // This reads the input buffer left by the base name exchange, so it must come after that
        // call; bytes 0x3A and 0x07 give "3A07".
        SoftwareSum = SerialPort.InputBufferBytes[14].ToString("X2") + SerialPort.InputBufferBytes[15].ToString("X2");
        SoftwareSum = SerialPort.InputBufferBytes[14].ToString("X2") + SerialPort.InputBufferBytes[15].ToString("X2");
        return deviceName;
    }

    internal void MeasurementV(out MeasurementV measurementV, out byte errorCode)
    {
        const byte Cable = 4;
        var recievedTimeOut = SerialPort.Timeouts.ReadTotalTimeoutConstant;

        // The reply size is 2*4 + 3*2 = 14 bytes, and the same expression is repeated for the
        // expected length and for the copy below.
        byte[] buffer = new byte[2 * Cable + 3 * 2];

        byte measurementType = 0;
        errorCode = 0;

        measurementV = new MeasurementV();

        // Setting bits 7, 1 and 0 and clearing bit 6 gives scope 0x83, which the builder's 0xC7
        // mask leaves unchanged.
        measurementType = BitProcedures.SetBitUp(measurementType, 0x07);
        measurementType = BitProcedures.SetBitDown(measurementType, 0x06);
        measurementType = BitProcedures.SetBitUp(measurementType, 0x01);
        measurementType = BitProcedures.SetBitUp(measurementType, 0x00);
        
        // The value 2500 replaces the read timeout constant only for this exchange, and the
        // finally block puts the earlier value back.
        timeouts.ReadTotalTimeoutConstant = 2500;
        SerialPort.SetTimeouts(Timeouts, Delays);

        if (!SerialPort.SetPortProperties())
        {
            throw new PortOperationException();
        }

        try
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasurementFrame(measurementType), ((2 * Cable) + (3 * 2)));
        }
        catch
        {
            throw;
        }
        finally
        {
            timeouts.ReadTotalTimeoutConstant = recievedTimeOut;
            SerialPort.SetTimeouts(Timeouts, Delays);

            // If restoring the port fails, the PortOperationException thrown here replaces any
            // exception that came from the exchange.
            if (!SerialPort.SetPortProperties())
            {
                throw new PortOperationException();
            }
        }

        // Only a reply of exactly 14 bytes is decoded; any other length throws
        // AnswerIncorrectException.
        if (SerialPort.BytesRead == ((2 * Cable) + (3 * 2)))
        {
            byte[] bytesL = new byte[2 * 2];
            byte[] bytesS = new byte[2];

            //Перекланирование данных:

            Array.Copy(SerialPort.GetInputBuffer(), 0, buffer, 0, ((2 * Cable) + (3 * 2)));

            // Layout: U at bytes 0-3 and F at 4-7 as singles, then S at 8-9 and Error at 10-11 as
            // ushorts. Bytes 12-13 are copied but not decoded.
            Array.Copy(buffer, 0, bytesL, 0, 4);
            measurementV.U = Conversion.BytesToSingle(bytesL, MemoryValueRepresentation);

            Array.Copy(buffer, 4, bytesL, 0, 4);
            measurementV.F = Conversion.BytesToSingle(bytesL, MemoryValueRepresentation);

            Array.Copy(buffer, 8, bytesS, 0, 2);
            measurementV.S = Conversion.BytesToUShort(bytesS, MemoryValueRepresentation);

            Array.Copy(buffer, 10, bytesS, 0, 2);
            measurementV.Error = Conversion.BytesToUShort(bytesS, MemoryValueRepresentation);


            // The error byte is taken from the Error field decoded above when that field is non-zero.
            if (measurementV.Error != 0)
            {
                // The cast keeps only the low byte, so an Error of 0x0105 gives errorCode 0x05.
                errorCode = (byte)measurementV.Error;
            }
        }
        else
        {
            throw new AnswerIncorrectException(Device);
        }
    }

    internal void MeasurementXC(MeasurementType measurementType, out MeasurementXC measurementXP, bool withThyristors, out ushort errorCode)
    {
        const byte Cable = 0x08;
        var measurement = new byte[Cable * 2 * 3];
        byte measurementScopeFlags = 0;
        uint recievedTimeOut = SerialPort.Timeouts.ReadTotalTimeoutConstant;

        errorCode = 0;
        measurementXP = new MeasurementXC();


        measurementScopeFlags = BitProcedures.SetBitDown(measurementScopeFlags, 0x06);      //Must be 0

        // Because the byte is still 0, bit 7 ends up clear with thyristors and set without them.
        // Cable2 then gives scope 0x01 or 0x81, and Cable4 gives 0x02 or 0x82.
        measurementScopeFlags |= withThyristors
            ? BitProcedures.SetBitDown(measurementScopeFlags, 0x07)
            : BitProcedures.SetBitUp(measurementScopeFlags, 0x07);

        switch (measurementType)
        {
            case MeasurementType.Cable2:
                measurementScopeFlags = BitProcedures.SetBitUp(measurementScopeFlags, 0x00);
                break;
            case MeasurementType.Cable4:
                measurementScopeFlags = BitProcedures.SetBitUp(measurementScopeFlags, 0x01);
                break;
            default:
                // Any other type throws here, before the port timeouts are touched.
                throw new Exception(@"Incorrect measurementType in MeasurementXC");
        }

        // The read timeout constant for this exchange is 2500 + 500 + 750 = 3750.
        timeouts.ReadTotalTimeoutConstant = 2500 + 500 + 750;
        SerialPort.SetTimeouts(Timeouts, Delays);

        if (!SerialPort.SetPortProperties())
        {
            throw new PortOperationException();
        }

        try
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasurementFrame(measurementScopeFlags), (Cable * 2 * 3));
        }
        catch
        {
            throw;
        }
        finally
        {
            timeouts.ReadTotalTimeoutConstant = recievedTimeOut;
            SerialPort.SetTimeouts(Timeouts, Delays);

            if (!SerialPort.SetPortProperties())
            {
                throw new PortOperationException();
            }
        }

        // The reply must be exactly 8*2*3 = 48 bytes long.
        if (SerialPort.BytesRead == (Cable * 2 * 3))
        {
            byte[] bytesL = new byte[2 * 2];
            byte[] bytesT = new byte[2 * 2];
            byte[] bytesS = new byte[2];
            //Перекланирование данных:

            Array.Copy(SerialPort.GetInputBuffer(), 0, measurement, 0, (Cable * 2 * 3));

            // Bytes 0-31 hold eight singles, 32-39 the ints Time1 and Time2, 40-43 the single U_B
            // and 44-45 the ushort Error; bytes 46-47 are not decoded.
            Array.Copy(measurement, 0, bytesL, 0, 4);
            measurementXP.Uac1 = Conversion.BytesToSingle(bytesL, MemoryValueRepresentation);

            Array.Copy(measurement, 4, bytesL, 0, 4);
            measurementXP.Uac2 = Conversion.BytesToSingle(bytesL, MemoryValueRepresentation);

            Array.Copy(measurement, 8, bytesL, 0, 4);
            measurementXP.Ub1 = Conversion.BytesToSingle(bytesL, MemoryValueRepresentation);

            Array.Copy(measurement, 12, bytesL, 0, 4);
            measurementXP.Ub2 = Conversion.BytesToSingle(bytesL, MemoryValueRepresentation);

            Array.Copy(measurement, 16, bytesL, 0, 4);
            measurementXP.VH1 = Conversion.BytesToSingle(bytesL, MemoryValueRepresentation);

            Array.Copy(measurement, 20, bytesL, 0, 4);
            measurementXP.VH2 = Conversion.BytesToSingle(bytesL, MemoryValueRepresentation);

            Array.Copy(measurement, 24, bytesL, 0, 4);
            measurementXP.VL1 = Conversion.BytesToSingle(bytesL, MemoryValueRepresentation);

            Array.Copy(measurement, 28, bytesL, 0, 4);
            measurementXP.VL2 = Conversion.BytesToSingle(bytesL, MemoryValueRepresentation);

            Array.Copy(measurement, 32, bytesT, 0, 4);
            measurementXP.Time1 = Conversion.BytesToInt(bytesT, MemoryValueRepresentation);

            Array.Copy(measurement, 36, bytesT, 0, 4);
            measurementXP.Time2 = Conversion.BytesToInt(bytesT, MemoryValueRepresentation);

            Array.Copy(measurement, 40, bytesL, 0, 4);
            measurementXP.U_B = Conversion.BytesToSingle(bytesL, MemoryValueRepresentation);

            Array.Copy(measurement, 44, bytesS, 0, 2);
            measurementXP.Error = Conversion.BytesToUShort(bytesS, MemoryValueRepresentation);

            // An Error of 9 is treated like 0 and leaves errorCode at 0; any other non-zero value
            // is passed out, so 3 gives errorCode 3.
            if (measurementXP.Error != 0 && measurementXP.Error != 9)
            {
                errorCode = measurementXP.Error;
            }
        }
        else
        {
            throw new AnswerIncorrectException(Device);
        }
    }

    // перевод сопротивления термистора в градусы
    private float CalculateTemperatureFromBits (float bits)
    {
        // Worked example: bits of about 805048.7 make the resistance 1 and its log 0, so the
        // result is 1/0.00335401643468053 - 273.15 = 25.0 after rounding to one decimal. Bits of 0
        // give resistance 0 and a log of minus infinity, which yields -273.15. Bits at or above
        // 8388607.5 make the denominator zero or negative.
        double resistance = bits * 471000f / (50000d * (8388607.5 - bits));
        return (float)Math.Round(((float)(1d / (Math.Log(resistance) / 3950 + 0.00335401643468053) - 273.15)), 1);
    }

    internal void MeasurementT(MeasurementType measurementType, bool fanOn, out MeasurementT measurementT, out ushort errorCode)
    {
        const byte Size = 0x04;
        var measurement = new byte[Size + 4];
        byte measurementScopeFlags = 0;
        uint recievedTimeOut = SerialPort.Timeouts.ReadTotalTimeoutConstant;

        errorCode = 0;
        measurementT = new MeasurementT();

        if (fanOn)
        {
            // Bit 1 (0x02) is the fan flag. With the fan on, Cable2 gives scope 0xAA and Cable4
            // gives 0x56; with it off they give 0xA8 and 0x54.
            measurementScopeFlags = BitProcedures.SetBitUp(measurementScopeFlags, 0x01);       //Fan on
        }

        switch (measurementType)
        {
            case MeasurementType.Cable2:
                measurementScopeFlags |= 0xA8; // Термометр
                break;
            case MeasurementType.Cable4:
                measurementScopeFlags |= 0x54; // Термометр
                break;
            default:
                throw new Exception(@"Incorrect measurementType in MeasurementT");
        }

        timeouts.ReadTotalTimeoutConstant = 2500 + 500 + 750;
        SerialPort.SetTimeouts(Timeouts, Delays);

        if (!SerialPort.SetPortProperties())
        {
            throw new PortOperationException();
        }

        try
        {
            // CreateTemperatureMeasFrame applies no mask, so the whole scope byte goes to the
            // device.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateTemperatureMeasFrame(measurementScopeFlags), (Size + 4));
        }
        catch
        {
            throw;
        }
        finally
        {
            timeouts.ReadTotalTimeoutConstant = recievedTimeOut;
            SerialPort.SetTimeouts(Timeouts, Delays);

            if (!SerialPort.SetPortProperties())
            {
                throw new PortOperationException();
            }
        }
        
        // The reply must be 8 bytes long. Byte 0 is skipped, bytes 1-4 hold the temperature
        // single, byte 5 is the error, and bytes 6-7 are not decoded.
        if (SerialPort.BytesRead == (Size+4))
        {
            byte[] bytesL = new byte[2 * 2];
            //Перекланирование данных:
            
            Array.Copy(SerialPort.GetInputBuffer(), 0, measurement, 0, (Size + 4));
            Array.Copy(measurement, 1, bytesL, 0, 4);
            measurementT.Temperature = Conversion.BytesToSingle(bytesL, MemoryValueRepresentation);

            measurementT.Error = measurement[Size + 1];

            if (measurementT.Error != 0 && measurementT.Error != 9)
            {
                errorCode = measurementT.Error;
            }

            // Only a Cable2 reading goes through CalculateTemperatureFromBits; a Cable4 reading is
            // returned as the device sent it.
            if (measurementType == MeasurementType.Cable2)
            {
                // Коммутатор работает по странному циклу: "постоянно работает на выходе 4х провод. канала, на 2х, 
                //если идет запрос на измрение с выхода 2х провод."
                // таким образом перед измерением с 2х-пров. Коммутатора устанавливается 36 (def)(U1) и необходимо это учесть при расчете
                // так как 4х-пров идет в режиме 31(def)(31-36)(R4)
                // в следующем режиме 40(def)(36-41)(R5)
 
                measurementT.Temperature = CalculateTemperatureFromBits((float)measurementT.Temperature);
            }
        }
        else
        {
            throw new AnswerIncorrectException(Device);
        }
    }

    internal void MeasurementAmmeter(MeasurementType measurementType, out MeasurementXC measurementXP, out ushort errorCode)
    {
        const byte Cable = 0x08;
        var measurement = new byte[Cable * 2 * 3];
        byte measurementScopeFlags = 0;
        uint recievedTimeOut = SerialPort.Timeouts.ReadTotalTimeoutConstant;

        errorCode = 0;
        measurementXP = new MeasurementXC();
        // Bits 6 and 7 both stay clear, so Cable2 sends 0x01 and Cable4 sends 0x02. That is the
        // same scope MeasurementXC sends with thyristors, and the controller always passes Cable4.
        measurementScopeFlags = BitProcedures.SetBitDown(measurementScopeFlags, 0x06);
        measurementScopeFlags = BitProcedures.SetBitDown(measurementScopeFlags, 0x07);
        
        // This switch has no default case, so any other type sends scope 0x00 instead of throwing.
        switch (measurementType)
        {
            case MeasurementType.Cable2:
                measurementScopeFlags = BitProcedures.SetBitUp(measurementScopeFlags, 0x00);
                break;
            case MeasurementType.Cable4:
                measurementScopeFlags = BitProcedures.SetBitUp(measurementScopeFlags, 0x01);
                break;
        }

        timeouts.ReadTotalTimeoutConstant = 2500 + 500 + 750;
        SerialPort.SetTimeouts(Timeouts, Delays);

        if (!SerialPort.SetPortProperties())
        {
            throw new PortOperationException();
        }

        try
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasurementFrame(measurementScopeFlags), (Cable * 2 * 3));
        }
        catch
        {
            throw;
        }
        finally
        {
            timeouts.ReadTotalTimeoutConstant = recievedTimeOut;
            SerialPort.SetTimeouts(Timeouts, Delays);

            if (!SerialPort.SetPortProperties())
            {
                throw new PortOperationException();
            }
        }

        // The 48-byte length check and the decoded layout are the same as in MeasurementXC.
        if (SerialPort.BytesRead == (Cable * 2 * 3))
        {
            byte[] bytesL = new byte[2 * 2];
            byte[] bytesT = new byte[2 * 2];
            byte[] bytesS = new byte[2];
            //Перекланирование данных:

            Array.Copy(SerialPort.GetInputBuffer(), 0, measurement, 0, (Cable * 2 * 3));

            Array.Copy(measurement, 0, bytesL, 0, 4);
            measurementXP.Uac1 = Conversion.BytesToSingle(bytesL, MemoryValueRepresentation);

            Array.Copy(measurement, 4, bytesL, 0, 4);
            measurementXP.Uac2 = Conversion.BytesToSingle(bytesL, MemoryValueRepresentation);

            Array.Copy(measurement, 8, bytesL, 0, 4);
            measurementXP.Ub1 = Conversion.BytesToSingle(bytesL, MemoryValueRepresentation);

            Array.Copy(measurement, 12, bytesL, 0, 4);
            measurementXP.Ub2 = Conversion.BytesToSingle(bytesL, MemoryValueRepresentation);

            Array.Copy(measurement, 16, bytesL, 0, 4);
            measurementXP.VH1 = Conversion.BytesToSingle(bytesL, MemoryValueRepresentation);

            Array.Copy(measurement, 20, bytesL, 0, 4);
            measurementXP.VH2 = Conversion.BytesToSingle(bytesL, MemoryValueRepresentation);

            Array.Copy(measurement, 24, bytesL, 0, 4);
            measurementXP.VL1 = Conversion.BytesToSingle(bytesL, MemoryValueRepresentation);

            Array.Copy(measurement, 28, bytesL, 0, 4);
            measurementXP.VL2 = Conversion.BytesToSingle(bytesL, MemoryValueRepresentation);

            Array.Copy(measurement, 32, bytesT, 0, 4);
            measurementXP.Time1 = Conversion.BytesToInt(bytesT, MemoryValueRepresentation);

            Array.Copy(measurement, 36, bytesT, 0, 4);
            measurementXP.Time2 = Conversion.BytesToInt(bytesT, MemoryValueRepresentation);

            Array.Copy(measurement, 40, bytesL, 0, 4);
            measurementXP.U_B = Conversion.BytesToSingle(bytesL, MemoryValueRepresentation);

            Array.Copy(measurement, 44, bytesS, 0, 2);
            measurementXP.Error = Conversion.BytesToUShort(bytesS, MemoryValueRepresentation);

            if (measurementXP.Error != 0 && measurementXP.Error != 9)
            {
                errorCode = measurementXP.Error;
            }
        }
        else
        {
            throw new AnswerIncorrectException(Device);
        }
    }
    internal void ChannelMeasurement (ADType typeOfAD, byte channelNumber, out ushort errorCode, out ushort measurementResult)
    {
        uint recievedTimeOut = SerialPort.Timeouts.ReadTotalTimeoutConstant;

        var measurement = new byte[2];

        // Only channels 0-7 are accepted; 8 or more throws ArgumentException before any port
        // setting changes.
        if (channelNumber > 7)
        {
            throw new ArgumentException();
        }

        // Bit 4 is set for External and cleared otherwise, so channel 3 becomes 0x13 or stays
        // 0x03; the builder's 0x17 mask keeps both forms.
        if (typeOfAD == ADType.External)
        {
            channelNumber = BitProcedures.SetBitUp(channelNumber, 0x04);
        }
        else
        {
            channelNumber = BitProcedures.SetBitDown(channelNumber, 0x04);
        }

        // The read timeout constant for this exchange is 3000.
        timeouts.ReadTotalTimeoutConstant = 2500 + 500;
        SerialPort.SetTimeouts(Timeouts, Delays);

        if (!SerialPort.SetPortProperties())
        {
            throw new PortOperationException();
        }

        try
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateReadValueFromInternalConverterFrame(channelNumber), 2 + 2 + 2);
        }
        catch
        {
            throw;
        }
        finally
        {
            timeouts.ReadTotalTimeoutConstant = recievedTimeOut;
            SerialPort.SetTimeouts(Timeouts, Delays);

            if (!SerialPort.SetPortProperties())
            {
                throw new PortOperationException();
            }
        }

        // The reply is 6 bytes: the result at bytes 0-1 and the error at 2-3, with bytes 4-5 not
        // decoded.
        if (SerialPort.BytesRead == (2 + 2 + 2))
        {
            //Перекланирование данных:
            var buffer = SerialPort.GetInputBuffer();

            Array.Copy(buffer, 0, measurement, 0, 2);
            measurementResult = Conversion.BytesToUShort(measurement, MemoryValueRepresentation);

            Array.Copy(buffer, 2, measurement, 0, 2);
            errorCode = Conversion.BytesToUShort(measurement, MemoryValueRepresentation);
        }
        else
        {
            // A reply of any other length sets both outputs to zero instead of throwing, so a
            // caller sees the same values as a zero reading with no error.
            errorCode = 0;
            measurementResult = 0;
        }
    }

    internal void RewriteCoefficients()
    {
        uint recievedTimeOut = SerialPort.Timeouts.ReadTotalTimeoutConstant;

        // The read timeout constant for this exchange is 2000.
        timeouts.ReadTotalTimeoutConstant = 2000;
        SerialPort.SetTimeouts(Timeouts, Delays);

        if (!SerialPort.SetPortProperties())
        {
            throw new PortOperationException();
        }

        try
        {
            // The frame is sent without CRC confirmation and expects 0x01 + 2 = 3 reply bytes,
            // which are not inspected afterwards.
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateRewriteCoefficientsFrame(), (0x01 + 2));
        }
        catch
        {
            throw;
        }
        finally
        {
            timeouts.ReadTotalTimeoutConstant = recievedTimeOut;
            SerialPort.SetTimeouts(Timeouts, Delays);

            if (!SerialPort.SetPortProperties())
            {
                throw new PortOperationException();
            }
        }
    }

    internal bool MeasureOffsetUbUdc()
    {
        bool result = false;
        uint recievedTimeOut = SerialPort.Timeouts.ReadTotalTimeoutConstant;

        // The read timeout constant for this exchange is 10000.
        timeouts.ReadTotalTimeoutConstant = 10000;
        SerialPort.SetTimeouts(Timeouts, Delays);

        if (!SerialPort.SetPortProperties())
        {
            throw new PortOperationException();
        }

        try
        {
            CommunicateWithoutCrcConfirmation(FrameBuilder.CreateMeasureOffsetUbUdcFrame(), (0x01));
        }
        catch
        {
            throw;
        }
        finally
        {
            timeouts.ReadTotalTimeoutConstant = recievedTimeOut;
            SerialPort.SetTimeouts(Timeouts, Delays);

            if (!SerialPort.SetPortProperties())
            {
                throw new PortOperationException();
            }
        }

        // Exactly one reply byte is expected. The method returns true only when that byte equals
        // SignalAck and false for any other byte; a different length throws.
        if (SerialPort.BytesRead == (0x01))
        {
            byte[] ackByte = new byte[0x01];
            //Перекланирование данных:

            Array.Copy(SerialPort.GetInputBuffer(), 0, ackByte, 0, 0x01);

            if(SignalAck == ackByte[0])
            {
                result = true;
            }
            return result;
        }
        else
        {
            throw new AnswerIncorrectException(Device);
        }
    }

    internal void MeasureVoltometer(VoltometerChannel channel, bool bitValues, out Double measurementResult)
    {
        // The expected reply length, used both for the exchange and for the check below.
        int size = 6;
        uint recievedTimeOut = SerialPort.Timeouts.ReadTotalTimeoutConstant;

        timeouts.ReadTotalTimeoutConstant = 10000;
        SerialPort.SetTimeouts(Timeouts, Delays);

        if (!SerialPort.SetPortProperties())
        {
            throw new PortOperationException();
        }

        try
        {
            // There is no catch here, but the finally block still restores the timeout before any
            // exception leaves the method.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateCalibrateVoltmeter(channel, bitValues), size);
        }
        finally
        {
            timeouts.ReadTotalTimeoutConstant = recievedTimeOut;
            SerialPort.SetTimeouts(Timeouts, Delays);

            if (!SerialPort.SetPortProperties())
            {
                throw new PortOperationException();
            }
        }

        // Any length other than 6 throws, so measurementResult is only assigned on the success
        // path.
        if (SerialPort.BytesRead != size)
        {
            throw new AnswerIncorrectException(Device);
        }
        else
        {
            measurementResult = ExtractReceivedSingle(1)[0];
        }
    }
}
