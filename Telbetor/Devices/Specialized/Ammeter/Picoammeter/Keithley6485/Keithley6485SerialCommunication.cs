/*
 * Drives a picoammeter over a VISA session, with one method per SCPI command or query. Most
 * setters write one command and return the status byte read right after it, and nothing here
 * checks that byte. The buffer, element-format, trigger and status-enable setters prepare a
 * buffered run. INIT starts the run, and GetAllStoredReadings waits for the service request before
 * it reads and parses the buffer. Every method sets Visa.Timeout itself, so the long wait of one
 * call does not carry over to the next.
 */
using NationalInstruments.VisaNS;
using Telbetor;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Specialized.Ammeter.Picoammeter.Keithley6485.Enum;
using Telbetor.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Telbetor.Devices.Specialized.Ammeter.Picoammeter.Keithley6485
{
    public class Keithley6485SerialCommunication : VisaCommunicationWithFrameBuilder<Keithley6485FrameBuilder>
    {
        /// <summary>
        /// Returns the raw *IDN? reply with a one-second timeout, without parsing or trimming it.
        /// </summary>
        internal String ObtainName()
        {
            Visa.Timeout = 1000;
            return Visa.Query("*IDN?");
        }

        internal StatusByteFlags ClearAllErrors()
        {
            Visa.Timeout = 500;
            Visa.Write("*CLS");
            return Visa.ReadStatusByte();
        }

        /// <summary>
        /// After *RST the instrument is back at its defaults, so any range, filter, buffer or
        /// trigger setting sent earlier must be sent again.
        /// </summary>
        internal StatusByteFlags Reset()
        {
            Visa.Timeout = 500;
            Visa.Write("*RST");
            return Visa.ReadStatusByte();
        }

        /// <summary>
        /// Sends the full-scale current in amperes for a Keithley6485CurrentRangeEnum code. For
        /// example, range200nA (2) sends RANG 2e-7. A code with no case, such as OutOfRange (255),
        /// sends nothing, but the status byte is still read and returned.
        /// </summary>
        internal StatusByteFlags SetRange(byte range)
        {
            Visa.Timeout = 500;
            switch (range)
            {
                case (byte)Keithley6485CurrentRangeEnum.range2nA:
                    Visa.Write("RANG 2e-9");
                    break;

                case (byte)Keithley6485CurrentRangeEnum.range20nA:
                    Visa.Write("RANG 2e-8");
                    break;

                case (byte)Keithley6485CurrentRangeEnum.range200nA:
                    Visa.Write("RANG 2e-7");
                    break;

                case (byte)Keithley6485CurrentRangeEnum.range2uA:
                    Visa.Write("RANG 2e-6");
                    break;

                case (byte)Keithley6485CurrentRangeEnum.range20uA:
                    Visa.Write("RANG 2e-5");
                    break;

                case (byte)Keithley6485CurrentRangeEnum.range200uA:
                    Visa.Write("RANG 2e-4");
                    break;

                case (byte)Keithley6485CurrentRangeEnum.range2mA:
                    Visa.Write("RANG 2e-3");
                    break;

                case (byte)Keithley6485CurrentRangeEnum.range20mA:
                    Visa.Write("RANG 2e-2");
                    break;
            }

            return Visa.ReadStatusByte();
        }

        /// <summary>
        /// Sends DISP:DIG with the same number as the enum value; for example, Digits5 (6) sends
        /// DISP:DIG 6. Any other code sends nothing.
        /// </summary>
        internal StatusByteFlags SetDisplayResolution(byte resolution)
        {
            Visa.Timeout = 500;
            switch (resolution)
            {
                case (byte)Enum.Keithley6485DisplayResolutionEnum.Digits3:
                    Visa.Write("DISP:DIG 4");
                    break;
                case (byte)Enum.Keithley6485DisplayResolutionEnum.Digits4:
                    Visa.Write("DISP:DIG 5");
                    break;
                case (byte)Enum.Keithley6485DisplayResolutionEnum.Digits5:
                    Visa.Write("DISP:DIG 6");
                    break;
                case (byte)Enum.Keithley6485DisplayResolutionEnum.Digits6:
                    Visa.Write("DISP:DIG 7");
                    break;
            }
            return Visa.ReadStatusByte();
        }

        internal StatusByteFlags SetAutoRange(bool autoRange)
        {
            Visa.Timeout = 500;
            if (autoRange) Visa.Write("RANG:AUTO ON");
            else Visa.Write("RANG:AUTO OFF");
            return Visa.ReadStatusByte();
        }

        internal StatusByteFlags SetMedianFilter(bool filter)
        {
            Visa.Timeout = 500;
            if (filter) Visa.Write("MED ON");
            else Visa.Write("MED OFF");
            return Visa.ReadStatusByte();
        }

        /// <summary>
        /// Sets the rank and then turns the filter on. The status byte after the rank command is
        /// read and dropped, so only the one after MED ON is returned. The rank is sent as given,
        /// with no check against the 1 to 5 of Keithley6485MedianFilterEnum.
        /// </summary>
        internal StatusByteFlags SetMedianFilter(byte rankFiltr)
        {
            Visa.Timeout = 500;
            string order = String.Format("MED:RANK {0}", rankFiltr);
            Visa.Write(order);
            Visa.ReadStatusByte();
            Visa.Write("MED ON");
            return Visa.ReadStatusByte();
        }

        internal StatusByteFlags SetDigitalFilter(bool filter)
        {
            Visa.Timeout = 500;
            if (filter) Visa.Write("AVER ON");
            else Visa.Write("AVER OFF");
            return Visa.ReadStatusByte();
        }

        internal StatusByteFlags SetCountForDigitalFilter(byte count)
        {
            Visa.Timeout = 500;
            string order = String.Format("AVER:COUN {0}", count);
            Visa.Write(order);
            return Visa.ReadStatusByte();
        }

        /// <summary>
        /// Chooses moving or repeating averaging from the Keithley6485ControlDigitalFilterEnum
        /// codes. Any other code sends nothing.
        /// </summary>
        internal StatusByteFlags SetControlDigitalFilter(byte control)
        {
            Visa.Timeout = 500;
            switch (control)
            {

                case (byte)Keithley6485ControlDigitalFilterEnum.Moving:
                    Visa.Write("AVER:TCON MOV");
                    break;
                case (byte)Keithley6485ControlDigitalFilterEnum.Repeater:
                    Visa.Write("AVER:TCON REP");
                    break;
            }
            return Visa.ReadStatusByte();
        }

        internal StatusByteFlags ClearReadingsFromBuffer()
        {
            Visa.Timeout = 500;
            Visa.Write("TRAC:CLE");
            return Visa.ReadStatusByte();
        }

        internal StatusByteFlags SetBufferSize(ushort count)
        {
            Visa.Timeout = 500;
            string order = String.Format("TRAC:POIN {0}", count);
            Visa.Write(order);
            return Visa.ReadStatusByte();
        }

        internal StatusByteFlags SetSensBuffer()
        {
            Visa.Timeout = 500;
            string order = String.Format("TRAC:FEED SENS");
            Visa.Write(order);
            return Visa.ReadStatusByte();
        }

        internal StatusByteFlags SetStorageControlToStartOnNextReading()
        {
            Visa.Timeout = 500;
            string order = String.Format("TRAC:FEED:CONT NEXT");
            Visa.Write(order);
            return Visa.ReadStatusByte();
        }

        internal StatusByteFlags SetAbsTimestamp()
        {
            Visa.Timeout = 500;
            string order = String.Format("TRAC:TST:FORM ABS");
            Visa.Write(order);
            return Visa.ReadStatusByte();
        }

        /// <summary>
        /// Makes each returned element a reading followed by its timestamp. GetAllStoredReadings
        /// relies on this layout when it walks the buffer data two items at a time.
        /// </summary>
        internal StatusByteFlags SetListOfElements()
        {
            Visa.Timeout = 500;
            string order = String.Format("FORM:ELEM READ,TIME");
            Visa.Write(order);
            return Visa.ReadStatusByte();
        }

        /// <summary>
        /// 512 is 2 to the 9th, so this enables bit 9 alone in the measurement event enable
        /// register.
        /// </summary>
        internal StatusByteFlags SetEnableFullMeasurmentEvent()
        {
            Visa.Timeout = 500;
            string order = String.Format("STAT:MEAS:ENAB 512");
            Visa.Write(order);
            return Visa.ReadStatusByte();
        }

        /// <summary>
        /// *SRE 1 enables only bit 0 for service requests. GetAllStoredReadings blocks until such a
        /// request arrives.
        /// </summary>
        internal StatusByteFlags SetEnableSrqOnFullMeasurmentEvent()
        {
            Visa.Timeout = 500;
            string order = String.Format("*SRE 1");
            Visa.Write(order);
            return Visa.ReadStatusByte();
        }

        /// <summary>
        /// *OPC? answers only once pending operations are done, hence the six-second timeout. The
        /// reply is discarded and the status byte is returned.
        /// </summary>
        internal StatusByteFlags OperationCompleteQuery()
        {
            Visa.Timeout = 6000;
            string order = String.Format("*OPC?");
            Visa.Query(order);
            return Visa.ReadStatusByte();
        }

        /// <summary>
        /// Unlike the setters, this reads no status byte after INIT. It returns as soon as the
        /// command is written.
        /// </summary>
        internal void StartTriggerReadings()
        {
            Visa.Timeout = 500;
            string order = String.Format("INIT");
            Visa.Write(order);
        }

        internal StatusByteFlags SetTriggerToTakeReadings(ushort count)
        {
            Visa.Timeout = 500;
            string order = String.Format("TRIG:COUN {0}", count);
            Visa.Write(order);
            return Visa.ReadStatusByte();
        }

        internal StatusByteFlags SetZeroCheck(bool zeroCheck)
        {
            Visa.Timeout = 500;
            if (zeroCheck) Visa.Write("SYST:ZCH ON");
            else Visa.Write("SYST:ZCH OFF");
            return Visa.ReadStatusByte();
        }

        internal StatusByteFlags SetZeroCorrect(bool zeroCorrect)
        {
            Visa.Timeout = 500;
            if (zeroCorrect) Visa.Write("SYST:ZCOR ON");
            else Visa.Write("SYST:ZCOR OFF");
            return Visa.ReadStatusByte();
        }

        internal StatusByteFlags SetAcquireZeroCorrect()
        {
            Visa.Timeout = 500;
            Visa.Write("SYST:ZCOR:ACQ");
            return Visa.ReadStatusByte();
        }

        /// <summary>
        /// The value is the integration time in power-line cycles, and as a byte it allows only
        /// whole cycles from 0 to 255.
        /// </summary>
        internal StatusByteFlags SetRate(byte nplc)
        {
            Visa.Timeout = 500;
            string order = String.Format("NPLC {0}", nplc);
            Visa.Write(order);
            return Visa.ReadStatusByte();
        }

        /// <summary>
        /// READ? triggers one reading and returns it. All whitespace, including the line
        /// terminator, is removed before parsing with the frame builder's number format, so
        /// +1.234567E-09 followed by a newline parses to 1.234567e-9. If parsing fails, the method
        /// returns false and data is 0, because TryParse overwrites the NaN set first.
        /// </summary>
        internal Boolean GetOneReading(out Double data)
        {
            Visa.Timeout = 500;
            Boolean parseFlag = false;
            NumberStyles styles;
            // The instrument sends its readings signed and in exponent form (+1.234567E-09).
            styles = NumberStyles.Float;
            data = Double.NaN;

            Visa.Write("READ?");
            string dataString = Visa.ReadString();
            
            Regex tb = new Regex(@"\s");
            dataString = tb.Replace(dataString, string.Empty);

            if (Double.TryParse(dataString, styles, Keithley6485FrameBuilder.Format.NumberFormatInfo, out data))
            {
                parseFlag = true;
            }
            return parseFlag;
        }

        /// <summary>
        /// Returns the standard event status register as an integer. A reply that is not a plain
        /// integer makes Int32.Parse throw.
        /// </summary>
        internal int GetErrorStatusRegister()
        {
            Visa.Timeout = 500;
            Visa.Write("*ESR?");
            return Int32.Parse(Visa.ReadString());
        }

        /// <summary>
        /// Blocks until the instrument raises a service request, then reads the whole buffer with
        /// TRAC:DATA? and splits it into matching lists of readings and timestamps. The wait and
        /// the query both allow 5,400,000 ms, which is 90 minutes.
        /// </summary>
        internal Boolean GetAllStoredReadings(out List<Double> data, out List<Double> timestamp)
        {
            NumberStyles styles = NumberStyles.Any;
            Double dataParse, timePrase;
            Boolean parseFlag = false;

            timestamp = new List<Double>();
            data = new List<Double>();

            MessageBasedSessionEventType eventType = MessageBasedSessionEventType.ServiceRequest;
            // Service-request events are queued before WaitOnEvent, which takes the request from
            // that queue.
            Visa.EnableEvent(eventType, EventMechanism.Queue);

            int waitingTime = 5400000;
            Visa.Timeout = waitingTime;

            Visa.WaitOnEvent(eventType, waitingTime);
            Visa.Timeout = waitingTime;
            string dataString = Visa.Query("TRAC:DATA?");

            // Cleans the reply in this order: remove all whitespace, drop one trailing comma,
            // delete every capital A, then split on commas. For example,
            // +1.2E-09A,+5.0E+00,+1.3E-09A,+5.1E+00 becomes the four items +1.2E-09, +5.0E+00,
            // +1.3E-09 and +5.1E+00.
            Regex rs = new Regex(@"\s+");
            dataString = rs.Replace(dataString, string.Empty);

            Regex re = new Regex(@"\,$");
            dataString = re.Replace(dataString, string.Empty);

            Regex rg = new Regex(@"[A]");
            dataString = rg.Replace(dataString, string.Empty);

            Regex sep = new Regex(@"\,");
            string[] dataStringArray = sep.Split(dataString);

            // Items are taken as a reading and then a timestamp. A pair in which either part fails
            // to parse is skipped, and the method returns true if at least one pair was stored.
            for (int i = 0; i < dataStringArray.Count(); i += 2)
            {
                if (Double.TryParse(dataStringArray[i], styles, Keithley6485FrameBuilder.Format.NumberFormatInfo, out dataParse) &&
                   Double.TryParse(dataStringArray[i + 1], styles, Keithley6485FrameBuilder.Format.NumberFormatInfo, out timePrase))
                {
                    data.Add(dataParse);
                    timestamp.Add(timePrase);
                    parseFlag = true;
                }
            }
            return parseFlag;
        }
    }
}
