/*
 * Drives a measuring instrument over a ModBUS serial link at slave address 254, with one
 * Prepare/Get method pair for each kind of measurement. A Prepare method selects a register map by
 * writing a number to FunctionRegisterMapID, writes the parameters, then starts the work by
 * writing a code to FunctionCode. The matching Get method reads result registers and packs them
 * into a container object. Completion is detected either by fixed sleeps or by
 * WaitingForEndOfOperation, which polls the Progress register through ReadProgress until it
 * reports 100. Most device steps run inside BackgroundProcedureController.Run under a label made
 * from a resource string and the controller name, and the values captured by those lambdas are
 * used after Run returns. The same MPI530Registers members carry different quantities under
 * different maps, so what a Get method reads depends on the map the last Prepare selected.
 */
using Telbetor.ComponentModel;
using Telbetor.IO.SerialCommunication;
using Telbetor.Devices;
using System;
using System.Collections.Generic;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums;
using Telbetor.Devices.Products.Properties;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530
{
    /// <summary>
    /// Both type parameters need public parameterless constructors, and the port type must derive
    /// from MPI530SerialPortCommunication built on the same frame builder type used by the base
    /// controller.
    /// </summary>
    public abstract class MPI530SerialController<TSerialPortCommunication, TFrameBuilder> : ModBUSDeviceSerialController<TSerialPortCommunication, TFrameBuilder>, IControllerTestability, ISettingsAutodetection, IDiscoverableDeviceController
        where TSerialPortCommunication : MPI530SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : ModBUSDeviceFrameBuilder, new()
    {
        #region protected properties
        /// <summary>
        /// Every helper in this class that takes an MPI530Registers member, as well as the raw
        /// reads in the discovery and serial-number code, sends its frames to this address.
        /// </summary>
        protected override byte SlaveAddress => 254;
        #endregion

        #region public methods

        /// <summary>
        /// Metoda służaca do pobierania danych do procesu dostrojenia kontrolera.
        /// </summary>
        public override double GetSupplyVoltage()
        {
            // The low-battery preparation selects map 1012, waits for progress 100 and then sends
            // 0xBAAC; only after that are the battery registers read and their BatteryVoltage
            // returned.
            PrepareMeasureLowBattery();
            return GetMeasureLowBattery().BatteryVoltage;
        }

        /// <summary>
        /// Device errors never escape this method: every exception is caught and turned into
        /// OperationResult false plus the exception message, so callers must check OperationResult
        /// rather than rely on a throw. If the name read succeeds but the serial read fails,
        /// DeviceName still holds the unsplit name next to the error.
        /// </summary>
        public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();
            try
            {
                int intTemp = -1;
                // Set to true before any device access; every catch below sets it back to false.
                result.OperationResult = true;
                result.DeviceName = SerialCommunication.ObtainDeviceName(SlaveAddress);
                result.SerialNumber = GetSerialNumber();
                // Splits a reply such as "NAME 1.02" at its first space: the text after it becomes
                // SoftwareVersion ("1.02") and the text before it stays as DeviceName ("NAME").
                // With no space (IndexOf gives -1) or a space at index 0, the name is left whole
                // and SoftwareVersion is not set. A null name throws here and is caught by the
                // final catch.
                intTemp = result.DeviceName.IndexOf(' ');
                if (intTemp > 0)
                {
                    result.SoftwareVersion = result.DeviceName.Substring(intTemp + 1);
                    result.DeviceName = result.DeviceName.Substring(0, intTemp);
                }
            }
            catch (Devices.Communication.Exceptions.AnswerIncorrectException e)
            {
                result.OperationResult = false;
                result.ErrorMessage = e.Message;
            }
            catch (NoResponseException e)
            {
                result.OperationResult = false;
                result.ErrorMessage = e.Message;
            }
            catch (PortOperationException e)
            {
                result.OperationResult = false;
                result.ErrorMessage = e.Message;
            }
            catch (ArgumentNullException e)
            {
                result.OperationResult = false;
                result.ErrorMessage = e.Message;
            }
            catch (Exception e)
            {
                result.OperationResult = false;
                result.ErrorMessage = e.Message;
            }

            return result;
        }

        /// <summary>
        /// Reading device serial number
        /// </summary>
        /// <returns>Device serial number string</returns>
        public override string GetSerialNumber()
        {
            // Function code 0x0AA0 is written before the read, and the read then uses the raw
            // address 12 with a count of 3 registers rather than an MPI530Registers member.
            WriteRegister(MPI530Registers.FunctionCode, 0x0AA0);
            var result = SerialCommunication.ReadRegisters(SlaveAddress, 12, 3);
            string serialNumberTemp = string.Empty;
            // Process response to string
            for (uint i = 0; i < 6; i++)
            {
                serialNumberTemp += ((char)result[i]);
            }
            if (serialNumberTemp.Length != 6)
            {
                return string.Empty;
            }

            return serialNumberTemp;
        }

        /// <summary>
        /// Metoda służąca do zapisu numeru seryjnego do urządzenia.
        /// </summary>
        /// <param name="serialNumber">Numer seryjny - 6 cyfr.</param>
        public override void SetSerialNumber(string serialNumber)
        {
            byte[] numberToWrite = new byte[6];
            // A null argument throws NullReferenceException at the Length check. Any length other
            // than six throws a plain Exception before anything is written to the device.
            if (serialNumber.Length != 6)
            {
                throw new Exception("Incorrect serial number length");
            }

            // Each char is cast to one byte, so a character above 255 keeps only its low 8 bits.
            // For example, "123456" becomes bytes 0x31 to 0x36.
            for (int i = 0; i < 6; i++)
            {
                numberToWrite[i] = (byte)serialNumber[i];
            }
            // The six bytes are written first and code 0x0AA1 afterwards. Swapping the two would
            // send the command before the new number is in its registers.
            WriteRegisters(MPI530Registers.SerialNumber, numberToWrite);
            WriteRegister(MPI530Registers.FunctionCode, 0x0AA1);
        }

        /// <summary>
        /// Metoda służąca do odczytu rejestrów
        /// </summary>
        /// <param name="registerAddress">Adres rejestru odczytywanego</param>
        /// <param name="registerCount">Liczba rejestrów do odczytu</param>
        /// <returns>Bufor z przeczytanymi danymi</returns>
        public byte[] ReadRegisters(MPI530Registers registerAddress, ushort registerCount)
        {
            // This overload and the typed read/write overloads below only cast the enum member to
            // its numeric register address and add SlaveAddress, then delegate to the base-class
            // methods of the same name.
            return ReadRegisters(SlaveAddress, (ushort)registerAddress, registerCount);
        }

        /// <summary>
        /// Metoda służąca do odczytu rejestru, który składa się z jednego double
        /// </summary>
        /// <param name="registerAddress">Adres rejestru odczytywanego</param>
        /// <returns>Double z odczytanymi danymi z rejestru</returns>
        public double ReadRegisterDouble(MPI530Registers registerAddress)
        {
            return ReadRegisterDouble(SlaveAddress, (ushort)registerAddress);
        }

        /// <summary>
        /// Metoda służąca do odczytu rejestrów, które przechowują dane w tabeli z double
        /// </summary>
        /// <param name="registerAddress">Adres tabeli odczytywanej</param>
        /// <param name="tableSize">Zmienna przechowująca rozmiar tabeli</param>
        /// <returns>Tabela odczytana z urządzenia zawierające dane double</returns>
        public double[] ReadRegisterTableDouble(MPI530Registers registerAddress, ushort tableSize)
        {
            return ReadRegisterTableDouble(SlaveAddress, (ushort)registerAddress, tableSize);
        }


        /// <summary>
        /// Metoda służąca do odczytu rejestrów typu float. Przed odczytaniem należy wysłać komendę odczytu. Prowadzi do spowolnienia programu.
        /// </summary>
        /// <param name="registerAddress">Adres rejestru odczytywanego</param>
        /// <returns>Float z odczytanymi danymi z rejestru</returns>
        public float ReadRegisterFloat(MPI530Registers registerAddress)
        {
            return ReadRegisterFloat(SlaveAddress, (ushort)registerAddress);
        }

        /// <summary>
        /// Metoda służąca do zapisywania rejestru, który zajmuje jeden zakres rejestrów w ramce modBus.
        /// </summary>
        /// <param name="registerAddress">Adres rejestru, do którego będzie zapisywana ramka.</param>
        /// <param name="registerValue">Zmienna z wysyłanymi danymi</param>
        public void WriteRegister(MPI530Registers registerAddress, ushort registerValue)
        {
            WriteRegister(SlaveAddress, (ushort)registerAddress, registerValue);
        }

        /// <summary>
        /// Metoda służąca do zapisywania rejestru, który zajmuje kilka rejestrów w ramce modBus.
        /// </summary>
        /// <param name="registerAddress">Adres rejestru, do którego będzie zapisywana ramka.</param>
        /// <param name="registersValues">Zmienna z wysyłanymi danymi</param>
        public void WriteRegisters(MPI530Registers registerAddress, byte[] registersValues)
        {
            WriteRegisters(SlaveAddress, (ushort)registerAddress, registersValues);
        }

        /// <summary>
        /// Metoda służąca do zapisywania jednego rejestru na podstawie klucza i wartości
        /// </summary>
        /// <param name="registers">Klucz z wartościami</param>
        public void WriteRegisters(Dictionary<MPI530Registers, ushort> registers)
        {
            // Each entry becomes a separate single-register write, in Dictionary enumeration
            // order, which Dictionary does not guarantee. If one write throws, earlier entries
            // stay written and later ones are skipped.
            foreach (var key in registers)
            {
                WriteRegister(key.Key, key.Value);
            }
        }

        /// <summary>
        /// Metoda służąca do zapisywania kilku rejesrów na podstawie cyklu foreach.
        /// </summary>
        /// <param name="registers">Dictionary, czyli obiekt z kluczem rejestru oraz jego wartością.</param>
        public void WriteRegisters(Dictionary<MPI530Registers, double> registers)
        {
            // Same behaviour as the ushort overload, but each value goes through
            // WriteRegisterDouble, so a failure midway also leaves a partial set written.
            foreach (var key in registers)
            {
                WriteRegisterDouble(key.Key, key.Value);
            }
        }

        /// <summary>
        /// Metoda służąca do zapisywania rejestru, który zajmuje dwa adresy rejestrów i liczb typu double w ramce modBus.
        /// </summary>
        /// <param name="registerAddress">Adres rejestru, do którego będzie zapisywana ramka.</param>
        /// <param name="value">Zmienna typu double z wysyłanymi danymi</param>
        public void WriteRegisterDouble(MPI530Registers registerAddress, double value)
        {
            WriteRegisterDouble(SlaveAddress, (ushort)registerAddress, value);
        }

        /// <summary>
        /// Metoda służąca do zapisywania rejestru, który zajmuje dwa adresy rejestrów i liczb typu float w ramce modBus.
        /// </summary>
        /// <param name="registerAddress">Adres rejestru, do którego będzie zapisywana ramka.</param>
        /// <param name="value">Zmienna typu float z wysyłanymi danymi</param>
        public void WriteRegisterFloat(MPI530Registers registerAddress, float value)
        {
            WriteRegisterFloat(SlaveAddress, (ushort)registerAddress, value);
        }

        /// <summary>
        /// Metoda służąca do obsługi FunctionProgress wszystkich urządzeń MPI530. Najpierw odczytuje rejestr, a następnie sprawdza czy wynik jest osiągnięty, albo czy nie nastąpił błąd komunikacji.
        /// </summary>
        /// <returns>Wynik funkcji typu ModBusProgressResult</returns>
        public ModBusProgressResult ReadProgress()
        {
            ModBusProgressResult result = new ModBusProgressResult();

            // One register is read, and only the second byte of the reply is used as the
            // percentage, so values from 0 to 255 can arrive.
            var readRegisters = ReadRegisters(MPI530Registers.Progress, 1);
            result.OperationProgress = readRegisters[1];

            // Exactly 100 marks completion. Values from 101 to 255 are treated as a malformed
            // answer and throw AnswerIncorrectException, which WaitingForEndOfOperation does not
            // catch.
            if (readRegisters[1] == 100)
            {
                result.OperationFinish = true;
            }
            if (readRegisters[1] > 100)
            {
                throw new Devices.Communication.Exceptions.AnswerIncorrectException(Device);
            }

            return result;
        }

        /// <summary>
        /// Metoda służąca do wczytania współczynników produkcyjnych.
        /// </summary>
        /// <param name="coefficientName">Zmienna zawierająca nazwę współczynnika</param>
        /// <param name="coefficientAddress">Zmienna zawierająca adres współczynnika w pamięci urządzenia</param>
        /// <returns>Zawiera odczytaną daną (float)</returns>
        public override float LoadCoefficient(string coefficientName, MPI530Registers coefficientAddress)
        {
            // The value GetMemoryLocation returns for the name goes to CoefficientID before the
            // 0xC0F0 command, and the float is read only after both writes. ReadRegisterFloat's
            // own summary asks for a read command to be sent first.
            WriteRegister(MPI530Registers.CoefficientID, GetMemoryLocation(coefficientName));
            WriteRegister(MPI530Registers.FunctionCode, 0xC0F0); //LoadCoefficient
            return ReadRegisterFloat(coefficientAddress);
        }

        /// <summary>
        /// Metoda służąca do pobrania z MPI521 informacji o stanie pokrętła
        /// </summary>
        /// <returns>Stan pokrętła.</returns>
        public KnobPosition GetKnobPosition()
        {
            // Selects map 1005 with PreVoltage and MeasureType set to zero before the start code.
            // PrepareMeasurePreZRCD uses the same map with values supplied by the caller.
            WriteRegister(MPI530Registers.FunctionRegisterMapID, 1005); // Kod funkcji mapy rejestrów typu Pre
            WriteRegister(MPI530Registers.PreVoltage, 0x00);
            WriteRegister(MPI530Registers.MeasureType, 0x00);
            WriteRegister(MPI530Registers.FunctionCode, 0x0001); //"PreReady"
            // A fixed 500 ms pause outside any background procedure replaces progress polling
            // before the knob register is read.
            System.Threading.Thread.Sleep(500);
            byte[] registers = null;
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                registers = ReadRegisters(MPI530Registers.KnobPosition, 1);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            // Only the second byte is cast to KnobPosition. A byte with no matching enum member
            // still casts without error, as C# enum casts do.
            return (KnobPosition)registers[1];
        }

        public void PrepareMeasurePreZRCD(ushort measureMode, ushort measureType, ushort mainsType)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // Unlike GetKnobPosition, this variant also writes MainFrequency and returns only
                // after the device reports progress 100.
                WriteRegister(MPI530Registers.FunctionRegisterMapID, 1005);
                WriteRegister(MPI530Registers.PreVoltage, measureMode);
                WriteRegister(MPI530Registers.MeasureType, measureType);
                WriteRegister(MPI530Registers.MainFrequency, mainsType);
                WriteRegister(MPI530Registers.FunctionCode, 0x0001); //"PreReady"
                WaitingForEndOfOperation();
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public PreMeasureValuesContainer GetMeasurePreZRCD()
        {
            PreMeasureValuesContainer values = new PreMeasureValuesContainer();

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // Values are read one register at a time in this fixed order. The field names do
                // not match the register names one to one; the register each field is read from is
                // what counts. Each warning flag is true only when the second byte of its register
                // is exactly 1.
                values.VoltageLN = ReadRegisterDouble(MPI530Registers.ReVoltageBit);
                values.FrequencyLN = ReadRegisterDouble(MPI530Registers.Re);
                var tempVal = ReadRegisters(MPI530Registers.PreZThumbVoltageToHighWarning, 1);
                values.ThumbVoltageTooHighWarning = (tempVal[1] == 1);

                values.VoltageLPE = ReadRegisterDouble(MPI530Registers.ReVoltage);
                values.FrequencyLPE = ReadRegisterDouble(MPI530Registers.RcontRReversed);
                values.VoltageNPE = ReadRegisterDouble(MPI530Registers.PreUNPEAC_V);
                values.FrequencyNPE = ReadRegisterDouble(MPI530Registers.ReCurrentBit);
                tempVal = ReadRegisters(MPI530Registers.PreZTemperatureToHighWarning, 1);
                values.TemperatureTooHighWarning = (tempVal[1] == 1);
                values.VoltageThumb = ReadRegisterDouble(MPI530Registers.ReCurrent);
                values.VoltageThumbbit = ReadRegisterDouble(MPI530Registers.VoltageThumbbit);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return values;
        }

        public virtual void PrepareMeasurePreRiso2Wires()
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // Selects map 1011 with start code 3. Completion is not polled; the fixed
                // one-second pause is the only delay before the caller continues.
                WriteRegister(MPI530Registers.FunctionRegisterMapID, 1011);
                WriteRegister(MPI530Registers.PreVoltage, 0x00);
                WriteRegister(MPI530Registers.FunctionCode, 3); //"PreReady"
                System.Threading.Thread.Sleep(1000);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public virtual PreRisoValuesContainer GetMeasurePreRiso2Wires()
        {
            PreRisoValuesContainer result = new PreRisoValuesContainer();
            byte[] registers = null;

            // Code 888 is sent before the readiness register is read.
            StopMeasurement();
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                registers = ReadRegisters(MPI530Registers.RcontRReversed, 1);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            // Any nonzero second byte counts as ready, not only 1.
            result.IsReady = registers[1] != 0;

            return result;
        }

        /// <summary>
        /// Metoda służąca do odczytu danych z pomiaru Z oraz obsługuje wszystkie trzy wyniki: Zsz, Zsz-rpe, Zsz-ph.
        /// </summary>
        /// <returns>Wynik pomiaru - ZMeasureValuesContainer</returns>
        public ZMeasureValuesContainer GetMeasureZ()
        {
            ZMeasureValuesContainer result = new ZMeasureValuesContainer();

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // Under map 1001, ZOhm, ROhm and XLOhm are taken from the Re, RcontRReversed and
                // ReVoltage addresses, whose names refer to quantities of other maps.
                result.ZOhm = ReadRegisterDouble(MPI530Registers.Re);
                result.ROhm = ReadRegisterDouble(MPI530Registers.RcontRReversed);
                result.XLOhm = ReadRegisterDouble(MPI530Registers.ReVoltage);
                // If reading ZErrorCode throws for any reason, the MPI540ZErrorCode address is
                // tried instead. An exception from that fallback read leaves the procedure, and
                // IkA is then not read.
                try
                {
                    result.ErrorCode = ReadRegisters(MPI530Registers.ZErrorCode, 1)[1];
                }
                catch (System.Exception)
                {
                    result.ErrorCode = ReadRegisters(MPI530Registers.MPI540ZErrorCode, 1)[1];
                }
                result.IkA = ReadRegisterDouble(MPI530Registers.ReVoltageBit);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return result;
        }

        /// <summary>
        /// Metoda służąca do rozpoczęcia pomiarów Z.
        /// </summary>
        /// <param name="functionCode">Instrukcja pomiaru - Zsz/Zsz-rpe/Zsz-ph</param>
        /// <param name="nominalVoltage">Napięcie nominalne na generatorze.</param>
        /// <param name="measuredVoltage">Rzeczywiste napięcie zmierzone w instalacji</param>
        /// <param name="rpeOnly">Pomiar RPE bez N</param>
        /// <param name="plugFlip">Pomiar z pętlą sekundaną</param>
        public void PrepareMeasureZ(ushort functionCode, double nominalVoltage, double measuredVoltage, bool rpeOnly, bool plugFlip)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // In this map, nominalVoltage is written to the ReGeneratorFrequency address and
                // measuredVoltage to ReGeneratorVoltage, so those register names do not describe
                // what these writes carry.
                WriteRegister(MPI530Registers.FunctionRegisterMapID, 1001); // Kod funkcji mapy rejestrów typu Z ( Zsz,Zsz-RPE,Zsz-ph)
                WriteRegisterDouble(MPI530Registers.PreVoltage, 0);
                // Stage always gets 1.20 and ReDistance 1, and the three integration settings are
                // zeroed before the start code, whatever functionCode is.
                WriteRegisterDouble(MPI530Registers.Stage, 1.20);
                WriteRegisterDouble(MPI530Registers.ReGeneratorFrequency, nominalVoltage);
                WriteRegisterDouble(MPI530Registers.ReGeneratorVoltage, measuredVoltage);
                WriteRegisterDouble(MPI530Registers.ReCurrentModifier, 0);
                WriteRegister(MPI530Registers.ReDistance, 1);
                // Convert.ToUInt16 turns each flag into 1 for true and 0 for false.
                WriteRegister(MPI530Registers.RpeOnly, Convert.ToUInt16(rpeOnly));
                WriteRegister(MPI530Registers.PlugFlip, Convert.ToUInt16(plugFlip));
                WriteRegister(MPI530Registers.ReIntegrationPeriodsRe, 0);
                WriteRegister(MPI530Registers.ReIntegrationPeriodsRsRh, 0);
                WriteRegister(MPI530Registers.ReIntegrationVoltageGain, 0);

                WriteRegister(MPI530Registers.FunctionCode, functionCode); //"PreReady"

                // Only function code 0x102 adds a 10 s pause before polling starts.
                if (functionCode == 0x102)
                {
                    System.Threading.Thread.Sleep(10000);
                }
                // Up to 50 polling attempts are made. Any exception from WaitingForEndOfOperation
                // is swallowed and retried after 500 ms, including its 45 s timeout or an
                // out-of-range progress answer. A successful wait returns at once. After the 50th
                // failure NoResponseException is thrown, so even when every attempt fails at once
                // the loop spends at least 25 s in pauses.
                for (int i = 0; i < 50; i++)
                {
                    try
                    {
                        WaitingForEndOfOperation();
                        return null;
                    }
                    catch (Exception) { }
                    System.Threading.Thread.Sleep(500);
                }
                throw new NoResponseException(Device);
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Metoda służąca do generowania sekwencji pomiaru na kolejność faz.
        /// </summary>
        public void PreparePhaseSequence()
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // Selects map 1007 with start code 0xFEED, then returns only once progress reaches
                // 100.
                WriteRegister(MPI530Registers.FunctionRegisterMapID, 1007);

                WriteRegister(MPI530Registers.FunctionCode, 0xFEED);
                WaitingForEndOfOperation();
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Metoda służąca do odczytu prezencji i kolejności faz. Niezbędna przed rozpoczęciem pomiaru z Re.
        /// </summary>
        /// <returns>Wartość odczytu w PhaseSequenceContainer</returns>
        public PhaseSequenceContainer GetPhaseSequence()
        {
            PhaseSequenceContainer result = new PhaseSequenceContainer();
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // Each presence or order flag comes from its own single-register read and is true
                // only when the second byte is exactly 1. Any other value, such as 2 or 255, gives
                // false.
                var temp = ReadRegisters(MPI530Registers.ReVoltage, 1);
                result.L1Presence = (temp[1] == 1);

                temp = ReadRegisters(MPI530Registers.PhaseL2Presence, 1);
                result.L2Presence = (temp[1] == 1);

                temp = ReadRegisters(MPI530Registers.PhaseL3Presence, 1);
                result.L3Presence = (temp[1] == 1);

                temp = ReadRegisters(MPI530Registers.ReCurrentBit, 1);
                result.PhaseSequenceCorrect = (temp[1] == 1);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// Metoda służąca do odczytu danych z pomiaru rezystancji uziemienia (Re). 
        /// </summary>
        /// <returns>Klasa z odczytanymi bitami - ReMeasureValuesContainer</returns>
        public ReMeasureValuesContainer GetMeasureRe()
        {
            ReMeasureValuesContainer result = new ReMeasureValuesContainer();
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                result.Re = ReadRegisterDouble(MPI530Registers.Re);
                result.Resistivity = ReadRegisterDouble(MPI530Registers.ReResistivity);
                result.Rh = ReadRegisterDouble(MPI530Registers.ReRh);
                result.Rs = ReadRegisterDouble(MPI530Registers.ReRs);
                result.Current = ReadRegisterDouble(MPI530Registers.ReCurrent);
                result.Voltage = ReadRegisterDouble(MPI530Registers.ReVoltage);
                result.ReActiveRangeVoltage = ReadRegisterDouble(MPI530Registers.ReActiveRangeVoltage);
                result.ReActiveRangeCurrent = ReadRegisterDouble(MPI530Registers.ReActiveRangeCurrent);
                result.RhActiveRangeVoltage = ReadRegisterDouble(MPI530Registers.RhActiveRangeVoltage);
                result.RhActiveRangeCurrent = ReadRegisterDouble(MPI530Registers.RisoMeasureProgress);
                result.RsActiveRangeVoltage = ReadRegisterDouble(MPI530Registers.RsActiveRangeVoltage);
                result.RsActiveRangeCurrent = ReadRegisterDouble(MPI530Registers.RsActiveRangeCurrent);
                // Only the second byte of the error register is cast to ReErrorNumber.
                byte[] bytes = ReadRegisters(MPI530Registers.ReErrorNumber, 1);
                result.ErrorNumber = (ReErrorNumber)bytes[1];
                // Six registers are requested, but only the first six bytes of the reply are used,
                // one byte per gain value. Each gain therefore ranges from 0 to 255, and the rest
                // of the buffer is ignored.
                byte[] gainRegisters = ReadRegisters(MPI530Registers.ReActiveGainVoltage, 6);
                result.ReActiveGainVoltage = gainRegisters[0];
                result.ReActiveGainCurrent = gainRegisters[1];
                result.RhActiveGainVoltage = gainRegisters[2];
                result.RhActiveGainCurrent = gainRegisters[3];
                result.RsActiveGainVoltage = gainRegisters[4];
                result.RsActiveGainCurrent = gainRegisters[5];
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return result;
        }

        /// <summary>
        /// Metoda służąca do rozpoczęcia pomiarów Rezystancji uziemienia.
        /// </summary>
        /// <param name="functionCode">Pomiar typu Ref/RefA</param>
        /// <param name="generatorFrequency">Częstotliwość generatora</param>
        /// <param name="generatorVoltage">Napięcie generatora</param>
        /// <param name="clampsCurrentCorrection">Korekta szczypiec.</param>
        public void PrepareMeasureRe(ushort functionCode, double generatorFrequency, double generatorVoltage, double clampsCurrentCorrection, ReElectrodeMeasureMode electrodeMeasureMode, bool waitingForEndOfOperation)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                WriteRegister(MPI530Registers.FunctionRegisterMapID, 1000);// Kod funkcji mapy rejestrów typu Re (Rs Rh)
                WriteRegister(MPI530Registers.ReElectrodeMeasureMode, (ushort)electrodeMeasureMode);
                WriteRegisterDouble(MPI530Registers.PreVoltage, 0);
                WriteRegisterDouble(MPI530Registers.Stage, 0);
                WriteRegisterDouble(MPI530Registers.ReGeneratorFrequency, generatorFrequency);
                WriteRegisterDouble(MPI530Registers.ReGeneratorVoltage, generatorVoltage);

                // Integration periods are fixed at 0xF for Re and 0x5 for Rs/Rh, and autozero is
                // switched on, whatever functionCode is.
                WriteRegister(MPI530Registers.ReIntegrationPeriodsRe, 0xF);
                WriteRegister(MPI530Registers.ReIntegrationPeriodsRsRh, 0x5);
                WriteRegister(MPI530Registers.ReAutoZeroActivity, 1);//Autozero
                // The correction goes through the virtual SaveClampsCurrentCorrection. In this
                // class only codes 0xE4 and 0xE5 write it, and 0xE3 writes ReDistance instead.
                SaveClampsCurrentCorrection(functionCode, clampsCurrentCorrection);
                WriteRegister(MPI530Registers.ReIntegrationVoltageGain, 0);
                WriteRegister(MPI530Registers.ReIntegrationCurrentGain, 0);
                // Code 0xE1 raises the minimum Re measurement count to 0xF (15); every other code
                // uses 0x5 (5).
                if (functionCode == 0xE1)
                {
                    WriteRegister(MPI530Registers.ReMeasureCountMinRe, 0xF);
                }
                else
                {
                    WriteRegister(MPI530Registers.ReMeasureCountMinRe, 0x5);
                }
                WriteRegister(MPI530Registers.ReGeneratorActivity, 1); // ReGeneratorActivity - normalny pomiar generatora
                WriteRegister(MPI530Registers.FunctionCode, functionCode); //"PreReady"
                // When waitingForEndOfOperation is false, the method returns right after the start
                // code, and waiting before GetMeasureRe is left to the caller.
                if (waitingForEndOfOperation)
                {
                    WaitingForEndOfOperation();
                }
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Metoda służąca do rozpoczęcia prewspółczynnika pomiarów Rezystancji uziemienia.
        /// </summary>
        /// <param name="measureMode">Tryb pomiaru</param>
        /// <param name="rangeVoltage">Zakres napięcia</param>
        /// <param name="rangeCurrent">Zakres prądu</param>
        public void PrepareMeasurePreRe(ModePreRe measureMode, double rangeVoltage, double rangeCurrent)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // Pomiar wstepny RPE
                WriteRegister(MPI530Registers.FunctionRegisterMapID, 1010); // Kod funkcji mapy rejestrów typu ReB
                // The numeric value of measureMode is written to the ReGeneratorFrequency address.
                // The voltage and current ranges go to PreVoltage and Stage as doubles.
                WriteRegister(MPI530Registers.ReGeneratorFrequency, (ushort)measureMode);
                WriteRegisterDouble(MPI530Registers.PreVoltage, rangeVoltage);
                WriteRegisterDouble(MPI530Registers.Stage, rangeCurrent);

                // Ta komenda powinna być przed naciśnięciem przycisku - wykonywana w jednym komendzie z wyborem trybu pomiaru.
                WriteRegister(MPI530Registers.FunctionCode, 2); // Function code: "PreReady"
                // After start code 2 the device gets a fixed 2 s, and then code 888 ends the step;
                // progress is not polled.
                System.Threading.Thread.Sleep(2000);
                WriteRegister(MPI530Registers.FunctionCode, 888); // Comm end / Stop measure
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Metoda służąca do odczytu pomiaru Rezystancji uziemienia (Re, Rh, Rs oraz tabela napięć i prądów pre-Re).
        /// </summary>
        /// <returns>Klasa z odczytanymi wynikami pre-Re</returns>
        public PreReResult GetMeasurePreRe()
        {
            PreReResult result = new PreReResult();
            // measureRegistersToRead and the assignments below are matched by index: element 0
            // (Re) becomes Voltage, element 1 (ReVoltageBit) becomes Current, and so on up to
            // element 7 (IReversed_Bit) as CurrentRange. Inserting or reordering an entry shifts
            // every later field.
            MPI530Registers[] measureRegistersToRead = new MPI530Registers[]
            {MPI530Registers.Re, MPI530Registers.ReVoltageBit, MPI530Registers.RcontRReversed, MPI530Registers.ReVoltage, MPI530Registers.ReCurrentBit, MPI530Registers.PreUNPEAC_V, MPI530Registers.PreUNPEAC_Bit, MPI530Registers.IReversed_Bit};
            // Alarms are matched by index in the same way: VoltageThumbbit gives HighVoltage,
            // RcontOverVoltage gives HighCurrent, PreReBlockadeVoltage gives BlockadeVoltage and
            // PreReBlockadeCurrent gives BlockadeCurrent.
            MPI530Registers[] alarmRegistersToRead = new MPI530Registers[]
            {MPI530Registers.VoltageThumbbit, MPI530Registers.RcontOverVoltage, MPI530Registers.PreReBlockadeVoltage, MPI530Registers.PreReBlockadeCurrent };
            double[] measureValues = new double[measureRegistersToRead.Length];
            bool[] alarmsValues = new bool[alarmRegistersToRead.Length];
            // Unlike most readers here, these reads are not wrapped in
            // BackgroundProcedureController.Run.
            for (int i = 0; i < measureRegistersToRead.Length; i++)
            {
                measureValues[i] = ReadRegisterDouble(measureRegistersToRead[i]);
            }
            for (int i = 0; i < alarmRegistersToRead.Length; i++)
            {
                byte[] bytes = ReadRegisters(alarmRegistersToRead[i], 1);
                // An alarm is set when either byte of its register is nonzero. Other flags in this
                // class test only the second byte against 1.
                alarmsValues[i] = (bytes[0] != 0 || bytes[1] != 0);
            }
            result.Voltage = measureValues[0];
            result.Current = measureValues[1];
            result.VoltageSE = measureValues[2];
            result.VoltageHE = measureValues[3];
            result.VoltageHES = measureValues[4];
            result.VoltageSES = measureValues[5];
            result.VoltageRange = measureValues[6];
            result.CurrentRange = measureValues[7];
            result.HighVoltage = alarmsValues[0];
            result.HighCurrent = alarmsValues[1];
            result.BlockadeVoltage = alarmsValues[2];
            result.BlockadeCurrent = alarmsValues[3];
            return result;
        }

        /// <summary>
        /// Metoda stop measurement używana w pomiarach. Zatrzymuje pomiar dla pomiarów Z (Zsz itd..), Re oraz Riso.
        /// </summary>
        public void StopMeasurement()
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // Code 888 is the same stop code sent at the end of PrepareMeasurePreRe and
                // GetMeasureRx. It is also sent through this method by GetMeasurePreRiso2Wires and
                // GetMeasureRiso2Wires.
                WriteRegister(MPI530Registers.FunctionCode, 888);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Metoda służąca do przeprowadzenia testu pre-Niskiego Poziomu Baterii.
        /// </summary>
        public void PrepareMeasureLowBattery()
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // Map 1012 is the same map PrepareMeasureRx selects. Here Stage is 2, and once
                // 0x0F00 reaches progress 100, code 0xBAAC is written without a further wait.
                WriteRegister(MPI530Registers.FunctionRegisterMapID, 1012);
                WriteRegister(MPI530Registers.Stage, 2);
                WriteRegister(MPI530Registers.FunctionCode, 0x0F00);
                WaitingForEndOfOperation();
                WriteRegister(MPI530Registers.FunctionCode, 0xBAAC);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Metoda służąca odczytu z pamięci bitu pomiarowego dla pomiaru niskiego poziomu baterii.
        /// </summary>
        /// <returns>Klasa z odczytanymi wynikami pre-LowBat</returns>
        public LowBatValuesContainer GetMeasureLowBattery()
        {
            LowBatValuesContainer result = new LowBatValuesContainer();

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // LowBatteryWarning and EmptyBatteryWarning are true only when the second byte is
                // 1. The three doubles are read between these two flags.
                var bytes = ReadRegisters(MPI530Registers.BatteryLowBatteryWarning, 1);
                result.LowBatteryWarning = (bytes[1] == 1);
                result.BatteryVoltageBit = ReadRegisterDouble(MPI530Registers.BatteryVoltageRaw);
                result.BatteryVoltage = ReadRegisterDouble(MPI530Registers.BatteryVoltage);
                result.BatteryState = ReadRegisterDouble(MPI530Registers.BatteryState);
                bytes = ReadRegisters(MPI530Registers.BatteryEmptyBatteryWarning, 1);
                result.EmptyBatteryWarning = (bytes[1] == 1);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// Metoda służąca do odczytu pomiaru prądu.
        /// </summary>
        public PowerValuesContainer GetMeasureCurrent()
        {
            PowerValuesContainer result = new PowerValuesContainer();

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // Only Irms is filled; the other fields of the container keep their defaults.
                result.Irms = ReadRegisterFloat(MPI530Registers.Irms);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return result;
        }

        public virtual void PrepareMeasureRiso2Wires(double voltage)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // Selects map 1003, the map PrepareMeasureRisoAutoISO also uses. Here Stage is
                // written as float -1 and the count and generator settings are zeroed. Code 0x0FB0
                // then starts the measurement with no wait, and GetMeasureRiso2Wires samples it
                // afterwards.
                WriteRegister(MPI530Registers.FunctionRegisterMapID, 1003);
                WriteRegisterDouble(MPI530Registers.PreVoltage, voltage);
                WriteRegisterFloat(MPI530Registers.Stage, -1f);
                WriteRegister(MPI530Registers.MeasureCountMain, 0x0);
                WriteRegister(MPI530Registers.ReGeneratorFrequency, 0);
                WriteRegister(MPI530Registers.RisoIsGeneratorOff, 0);
                WriteRegister(MPI530Registers.FunctionCode, 0x0FB0); //Riso
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Samples the running measurement until a 20-sample window is steady enough or 60 s pass,
        /// then averages the steadiest window seen. It stops the device and throws
        /// ProgramErrorException if the device's error flag is set.
        /// </summary>
        public virtual Riso2WiresContainer GetMeasureRiso2Wires()
        {
            Riso2WiresContainer result = new Riso2WiresContainer();
            // The 60 s limit is counted from this moment, not from the Prepare call.
            DateTime measureStart = DateTime.Now;

            List<double> valuesList = new List<double>();
            bool doMeasurement = false;
            double lastErrorValue = double.MaxValue;
            List<double> bestValuesList = new List<double>();
            // Each pass sleeps 200 ms, reads the live voltage into UisoDuringMeasure and appends
            // one sample to valuesList, which grows for as long as the loop runs.
            do
            {
                // Set to true on every pass and replaced by the device flag only on the exit path,
                // so after the loop it reflects that flag alone.
                result.MeasureErrorOccured = true;
                System.Threading.Thread.Sleep(200);

                BackgroundProcedureController.Run(new BackgroundProcedure(() =>
                {
                    result.UisoDuringMeasure = ReadRegisterDouble(MPI530Registers.Re);
                    return null;
                }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

                BackgroundProcedureController.Run(new BackgroundProcedure(() =>
                {

                    valuesList.Add(ReadRegisterDouble(MPI530Registers.ReCurrentBit));
                    return null;
                }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

                // The window is evaluated once at least 21 samples exist or 60 s have passed.
                if (valuesList.Count > 20 || DateTime.Now > measureStart.AddMilliseconds(60000))
                {
                    // The last 20 samples are sorted, and their spread (max - min) / max is the
                    // error value, or 0 when all are equal. For example, a minimum of 99.95 and a
                    // maximum of 100.0 give 0.05 / 100 = 0.0005.
                    var list = valuesList.GetRange(valuesList.Count - 20, 20);
                    list.Sort();
                    result.RisoErrorValue = list[19] == list[0] ? 0 : (list[19] - list[0]) / list[19];
                    // The lowest spread seen so far is kept together with a copy of its 20-sample
                    // window, so the final value averages the steadiest window rather than the
                    // latest one.
                    if (lastErrorValue > result.RisoErrorValue)
                    {
                        lastErrorValue = result.RisoErrorValue;
                        bestValuesList = valuesList.GetRange(valuesList.Count - 20, 20);
                    }         
                    // The loop ends when the best spread is below 0.001 (0.0005 in the example
                    // qualifies) or when the 60 s limit has passed. Riso2WireLNValue is then the
                    // mean of the best window, while Riso2WireLNValues holds the latest 20
                    // samples, which may be a different window.
                    if (lastErrorValue < 0.001 || DateTime.Now > measureStart.AddMilliseconds(60000))
                    {
                        result.Riso2WireLNValue = 0;
                        foreach(var value in bestValuesList)
                        {
                            result.Riso2WireLNValue += value;
                        }
                        result.Riso2WireLNValue /= bestValuesList.Count;
                        result.Riso2WireLNValues = valuesList.GetRange(valuesList.Count - 20, 20);
                        // MeasureErrorOccured is true only when the second byte of the device's
                        // error register is 1.
                        var bytes = ReadRegisters(MPI530Registers.RisoMeasureErrorOccured, 1);
                        result.MeasureErrorOccured = (bytes[1] == 1);
                        break;
                    }   
                }
            } while (!doMeasurement);

            // The stop is sent before the error check, so the device is stopped even when
            // ProgramErrorException follows.
            StopMeasurement();

            if (result.MeasureErrorOccured)
            {
                throw new Devices.Communication.Exceptions.ProgramErrorException(Device, "Riso measure error occured");
            }

            return result;
        }

        public void PrepareAutoZeroRx()
        {
            // Writes the Rx map in mode 1 with autozero disabled and a zero offset. After 1 s it
            // sends 0x0F00 and waits for progress 100; GetAutoZeroRx then reads the result from
            // the Re address.
            PrepareMeasureRx(0, 1, false);

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                System.Threading.Thread.Sleep(1000);
                WriteRegister(MPI530Registers.FunctionCode, 0x0F00);
                WaitingForEndOfOperation();
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public void PrepareMeasureRx(double autoZero)
        {
            // Uses mode 0 with autozero enabled and writes the caller's offset to PreVoltage. No
            // start code is sent here; GetMeasureRx sends it.
            PrepareMeasureRx(autoZero, 0, true);
        }

        public RxAutoZeroContainer GetAutoZeroRx()
        {
            RxAutoZeroContainer result = new RxAutoZeroContainer();

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                result.RxAutoZero = ReadRegisterDouble(MPI530Registers.Re);

                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        public RxContainer GetMeasureRx()
        {
            int measureMode = 1;
            RxContainer result = new RxContainer();
            Dictionary<MPI530Registers, double> doubleRegisters = new Dictionary<MPI530Registers, double>();

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // Timing is fixed: 1 s before code 0x0F00 and 3 s after it, with no progress
                // polling. The three doubles are read, and then code 888 stops the device inside
                // the same procedure.
                System.Threading.Thread.Sleep(1000);
                WriteRegister(MPI530Registers.FunctionCode, 0x0F00);
                System.Threading.Thread.Sleep(3000);

                // Values are kept in a dictionary keyed by register and copied to the container
                // after Run. Add would throw on a repeated key.
                doubleRegisters.Add(MPI530Registers.Re, ReadRegisterDouble(MPI530Registers.Re));
                doubleRegisters.Add(MPI530Registers.ReVoltageBit, ReadRegisterDouble(MPI530Registers.ReVoltageBit));
                doubleRegisters.Add(MPI530Registers.RcontRReversed, ReadRegisterDouble(MPI530Registers.RcontRReversed));

                WriteRegister(MPI530Registers.FunctionCode, 888);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            if (measureMode == 0)
            {
                return result;
            }

            // Re gives Rx, ReVoltageBit gives Ux_V, and RcontRReversed gives Ix_A.
            result.Rx = doubleRegisters[MPI530Registers.Re];
            result.Ux_V = doubleRegisters[MPI530Registers.ReVoltageBit];
            result.Ix_A = doubleRegisters[MPI530Registers.RcontRReversed];
            return result;
        }

        public void PrepareMeasureRcont(double forwardAutoZero, double reversedAutoZero)
        {
            // Uses mode 0 with autozero enabled and writes both offsets. The start code is sent
            // later by GetMeasureRcont.
            PrepareMeasureRcont(forwardAutoZero, reversedAutoZero, 0, true);
        }

        public void PrepareAutoZeroRcont()
        {
            // Uses mode 1 with autozero disabled and zero offsets, then sends code 0x0F01 and
            // waits. The two offsets are read afterwards by GetAutoZeroRcont.
            PrepareMeasureRcont(0, 0, 1, false);

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                WriteRegister(MPI530Registers.FunctionCode, 0x0F01);
                WaitingForEndOfOperation();
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public RcontContainer GetMeasureRcont()
        {
            RcontContainer result = new RcontContainer();

            // The start code and the wait-and-read run as two separate background procedures. The
            // second one polls progress before reading OverVoltage (true only for second byte 1)
            // and the resistance from the Re address.
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                WriteRegister(MPI530Registers.FunctionCode, 0x0F01);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                WaitingForEndOfOperation();
                var bytes = ReadRegisters(MPI530Registers.RcontOverVoltage, 1);
                result.OverVoltage = (bytes[1] == 1);
                result.R = ReadRegisterDouble(MPI530Registers.Re);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        public RcontAutoZeroContainer GetAutoZeroRcont()
        {
            RcontAutoZeroContainer result = new RcontAutoZeroContainer();

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // The forward and reversed offsets come from the ReVoltageBit and RcontRReversed
                // addresses.
                result.RForwardAutoZero = ReadRegisterDouble(MPI530Registers.ReVoltageBit);
                result.RReversedAutoZero = ReadRegisterDouble(MPI530Registers.RcontRReversed);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        public PowerValuesContainer GetMeasurePower()
        {
            PowerValuesContainer result = new PowerValuesContainer();

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // No start code is written here. Q is read from the Q1 address, and all five
                // values are floats read one after another.
                result.Urms = ReadRegisterFloat(MPI530Registers.Urms);
                result.Irms = ReadRegisterFloat(MPI530Registers.Irms);
                result.S = ReadRegisterFloat(MPI530Registers.S);
                result.Q = ReadRegisterFloat(MPI530Registers.Q1);
                result.P = ReadRegisterFloat(MPI530Registers.P);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
            return result;
        }


        public void PrepareMeasureCurrentAndPower(ClampType clampType)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // The clamp range is fixed at 0 and the frequency at 50. The whole sequence,
                // including its 5 s pause and its progress wait, runs inside this one background
                // procedure.
                PrepareCurrentAndPowerMeasurement(clampType, 0, 50);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public void RcdGeneratorTest(double nominalCurrentRMS, ushort waveShape, ushort periodsCount, double multiplier)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // measureTypeTA 3 makes PrepareRCD send periodsCount and skip the clamp
                // correction. Neither this method nor PrepareRCD waits for progress.
                PrepareRCD(nominalCurrentRMS, waveShape, periodsCount, multiplier, 3);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public void PrepareMeasureRCD(double nominalCurrentRMS, ushort waveShape, ushort periodsCount, double multiplier)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // With measureTypeTA 0, the clamp correction of 50 is written and periodsCount is
                // never sent to the device.
                PrepareRCD(nominalCurrentRMS, waveShape, periodsCount, multiplier, 0);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public void PrepareMeasureRCDtA(RCDSwitchType rcdType)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // Uses a fixed nominal current of 0.1, wave shape 0, multiplier 1 and
                // measureTypeTA 1. The 200 periods are not written, because PrepareRCD sends the
                // period count only when measureTypeTA is 3.
                PrepareRCD(0.1, 0, 200, 1, 1, rcdType);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public RcdMeasureValuesContainer GetMeasureRCDUb()
        {
            RcdMeasureValuesContainer result = new RcdMeasureValuesContainer();

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // Each of the three RCD getters first waits for progress 100 and then reads one
                // double: Ub from Re, ReOhm from ReVoltageBit and TA from RcontRReversed.
                WaitingForEndOfOperation();
                result.Ub = ReadRegisterDouble(MPI530Registers.Re);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        public RcdMeasureValuesContainer GetMeasureRCDRe()
        {
            RcdMeasureValuesContainer result = new RcdMeasureValuesContainer();

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                WaitingForEndOfOperation();
                result.ReOhm = ReadRegisterDouble(MPI530Registers.ReVoltageBit);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        public RcdMeasureValuesContainer GetMeasureRCDtA()
        {
            RcdMeasureValuesContainer result = new RcdMeasureValuesContainer();

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                WaitingForEndOfOperation();
                result.TA = ReadRegisterDouble(MPI530Registers.RcontRReversed);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        public virtual void PrepareMeasureRisoAutoISO()
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                WriteRegister(MPI530Registers.FunctionRegisterMapID, 1003); // Kod funkcji mapy rejestrów typu Riso.
                WriteRegisterDouble(MPI530Registers.PreVoltage, 1000); // Zakres napięciowy pomiaru
                WriteRegisterFloat(MPI530Registers.Stage, -1f); // Rodzaj odpowiedzi w pomiarze Riso
                WriteRegister(MPI530Registers.AdditionalIntegrationPeriod, 0);
                WriteRegister(MPI530Registers.RisoAutoISOBoxCalibrateValue, 0);
                WriteRegister(MPI530Registers.ReGeneratorFrequency, 0); //Ręczna / automatyczna zmiana charakterystyk
                WriteRegister(MPI530Registers.RisoIsGeneratorOff, 0);
                // Autozero setting 0xD is in place for the first 0x0FB1 start, and it is switched
                // to 2 before the second 0x0FB1 is sent.
                WriteRegister(MPI530Registers.RcontAutoZeroEnabled, 0xD);//Autozero odpowiednio do położenia pokrętła
                System.Threading.Thread.Sleep(100);
                WriteRegister(MPI530Registers.FunctionCode, 0x0FB1);//pomiar normalny
                // The fixed pauses add up to 100 + 7000 + 3000 + 30000 = 40100 ms before progress
                // polling begins, plus 2000 ms after it ends, so the call takes at least about 42
                // s.
                System.Threading.Thread.Sleep(7000);//Czas startu pomiaru
                WriteRegister(MPI530Registers.RcontAutoZeroEnabled, 2);//Bez pomiaru Auto Zero
                System.Threading.Thread.Sleep(3000);//Czas rekalibracji 
                WriteRegister(MPI530Registers.FunctionCode, 0x0FB1);//Ponowne pobranie wyniku
                System.Threading.Thread.Sleep(30000);//Czas rekalibracji 
                WaitingForEndOfOperation();
                System.Threading.Thread.Sleep(2000);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        public virtual RisoAutoISOContainer GetMeasureRisoAutoISO()
        {
            RisoAutoISOContainer result = new RisoAutoISOContainer();
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // A plain Exception naming the device is thrown when the second byte of
                // RisoMeasureDone is 0 or the second byte of the error flag is nonzero. The ten
                // values are read only when both checks pass.
                if (ReadRegisters(MPI530Registers.RisoMeasureDone, 1)[1] == 0)
                {
                    throw new Exception("[" + Device.Name + "]" + Resources.M_Measure + Resources.M_IncompleteMeasure);
                }
                if (ReadRegisters(MPI530Registers.RisoMeasureErrorOccured, 1)[1] != 0)
                {
                    throw new Exception("[" + Device.Name + "]" + Resources.M_Measure + Resources.E_ErrorDuringMeasure);
                }
                // Each of the ten pair values is read from a register whose enum name belongs to
                // another map. The field-to-register pairing here is the only place that defines
                // it.
                result.RisoAutoISONPE = ReadRegisterDouble(MPI530Registers.ReCurrentBit);
                result.RisoAutoISOL1PE = ReadRegisterDouble(MPI530Registers.PreUNPEAC_V);
                result.RisoAutoISOL1N = ReadRegisterDouble(MPI530Registers.ReCurrent);
                result.RisoAutoISOL2N = ReadRegisterDouble(MPI530Registers.ReRh);
                result.RisoAutoISOL3N = ReadRegisterDouble(MPI530Registers.RhVoltageBit);
                result.RisoAutoISOL1L2 = ReadRegisterDouble(MPI530Registers.PreULPEAC_Bit);
                result.RisoAutoISOL1L3 = ReadRegisterDouble(MPI530Registers.PreUNPEDC_Bit);
                result.RisoAutoISOL2L3 = ReadRegisterDouble(MPI530Registers.PreUNPEAC_Bit);
                result.RisoAutoISOL2PE = ReadRegisterDouble(MPI530Registers.IReversed_Bit);
                result.RisoAutoISOL3PE = ReadRegisterDouble(MPI530Registers.VoltageThumbbit);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        /// <summary>
        /// Metoda służąca do pomiaru Luxmeter.
        /// </summary>
        public void PrepareMeasureLuxmeter()
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                // Selects map 1006 with start code 0xD00D, then returns only once progress reaches
                // 100.
                WriteRegister(MPI530Registers.FunctionRegisterMapID, 1006);
                WriteRegister(MPI530Registers.FunctionCode, 0xD00D);
                WaitingForEndOfOperation();
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Metoda służąca do odczytu danych z pomiaru Luxmeter.
        /// </summary>
        /// <returns>Container wyniku pomiaru luxmeter</returns>
        public LuxmeterValuesContainer GetMeasureLuxmeter()
        {
            LuxmeterValuesContainer result = new LuxmeterValuesContainer();

            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                var bytes = ReadRegisters(MPI530Registers.ControlAccessoryID, 1);

                // Presence is true only when the second byte of the accessory ID register equals
                // 12. LuxmeterResult is read from the Re address either way.
                result.LuxmeterPresence = (bytes[1] == 12);
                result.LuxmeterResult = ReadRegisterDouble(MPI530Registers.Re);

                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));

            return result;
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Metoda służąca do oczekiwania na zakończenie operacji w urządzeniu.
        /// </summary>
        protected void WaitingForEndOfOperation()
        {
            // Polls ReadProgress every 10 ms until it reports completion. The 45000 ms timeout
            // counts from the last time progress rose, not from the start: if progress climbs to
            // 40 at 10 s and then stalls, TimeoutException is thrown at about 55 s. A repeated or
            // falling value does not reset the clock, and an AnswerIncorrectException from
            // ReadProgress leaves the loop at once.
            ModBusProgressResult result = new ModBusProgressResult();
            double timeOfOperation = 45000;
            DateTime operationStartTime = DateTime.Now;
            // Holds the highest progress seen. It starts at 0, so a first reading of 0 does not
            // reset the timer.
            ushort maxOperationProgress = 0;

            do
            {
                System.Threading.Thread.Sleep(10);
                result = ReadProgress();
                if (result.OperationProgress > maxOperationProgress)
                {
                    maxOperationProgress = result.OperationProgress;
                    operationStartTime = DateTime.Now;
                }
                if (DateTime.Now > operationStartTime.AddMilliseconds(timeOfOperation))
                {
                    throw new TimeoutException();
                }
            } while (result.OperationFinish == false);
        }

        /// <summary>
        /// Codes 0xE4 and 0xE5 write the correction to ReCurrentModifier, while 0xE3 writes 1 to
        /// ReDistance and ignores the value. Any other code writes nothing. The method is virtual,
        /// so a derived controller can handle other codes.
        /// </summary>
        protected virtual void SaveClampsCurrentCorrection(ushort functionCode, double clampsCurrentCorrection)
        {
            switch (functionCode)
            {
                case 0xE4:
                    WriteRegisterDouble(MPI530Registers.ReCurrentModifier, clampsCurrentCorrection);
                    break;
                case 0xE5:
                    WriteRegisterDouble(MPI530Registers.ReCurrentModifier, clampsCurrentCorrection);
                    break;
                case 0xE3:
                    WriteRegisterDouble(MPI530Registers.ReDistance, 1);
                    break;
            }
        }

        /// <summary>
        /// Has no background procedure of its own; PrepareMeasureCurrentAndPower wraps it. It
        /// selects map 1004 and writes the range and frequency as floats. The same code 0xCF01 is
        /// then sent twice: first with Stage 0 followed by a fixed 5 s pause, then with Stage 1
        /// followed by a progress wait, so Stage has to be changed before each send.
        /// </summary>
        private void PrepareCurrentAndPowerMeasurement(ClampType clampType, float clampRange, float frequency)
        {
            WriteRegister(MPI530Registers.FunctionRegisterMapID, 1004); //REG_FunctionRegisterMapID - Kod funkcji mapy rejestrów typu SensorRange

            WriteRegisterFloat(MPI530Registers.PreVoltage, clampRange);
            WriteRegisterFloat(MPI530Registers.MainFrequency, frequency);
            WriteRegister(MPI530Registers.AdditionalIntegrationPeriod, 10);

            WriteRegister(MPI530Registers.ClampsType, (ushort)clampType);
            WriteRegister(MPI530Registers.Stage, 0);
            WriteRegister(MPI530Registers.FunctionCode, 0xCF01); //"PreReady"
            System.Threading.Thread.Sleep(5000);
            WriteRegister(MPI530Registers.Stage, 1);

            WriteRegister(MPI530Registers.FunctionCode, 0xCF01); //"PreReady"
            WaitingForEndOfOperation();
        }

        /// <summary>
        /// Neither waits for progress nor runs a background procedure of its own; all three public
        /// callers wrap it. measureTypeTA chooses the path: 3 skips the clamp correction of 50 and
        /// sends periodsCount, and any other value does the reverse. The value is also written to
        /// the ReAutoZeroActivity address. For example, RcdGeneratorTest(0.03, 1, 10, 2) writes
        /// Stage 0.03, ReGeneratorVoltage 2, periods 10 and ReAutoZeroActivity 3.
        /// </summary>
        private void PrepareRCD(double nominalCurrentRMS, ushort waveShape, ushort periodsCount, double multiplier, ushort measureTypeTA, RCDSwitchType rcdType = RCDSwitchType.GeneralPuprose)
        {
            WriteRegister(MPI530Registers.FunctionRegisterMapID, 1008); //REG_FunctionRegisterMapID - Kod funkcji mapy rejestrów typu RCD

            WriteRegisterDouble(MPI530Registers.PreVoltage, 0);
            WriteRegisterDouble(MPI530Registers.Stage, nominalCurrentRMS); // REG_I_N wybór nominalnego prądu zadziałania wyłącznika 

            WriteRegisterDouble(MPI530Registers.ReGeneratorFrequency, Double.NaN); //Brak zmiennej                             
            WriteRegisterDouble(MPI530Registers.ReGeneratorVoltage, multiplier); // REG_I_N_multiplier - mnożnik prądu zadziałania RCD (obecnie 1, 2, 5 ILN) 
            if (measureTypeTA != 3)
            {
                WriteRegisterDouble(MPI530Registers.ReCurrentModifier, 50);// REG_ReCurrentModifier - Korekta szczypiec
            }
            // ReDistance gets 230 and ReMeasureCountMinRe gets 0 for every RCD test, whatever the
            // caller passes.
            WriteRegisterDouble(MPI530Registers.ReDistance, 230);//REG_U_RMS 
            WriteRegister(MPI530Registers.ReMeasureCountMinRe, 0);//REG_LimitIterations
            WriteRegister(MPI530Registers.ReElectrodeMeasureMode, 1);// Zawsze 1
            WriteRegister(MPI530Registers.ReGeneratorActivity, 0);
            WriteRegister(MPI530Registers.ReAutoZeroActivity, measureTypeTA);
            WriteRegister(MPI530Registers.ReAbsoluteValue, 0);
            if (measureTypeTA == 3)
            {
                WriteRegister(MPI530Registers.RCDPeriodsCount, periodsCount); //RCD, ilość okresów testowych 
            }
            WriteRegister(MPI530Registers.RCDWaveShape, waveShape); // W-kształt generowanego napięcia testowego
            WriteRegister(MPI530Registers.RCDSwitchType, (ushort)rcdType); // REG_RCD_TYPE - Type of RCD   
            WriteRegister(MPI530Registers.RCDUbReCyclesCount, 0x14);

            WriteRegister(MPI530Registers.FunctionCode, 0x0110); //CMD_F_TEST - Rozpoczęcie pomiaru RCD
        }

        /// <summary>
        /// Only writes the map 1012 settings and sends no start code. mode goes to Stage, and the
        /// autozero flag goes to the ClampsType address as 1 or 0. Because it runs in its own
        /// background procedure, callers such as PrepareAutoZeroRx send the start code in a second
        /// one.
        /// </summary>
        private void PrepareMeasureRx(double autoZero, ushort mode, bool autoZeroEnabled)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                WriteRegister(MPI530Registers.FunctionRegisterMapID, 1012);
                WriteRegisterDouble(MPI530Registers.PreVoltage, autoZero);
                WriteRegister(MPI530Registers.Stage, mode);
                WriteRegister(MPI530Registers.ClampsType, Convert.ToUInt16(autoZeroEnabled));
                WriteRegister(MPI530Registers.AdditionalIntegrationPeriod, 1);
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        /// <summary>
        /// Selects map 1013. The forward offset goes to PreVoltage, the reversed offset to Stage,
        /// five main counts to MeasureCountMain, mode to ReGeneratorFrequency and the autozero flag
        /// to RcontAutoZeroEnabled. No start code is sent here.
        /// </summary>
        private void PrepareMeasureRcont(double forwardAutoZero, double reversedAutoZero, ushort mode, bool autoZeroEnabled)
        {
            BackgroundProcedureController.Run(new BackgroundProcedure(() =>
            {
                WriteRegister(MPI530Registers.FunctionRegisterMapID, 1013);
                WriteRegisterDouble(MPI530Registers.PreVoltage, forwardAutoZero);
                WriteRegisterDouble(MPI530Registers.Stage, reversedAutoZero);
                WriteRegister(MPI530Registers.MeasureCountMain, 0x5);
                WriteRegister(MPI530Registers.ReGeneratorFrequency, mode);
                WriteRegister(MPI530Registers.RcontAutoZeroEnabled, Convert.ToUInt16(autoZeroEnabled));
                return null;
            }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
        }

        #endregion
    }
}
