/*
 * Drives a Rigol DS1000Z-series oscilloscope by writing SCPI text commands to a NI-VISA session
 * and parsing the text or binary replies. RigolDS1054VisaCommunication holds the raw command and
 * reply exchanges, and RigolDS1054VisaController exposes them through the device interfaces. The
 * controller also adds connection tests, discovery of USB instruments, and the scaling of raw
 * curve samples into waveform, FFT and RCD harmonic results. Setters write a value and then query
 * it back through their ref parameter, so callers see what the instrument accepted. Timeout and
 * DefaultBufferSize are properties of the one shared session, so a method that does not set them
 * inherits whatever the previous call left.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using NationalInstruments.VisaNS;
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Specialized;
using Telbetor.Devices.Properties;
using Telbetor.SF;

// ReSharper disable once CheckNamespace
namespace Telbetor.Devices.Specialized.Oscilloscope.Rigol.DS1054Z
{
    /// <summary>
    /// Класс, описывающий коммуникацию с осциллографом Rigol DSX1000Z
    /// </summary>
    public class RigolDS1054VisaCommunication : VisaCommunicationWithFrameBuilder<RigolDS1054FrameBuilder>
    {
        /// <summary>
        /// метод получения имени устройства
        /// </summary>
        /// <returns></returns>
        internal string ObtainDeviceName()
        {
            // The identity query gets a short 500 ms timeout; the whole reply string is returned
            // unparsed, and the tests and discovery below search or split it.
            this.Visa.Timeout = 500;
            this.Visa.Write("*IDN?");
            return this.Visa.ReadString();
        }

        /// <summary>
        /// метод очистки всех ошибок
        /// </summary>
        internal void ClearAllErrors()
        {
             // Only writes, with no reply to read, so nothing here shows whether the clear
             // succeeded.
             this.Visa.Timeout = 500;
                 this.Visa.Write("*CLS");
        }
        /// <summary>
        /// Метод выполнения SCPI команд на получение шага по горизонтали
        /// </summary>
        /// <returns>double значение шагап по горизонтали </returns>
        internal double GetHorizontalScale()
        {
            this.Visa.Timeout = 2000;
            this.Visa.Write(":TIMebase:MAIN:SCALe?");
            // The reply is parsed with en-US culture, so a decimal point is always expected
            // whatever the machine's regional settings; a reply that is not a number throws
            // FormatException to the caller.
            return Convert.ToDouble(this.Visa.ReadString(),new CultureInfo("en-US"));
        }
        /// <summary>
        /// Метод выполнения SCPI команд на установку шага по горизонтали
        /// </summary>
        internal void SetHorizontalScale(ref double scale)
        {
            this.Visa.Timeout = 2000;
            // The "000e+0" pattern writes three mantissa digits and an exponent, so three
            // significant digits are kept: 0.001 gives "100e-5", 0.0025 gives "250e-5", and
            // 0.001234 is rounded to "123e-5".
            string scalestr = string.Format(new CultureInfo("en-US"),"{0:000e+0}",scale);
            this.Visa.Write(":TIMebase:MAIN:SCALe "+scalestr);
            // The horizontal offset is reset to zero on every scale change, before the scale is
            // read back.
            this.Visa.Write(":TIMebase:MAIN:OFFSet 0");
            // Reading the scale back lets the caller see the value the scope actually applied,
            // which may differ from the one requested if the instrument snaps it to an allowed
            // step.
            scale = GetHorizontalScale();
        }
        /// <summary>
        /// Метод выполнения SCPI команд на получение шага по вертикали
        /// </summary>
        /// <returns>double значение шагап по вертикали</returns>
        internal double GetVerticalScale(Channels channel)
        {
            this.Visa.Timeout = 1000;
            // The channel enum's integer value becomes the SCPI channel number, so a value of n
            // builds ":CHANnel{n}:SCALE?".
            string str = ":CHANnel" + ((int)channel).ToString() + ":SCALE?";
            this.Visa.Write(str);
            return Convert.ToDouble(this.Visa.ReadString(), new CultureInfo("en-US"));
        }
        /// <summary>
        /// Метод выполнения SCPI команд на установку шага по вертикали
        /// </summary>
        internal void SetVerticalScale(ref double scale, Channels channel)
        {
            this.Visa.Timeout = 2000;
            string scalestr = string.Format(new CultureInfo("en-US"), "{0:000e+0}", scale);
            string str = ":CHANnel"
            + ((int)channel).ToString() + ":SCALE " + scalestr; 
            this.Visa.Write(str);
            // The ref argument is overwritten with the value read back from the scope, not with
            // the formatted request.
            scale = this.GetVerticalScale(channel);
        }
        /// <summary>
        /// Метод выполнения SCPI команд на установку напряжения синхронизации
        /// </summary>
        internal void SetTriggerValue(ref double value, Channels channel)
        {
            this.Visa.Timeout = 2000;
            string scalestr = string.Format(new CultureInfo("en-US"), "{0:000e+0}", value);
            
            // Selects the source channel before the level is written.
            this.Visa.Write(":TRIGger:EDGe:SOURce CHAN" + ((int)channel).ToString());
            this.Visa.Write(":TRIGger:EDGe:LEVel " + scalestr);
            this.Visa.Write(":TRIGger:MODE EDGE");
            // The level is queried back after the trigger mode is set, so the ref value reflects
            // the level after the whole sequence.
            this.Visa.Write(":TRIGger:EDGe:LEVel?");

            string val = this.Visa.ReadString();
            value = Convert.ToDouble(val, new CultureInfo("en-US"));
        }
        
        /// <summary>
        /// Метод выполнения SCPI команд на установку смещения сигнала
        /// </summary>
        internal void SetOffset(ref double offset, Channels channel)
        {
            this.Visa.Timeout = 2000;
            // Uses the same three-significant-digit exponent format as the scale setters, so an
            // offset of -0.5 is sent as "-500e-3".
            string scalestr = string.Format(new CultureInfo("en-US"), "{0:000e+0}", offset);
            string str = ":CHANnel" + ((int)channel).ToString() + ":OFFSet " + scalestr;
            this.Visa.Write(str);
            // Delegates the read-back to GetOffset, which also resets the timeout to 2000 ms.
            offset = this.GetOffset(channel);
        }
        /// <summary>
        /// Метод выполнения SCPI команд на получение смещения сигнала
        /// </summary>
        internal double GetOffset(Channels channel)
        {
            this.Visa.Timeout = 2000;
            string str = ":CHANnel" + ((int) channel).ToString() + ":OFFSet?";
            this.Visa.Write(str);
            return Convert.ToDouble(this.Visa.ReadString(), new CultureInfo("en-US"));
        }

        /// <summary>
        /// Метод выполнения SCPI команд на включение/выключение отображения канала
        /// </summary>
        internal void SetChannelEnable(Channels channel, bool enable)
        {
            this.Visa.Timeout = 2000;
            // The enable flag is sent as "1" or "0"; nothing is read back, so the caller gets no
            // confirmation.
            string str = ":CHANnel" + ((int)channel).ToString() + ":DISPlay " + (enable ? "1" : "0");
            this.Visa.Write(str);
        }

        /// <summary>
        /// Sends a fixed sequence of data-transfer settings for the channel's curve: ASCII
        /// encoding, points 1 to 2500 and a width of 2, then turns the channel on. Nothing is read
        /// back. GetMeasure relies on these settings being in place before it queries the curve.
        /// </summary>
        internal void SetWaveFormSettings(Channels channel)
        {
            this.Visa.Timeout = 1000;
            this.Visa.Write("DAT INIT");
            this.Visa.Write("DATA:ENC ASCII");
            this.Visa.Write("DATA:DEST CH1");
            this.Visa.Write("DATA:SOURCE CH" + ((int)channel).ToString());
            this.Visa.Write("DATA:START 1");
            this.Visa.Write("DATA:STOP 2500");
            this.Visa.Write("DATA:WID 2");
            this.Visa.Write("CURVe Block");
            this.Visa.Write("SEL:CH" + ((int)channel).ToString() + " ON");
        }
        /// <summary>
        /// Same transfer settings as SetWaveFormSettings, but with MATH as the data source and
        /// destination, and MATH defined as an FFT of the given channel with a Hanning window. With
        /// a channel value of n, the define string is "FFT (CHn, HANNING)". GetFFtFormMeasure reads
        /// the curve without choosing a source, so it depends on this call having been made first.
        /// </summary>
        internal void SetFFtFormSettings(Channels channel)
        {
            this.Visa.Timeout = 1000;
            this.Visa.Write("DAT INIT");
            this.Visa.Write("DATA:ENC ASCII");
            this.Visa.Write("DATA:DEST MATH");
            this.Visa.Write("DATA:SOURCE MATH");
            this.Visa.Write("DATA:START 1");
            this.Visa.Write("DATA:STOP 2500");
            this.Visa.Write("DATA:WID 2");
            this.Visa.Write("CURVe Block");
            this.Visa.Write("SEL:MATH ON");
            this.Visa.Write("MATH:DEFINE \"FFT (CH" + ((int)channel).ToString() + ", HANNING)\"");
        }
        /// <summary>
        /// Reads the curve of the given channel: the data source is set to that channel first.
        /// </summary>
        internal List<double> GetMeasure(Channels channel)
        {
            this.Visa.Write("DATA:SOURCE CH" + ((int)channel).ToString());
            return this.GetMeasure();
        }
        /// <summary>
        /// Reads the curve from whichever data source was last selected on the scope and parses its
        /// comma-separated ASCII reply into doubles. Example: a reply of "CURVE 12,34,56" is cut at
        /// the first space to " 12,34,56"; the loop then adds 12 and 34, and the final parse adds
        /// 56. An empty reply gives an empty list.
        /// </summary>
        internal List<double> GetMeasure()
        {
            List<double> result = new List<double>();
            // The 10 s timeout and 65535-byte buffer stay on the shared session after this call
            // returns.
            this.Visa.Timeout = 10000;
            this.Visa.DefaultBufferSize = 65535;
          
            this.Visa.Write("CURV?");
            string value = this.Visa.ReadString();
            result = new List<double>();
            try
            {
                // Drops everything before the first space, but the space itself is kept; the
                // leading blank is accepted by the number parse. If there is no space, IndexOf
                // returns -1, Substring throws, and the catch below leaves the whole reply in
                // place.
                value = value.Substring(value.IndexOf(' '));
            }
            catch (ArgumentOutOfRangeException)
            {

            }
            // Reads one comma-terminated value per pass. The loop ends on the first exception,
            // which happens when no comma is left or a value fails to parse; the text after the
            // last comma is the last sample.
            while (true)
            {
                try
                {
                    
                    string sampleText = value.Substring(0, value.IndexOf(','));
                    // The remaining text is advanced past the comma before the sample is parsed,
                    // so a sample that fails to parse is skipped rather than retried.
                    value = value.Substring(value.IndexOf(',') + 1);
                    result.Add(Convert.ToDouble(sampleText, new CultureInfo("en-US")));
                }
                catch (Exception)
                {

                    break;
                }
            }
            // The leftover text is parsed once with NumberStyles.Float. After a clean run it holds
            // only the last sample. If the loop stopped early on a bad sample, the leftover still
            // contains commas, TryParse fails and those later samples are not added.
            if (double.TryParse(value, NumberStyles.Float, new CultureInfo("en-US"), out var last))
                result.Add(last);

            return result;
        }

        /// <summary>
        /// Queries twelve measurement items for the channel number in fixed order, one write and
        /// one read each. Any exception, such as a non-numeric reply or a timeout, ends the
        /// sequence silently. The partly filled result is returned, with the remaining fields left
        /// at their defaults. No timeout is set here, so the last one set on the session applies.
        /// </summary>
        internal MeasumerentResult GetMeasumerents(int channel)
        {
            MeasumerentResult result = new MeasumerentResult();
            try
            {
                this.Visa.Write(":MEASure:ITEM? VMAX,CHANnel" + channel);
                result.Max = Convert.ToDouble(this.Visa.ReadString(), new CultureInfo("en-US"));
                this.Visa.Write(":MEASure:ITEM? VMIN,CHANnel" + channel);
                result.Min = Convert.ToDouble(this.Visa.ReadString(), new CultureInfo("en-US"));
                this.Visa.Write(":MEASure:ITEM? VPP,CHANnel" + channel);
                result.Vpp = Convert.ToDouble(this.Visa.ReadString(), new CultureInfo("en-US"));
                this.Visa.Write(":MEASure:ITEM? VTOP,CHANnel" + channel);
                result.Top = Convert.ToDouble(this.Visa.ReadString(), new CultureInfo("en-US"));
                this.Visa.Write(":MEASure:ITEM? VBASe,CHANnel" + channel);
                result.Base = Convert.ToDouble(this.Visa.ReadString(), new CultureInfo("en-US"));
                this.Visa.Write(":MEASure:ITEM? VAMP,CHANnel" + channel);
                result.Amp = Convert.ToDouble(this.Visa.ReadString(), new CultureInfo("en-US"));
                this.Visa.Write(":MEASure:ITEM? VAVG,CHANnel" + channel);
                result.Avg = Convert.ToDouble(this.Visa.ReadString(), new CultureInfo("en-US"));
                this.Visa.Write(":MEASure:ITEM? VRMS,CHANnel" + channel);
                result.Rms = Convert.ToDouble(this.Visa.ReadString(), new CultureInfo("en-US"));
                this.Visa.Write(":MEASure:ITEM? FREQuency,CHANnel" + channel);
                result.Frequency = Convert.ToDouble(this.Visa.ReadString(), new CultureInfo("en-US"));
                this.Visa.Write(":MEASure:ITEM? PERiod,CHANnel" + channel);
                result.Period = Convert.ToDouble(this.Visa.ReadString(), new CultureInfo("en-US"));
                this.Visa.Write(":MEASure:ITEM? RTIMe,CHANnel" + channel);
                result.RiseTime = Convert.ToDouble(this.Visa.ReadString(), new CultureInfo("en-US"));
                this.Visa.Write(":MEASure:ITEM? FTIMe,CHANnel" + channel);
                result.FallTime = Convert.ToDouble(this.Visa.ReadString(), new CultureInfo("en-US"));

            }
            catch
            {

            }
            
            return result;
        }

        /// <summary>
        /// No timeout is set, so this uses whatever timeout the previous call left on the session;
        /// a non-integer reply throws FormatException.
        /// </summary>
        internal int GetMaskPassed()
        {
            Visa.Write(":MASK:PASS?");
            return Convert.ToInt32(this.Visa.ReadString(), new CultureInfo("en-US"));
        }

        internal int GetMaskFailed()
        {
            Visa.Write(":MASK:FAIL?");
            return Convert.ToInt32(this.Visa.ReadString(), new CultureInfo("en-US"));
        }

        internal bool MaskEnable(bool enable)
        {
            this.Visa.Timeout = 2000;
            this.Visa.Write(":MASK:ENABle "+ (enable ? "1" : "0"));
            this.Visa.Write(":MASK:ENABle?");
            // Returns true only if the read-back starts with the requested state: enable=true
            // sends ":MASK:ENABle 1" and expects a reply beginning with "1".
            return this.Visa.ReadString().StartsWith(enable ? "1" : "0");
        }

        internal bool MaskOperate(bool operate)
        {
            this.Visa.Timeout = 2000;
            this.Visa.Write(":MASK:OPERate " + (operate ? "RUN" : "STOP"));
            this.Visa.Write(":MASK:OPERate?");
            // Same write-then-verify pattern as MaskEnable, comparing against "RUN" or "STOP".
            return this.Visa.ReadString().StartsWith(operate ? "RUN" : "STOP");
        }

        internal bool SetChannelForMask(int channel)
        {
            this.Visa.Timeout = 2000;
            this.Visa.Write(":MASK:SOURce CHANnel"+channel);
            this.Visa.Write(":MASK:SOURce?");
            // Example: channel 2 sends ":MASK:SOURce CHANnel2" and returns true only if the reply
            // begins with "CHAN2".
            return this.Visa.ReadString().StartsWith("CHAN"+channel);
        }

        /// <summary>
        /// Reads a definite-length binary block and returns only its payload. The parse assumes a
        /// fixed layout: a nine-digit decimal length in bytes 2 to 10 and data from byte 11. For
        /// example, a header of "#9000000300" gives dLen 300, and bytes 11 to 310 are copied. A
        /// shorter reply, or a length larger than the bytes received, makes Array.Copy throw.
        /// </summary>
        internal byte[] GetMask()
        {
            this.Visa.Timeout = 2000;
            //Устанавливаем коммуникацию со схемой на получение данных
            this.Visa.Write(":MASK:DATA?");
            Byte[] mask = Visa.ReadByteArray();
            Byte[] dlenMass = new Byte[9];
            Array.Copy(mask, 2, dlenMass, 0, 9);
            Encoding big = Encoding.UTF8;
            // int.Parse reads the nine length characters as decimal digits; any other character
            // throws FormatException.
            int dLen = int.Parse(big.GetString(dlenMass));
            byte[] data = new Byte[dLen];
            Array.Copy(mask, 11, data, 0, dLen);
            return data;
        }

        internal void SendMask(byte[] mask)
        {
            // Builds a definite-length block header with nine length digits, matching the
            // nine-digit field that GetMask parses. Example: a 300-byte mask gives "MASK:DATA
            // #9000000300". The mask bytes follow the header unchanged.
            string dataHeader = "MASK:DATA #9" + mask.Length.ToString("000000000");
            Visa.Write(Encoding.ASCII.GetBytes(dataHeader).Concat(mask).ToArray());
            // The create command is sent as its own write, after the whole data block has gone
            // out.
            Visa.Write(":MASK:CREATE");
        }

        /// <summary>
        /// Reads the screen image with the same block-header parse as GetMask. The buffer is raised
        /// to 0xFFFFFF bytes and the timeout to 10 s so that the whole image can arrive in one
        /// read; both settings remain on the session afterwards.
        /// </summary>
        internal Byte[] GetDisplayData()
        {
            Visa.Timeout = 10000;
            Visa.DefaultBufferSize = 0xFFFFFF;
            this.Visa.Write(":DISPlay:DATA?");
            Byte[] screen = Visa.ReadByteArray();
            Byte[] dlenMass = new Byte[9];
            Array.Copy(screen, 2, dlenMass, 0, 9);
            Encoding big = Encoding.UTF8;
            int dLen = int.Parse(big.GetString(dlenMass));
            byte[] data = new Byte[dLen];
            Array.Copy(screen, 11, data, 0, dLen);
            return data;
        }

        internal void SetChannelProbe(Channels channel, ref double probe)
        {
            this.Visa.Timeout = 2000;
            // The probe ratio is written with default numeric formatting plus an "X" suffix, so 10
            // becomes "10X" and 0.5 becomes "0.5X".
            string probeText = string.Format(new CultureInfo("en-US"), "{0}X", probe);
            string str = ":CHANnel" + ((int)channel).ToString() + ":PROBE "+ probeText;
            this.Visa.Write(str);
            probe = GetChannelProbe(channel);
        }

        internal double GetChannelProbe(Channels channel)
        {
            this.Visa.Timeout = 1000;
            string str = ":CHANnel" + ((int)channel).ToString() + ":PROBE?";
            this.Visa.Write(str);
            var res = this.Visa.ReadString();
            // The last two characters of the reply are cut before parsing; a reply shorter than
            // two characters makes Substring throw.
            res = res.Substring(0, res.Length - 2);
            return Convert.ToDouble(res, new CultureInfo("en-US"));
            
        }


    }
    /// <summary>
    /// Класс, отвечающий за работу фрейм-билдера Rigol DS1054
    /// </summary>
    public class RigolDS1054FrameBuilder : DeviceCommunicationFrameBuilder
    {
    }

    /// <summary>
    /// Контроллер устройства Rigol DS1054
    /// </summary>
    [ComponentDataStoragePlace("Rigol")]
    [ComponentDescription("CID_RigolDS1054Controller")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.WhenControllerInitializeProperties)]
    public class RigolDS1054VisaController : VisaController<RigolDS1054VisaCommunication, RigolDS1054FrameBuilder>,
                                              ISettingsAutodetection,
                                              IControllerTestability, IDiscoverableDeviceController, IOscilloscopeFunctionality, IOsciloscopePassFailMaskFunctionality
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public RigolDS1054VisaController()
        {
            // No schema image is set for this controller.
            this.SchemaImage = null;
        }
        
        #region IAutoDetectableDeviceController implementation
        /// <summary>
        /// Метод, производящий автоопределение параметров устройства
        /// </summary>
        /// <returns>Возвращает true в случае успешного завершения автоопределения параметров, иначе false</returns>
        public bool AutoDetectSettings(System.ComponentModel.BackgroundWorker worker)
        {
            // result starts true, so the following block always runs.
            bool result = true;
            if (result)
            {
                // Lists the VISA resources whose names match the "(USB)?*INSTR" pattern on the
                // local machine and tries each one in turn until one passes the closed-controller
                // test.
                string[] devices = ResourceManager.GetLocalManager().FindResources("(USB)?*INSTR");
                int i = 1;
                int count = devices.Count();
                result = count > 0;
                foreach (string device in devices)
                {
                    if (!worker.CancellationPending)
                    {
                        // Progress is reported before each attempt. With 4 devices, the attempts
                        // report 25, 50, 75 and 100 percent, with a label like "name, [1/4]".
                        worker.ReportProgress((i * 100) / count, device + ", [" + i + "/" + count + "]");
                        i++;
                        try
                        {
                            // Each candidate is written into the settings before testing, because
                            // TestClosedController opens the connection from those settings; a
                            // passing candidate stays set when the loop breaks.
                            this.ControllerSettings.VisaIdentityPath = device;
                            result = this.TestClosedController().TestResult;
                            if (result)
                                break;
                        }
                        catch (Exception)
                        {
                            result = false;
                        }

                    }
                    else
                    {
                        // Cancellation counts as failure, so the path is cleared below even if an
                        // earlier device had been tried.
                        result = false;
                        break;
                    }


                }
                // Clears the path on any failure, including when no resources were found (count 0
                // leaves result false). This means a failed search never leaves the last candidate
                // configured.
                if (!result)
                    this.ControllerSettings.VisaIdentityPath = String.Empty;

            }
            return result;
            
        }

        /// <summary>
        /// Метод выполняющий тестирование закрытого контроллера
        /// </summary>
        /// <returns></returns>
        public ControllerTestResult TestClosedController()
        {
            ControllerTestResult result = new ControllerTestResult();
            try
            {
                // Opens a connection only for this test; it is closed again on both the success
                // path and the exception path below.
                InitializeVisaConnection();
                string name = VisaCommunication.ObtainDeviceName();

                // The name is upper-cased before comparing, as in TestOpenedController.
                if (name.ToUpper().Contains("RIGOL TECHNOLOGIES,DS"))
                {
                    result.TestResult = true;
                    result.TestMessage =
                        string.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.M_ConnectionSetWith, name);
                }
                else
                {
                    result.TestResult = false;
                    // On a mismatch, the message still uses the "connection set with" resource
                    // text followed by the reply, prefixed by the device name in brackets.
                    result.TestMessage = "[" + this.Device.Name + "]" + Resources.M_ConnectionSetWith + name;
                }

                // The connection is closed here on success, and in the catch block if an
                // exception is thrown.
                CloseVisaConnection();

            }
            catch (Exception e)
            {
                CloseVisaConnection();
                result.TestResult = false;
                result.TestMessage = "[" + this.Device.Name + "]" + e.Message;
            }
            return result;
        }
        /// <summary>
        /// Метод выполняющий тестирование открытого контроллера
        /// </summary>
        /// <returns></returns>
        public ControllerTestResult TestOpenedController()
        {
            // Unlike TestClosedController, this method leaves the connection open whether the test
            // passes or fails.
            ControllerTestResult result = new ControllerTestResult();
            try
            {
                InitializeVisaConnection();
                string name = VisaCommunication.ObtainDeviceName();

                if (name.ToUpper().Contains("RIGOL TECHNOLOGIES,DS"))
                {
                    result.TestResult = true;
                    result.TestMessage =
                        string.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.M_ConnectionSetWith, name);
                }
                else
                {
                    result.TestResult = false;
                    result.TestMessage = "[" + this.Device.Name + "]" + Resources.M_ConnectionSetWith + name;
                }

            }
            catch (Exception e)
            {
                result.TestResult = false;
                result.TestMessage = "[" + this.Device.Name + "]" + e.Message;
            }

            return result;
        }

        /// <summary>
        /// Запускает задачу определения ключевых параметры устройства с закрытым соединением
        /// </summary>
        /// <returns></returns>
        public ControllerTestResult TestClosedControllerInBackground()
        {
            ControllerTestResult result = new ControllerTestResult();

            // The test runs inside a lambda passed to BackgroundProcedureController, and result is
            // captured by the closure. The caller therefore gets the test's result only if the
            // lambda has run by the time Run returns; otherwise the default-constructed result is
            // returned.
            this.BackgroundProcedureController.Run(() =>
            {
                result = this.TestClosedController();
                return null;
            }, Specialized.Properties.Resources.M_TestingDeviceControllerSettings);

            return result;
        }

        /// <summary>
        /// Запускает задачу определения ключевых параметры устройства с открытым соединением
        /// </summary>
        /// <returns></returns>
        public ControllerTestResult TestOpenedControllerInBackground()
        {
            ControllerTestResult result = new ControllerTestResult();

            this.BackgroundProcedureController.Run(() =>
            {
                result = this.TestOpenedController();
                return null;
            }, Specialized.Properties.Resources.M_TestingDeviceControllerSettings);

            return result;
        }

        /// <summary>
        /// Splits the identity reply on commas into name, serial number and software version. It
        /// uses the current connection and does not open one. A reply with fewer than four fields
        /// throws IndexOutOfRangeException, which the catch turns into a failed result.
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();
            try
            {
                // Field 0 of the split reply is not used; field 1 becomes the device name.
                var par = this.VisaCommunication.ObtainDeviceName().Split(',');
                result.DeviceName = par[1];
                result.SerialNumber = par[2];
                result.SoftwareVersion = par[3];
                // Drops the last character of the version field, so a reply ending in a terminator
                // character does not carry it into the version; an empty version field throws here
                // and is reported as a failure.
                result.SoftwareVersion = result.SoftwareVersion.Remove(result.SoftwareVersion.Length - 1);
                result.ErrorMessage =
                    "[" + this.Device.Name + "]" + Specialized.Properties.Resources.M_OperationComplete;
                result.OperationResult = true;
            }
            catch (Exception e)
            {
                result.OperationResult = false;
                result.ErrorMessage = "[" + this.Device.Name + "]" + e.Message;
            }
            return result;
        }

        /// <summary>
        /// Uses the same closure pattern as TestClosedControllerInBackground, so the returned value
        /// is only filled once the lambda has run.
        /// </summary>
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            DeviceDiscoveryResult result = new DeviceDiscoveryResult();
            this.BackgroundProcedureController.Run(() =>
            {
                result = this.ObtainDeviceDiscoveryParameters();
                return null;
            }, Specialized.Properties.Resources.M_GettingDeviceAdditionalInformations);

            return result;
        }

        #endregion IAutoDetectableDeviceController implementation

        /// <summary>
        /// Метод получения имени устройства
        /// </summary>
        /// <returns></returns>
        public string ObtainDeviceName()
        {
            return this.VisaCommunication.ObtainDeviceName();
        }

        /// <summary>
        /// Метод установки шага по горизонтали
        /// </summary>
        /// <param name="scale"></param>
        public void SetHorizontalScale(ref double scale)
        {
            this.VisaCommunication.SetHorizontalScale(ref scale);
        }

        /// <summary>
        /// Метод установки шага по вертикали
        /// </summary>
        /// <param name="scale"></param>
        public void SetVerticalScale(ref double scale, Channels channel)
        {
            this.VisaCommunication.SetVerticalScale(ref scale, channel);
        }
        /// <summary>
        /// Метод установки смещения
        /// </summary>
        /// <param name="offset"></param>
        public void SetOffset(ref double offset, Channels channel)
        {
            this.VisaCommunication.SetOffset(ref offset, channel);
        }

        /// <summary>
        /// Метод установки напряжения синхронизации
        /// </summary>
        /// <param name="value"></param>
        public void SetTriggerValue(ref double value, Channels channel)
        {
            this.VisaCommunication.SetTriggerValue(ref value, channel); 
        }
        /// <summary>
        /// Метод выставления настроек на осциллографе для вывода волнового графика
        /// </summary>
        public void SetWaveFormSettings(ref double VerticalScale, ref double HorizontalScale, ref double TriggerValue, Channels channel)
        {
            // Order matters: errors are cleared first, then timebase, vertical scale and trigger
            // are set and read back into the ref parameters, and only then are the curve transfer
            // settings sent.
            this.VisaCommunication.ClearAllErrors();
            this.VisaCommunication.SetHorizontalScale(ref HorizontalScale);
            this.VisaCommunication.SetVerticalScale(ref VerticalScale, channel);
            this.VisaCommunication.SetTriggerValue(ref TriggerValue, channel);  
            this.VisaCommunication.SetWaveFormSettings(channel);
           
        }
        /// <summary>
        /// Метод выставления настроек на осциллографе для вывода FFt графика
        /// </summary>
        public void SetFFtFormSettings(ref double VerticalScale, ref double HorizontalScale, ref double TriggerValue, Channels channel)
        {
            this.VisaCommunication.ClearAllErrors();
            this.VisaCommunication.SetHorizontalScale(ref HorizontalScale);
            this.VisaCommunication.SetVerticalScale(ref VerticalScale, channel);
            this.VisaCommunication.SetTriggerValue(ref TriggerValue, channel);
            // Shares the setup of SetWaveFormSettings, but the last step routes the FFT math
            // trace, rather than the channel, to the data transfer.
            this.VisaCommunication.SetFFtFormSettings(channel);
        }
        /// <summary>
        /// Метод получения волнового графика
        /// </summary>
        public WaveFormMeasureResult GetWaveForm(Channels channel)
        {
            var result = new WaveFormMeasureResult();
            this.VisaCommunication.ClearAllErrors();
            // The vertical scale and timebase are read from the scope at measurement time, not
            // taken from the values set earlier, so a change made on the front panel is reflected.
            var scale = this.VisaCommunication.GetVerticalScale(channel);
            var timebase = this.VisaCommunication.GetHorizontalScale();
            // The timebase is turned into a frequency value: a timebase of 0.001 gives 1 / (10 ×
            // 0.001) = 100.
            result.Frequency = 1 / (10 * timebase);
            var valmass = this.VisaCommunication.GetMeasure(channel);
            result.Count = valmass.Count;
            for (int i = 0; i < result.Count; i++)
            {
                // Each raw sample is scaled in place as value / 65535 × scale × 10: with a scale
                // of 2, a raw 6553.5 becomes 0.1 × 2 × 10 = 2. The same list is then stored in the
                // result.
                valmass[i] = valmass[i] / 65535 * scale * 10;
            }
            result.AmplitudePeriod = valmass;
            return result;
        }
        /// <summary>
        /// Метод получения FFt графика
        /// </summary>
        public WaveFormMeasureResult GetFFtFormMeasure(Channels channel)
        {
            
            var result = new WaveFormMeasureResult();
            this.VisaCommunication.ClearAllErrors();
            
            // No data source is selected here; GetMeasure() reads whatever source was last set,
            // which is MATH only if SetFFtFormSettings or SetRCDMeasure ran before.
            var timebase = this.VisaCommunication.GetHorizontalScale();
            // Frequency is the spacing per sample index used by GetRCDMeasure: with a timebase of
            // 0.1 it is 12.5 / (100 × 0.1) = 1.25, so index 40 maps to 50.
            result.Frequency = 12.5 / (100 * timebase);
            var valmass = this.VisaCommunication.GetMeasure();
            result.Count = valmass.Count;
            for (int i = 0; i < result.Count; i++)
            {
                // The raw samples are scaled as 20 × value / 65535: a raw 32767.5 becomes 10.
                valmass[i] = 20 * (valmass[i] / 65535);
            }
            result.AmplitudePeriod = valmass;
            return result;
        }

        public void SetRCDMeasure(ref double VerticalScale)
        {
            // The timebase and trigger level are fixed inputs. Their read-back values land in
            // these locals and are discarded, while VerticalScale is updated for the caller
            // through ref.
            var HorizontalScale = 0.1;
            // The trigger level is set equal to the requested vertical scale before either is
            // applied.
            var TriggerValue = VerticalScale;
            this.SetFFtFormSettings(ref VerticalScale,ref HorizontalScale, ref TriggerValue, Channels.channel1);
        }

        /// <summary>
        /// Finds peak amplitudes in fixed index windows of the FFT curve. Indices 0–1 give
        /// OffsetAmplitude, and 38–42 give F50HzAmplitude; with the 1.25 spacing from a 0.1
        /// timebase these indices span 47.5 to 52.5. The largest value in 2–35 and 45–1022 gives
        /// NextBigAmplitude, with its index times Frequency as NextBigFrequency. At least 1023
        /// samples are needed, or indexing throws.
        /// </summary>
        public HarmonicsRCDResult GetRCDMeasure()
        {
            HarmonicsRCDResult result = new HarmonicsRCDResult();
            var valmass = this.GetFFtFormMeasure(Channels.channel1);
            // Starting at double.MinValue makes the first element of each window win its first
            // comparison, so the maximum is always taken from the curve itself.
            result.OffsetAmplitude = double.MinValue;
            for (int i = 0; i <= 1; i++)
            {
                if (result.OffsetAmplitude < valmass.AmplitudePeriod[i])
                    result.OffsetAmplitude = valmass.AmplitudePeriod[i];
            }
            result.F50HzAmplitude = double.MinValue;
            for (int i = 38; i <= 42; i++)
            {
                if (result.F50HzAmplitude < valmass.AmplitudePeriod[i])
                    result.F50HzAmplitude = valmass.AmplitudePeriod[i];
            }
            result.NextBigAmplitude = double.MinValue;
            for (int i = 2; i <= 35; i++)
            {
                if (result.NextBigAmplitude < valmass.AmplitudePeriod[i])
                {
                    result.NextBigAmplitude = valmass.AmplitudePeriod[i];
                    // Frequency is recorded only when a new maximum is found, so it always belongs
                    // to the current NextBigAmplitude; with a spacing of 1.25, a peak at index 20
                    // gives 25.
                    result.NextBigFrequency = valmass.Frequency * i;
                }
            }
            // The second window carries on from the first window's maximum, so one peak is chosen
            // across both ranges; indices 36–37 and 43–44 next to the 50 Hz window are never
            // searched.
            for (int i = 45; i <= 1022; i++)
            {
                if (result.NextBigAmplitude < valmass.AmplitudePeriod[i])
                {
                    result.NextBigAmplitude = valmass.AmplitudePeriod[i];
                    result.NextBigFrequency = valmass.Frequency * i;
                }
            }
            
            return result;
        }

        public MeasumerentResult GetMeasumerent()
        {
            // Always measures channel 1; the channel is fixed here rather than passed in by the
            // caller.
            return VisaCommunication.GetMeasumerents(1);
        }

        #region IOsciloscopePassFailMaskFumctionality implementation

        public byte[] GetMask()
        {
            // Returns only the mask payload, with the block header already stripped by GetMask.
            return VisaCommunication.GetMask();
        }

        public void SendMask(byte[] mask)
        {
            // The mask bytes are expected without a header; SendMask builds the header itself.
            VisaCommunication.SendMask(mask);
        }

        public bool SetMaksEnable(bool enable)
        {
            // Returns whether the read-back matched the requested state, not merely that the write
            // was sent.
            return VisaCommunication.MaskEnable(enable);
        }

        public bool SetMaskOperate(bool operate)
        {
            return VisaCommunication.MaskOperate(operate);
        }

        public bool SetChannelForMask(int channel)
        {
            // True only when the scope reports the requested channel as the mask source.
            return VisaCommunication.SetChannelForMask(channel);
        }

        public int GetMaskPassedTestCount()
        {
            // Runs without setting a timeout, so it inherits the session's last one.
            return VisaCommunication.GetMaskPassed();
        }

        public int GetMaksFailedTestCount()
        {
            return VisaCommunication.GetMaskFailed();
        }
        #endregion

        #region IOsciloscopeFunctionality implementation
        public void SetChannelEnable(Channels channel, bool enable)
        {
            // Display on or off only; no confirmation is read back.
            VisaCommunication.SetChannelEnable(channel, enable);
        }

        public byte[] GetDisplayData()
        {
            // Returns the screen image payload without its block header; the raised buffer size
            // and timeout remain on the session afterwards.
            return VisaCommunication.GetDisplayData();
        }

        public void SetProbe(Channels channel, ref double probe)
        {
            // The ref probe value is replaced with the ratio read back from the scope after the
            // write.
            VisaCommunication.SetChannelProbe(channel, ref probe);
        }


        #endregion

    }
}
