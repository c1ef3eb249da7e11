/*
 * Sends ohmmeter commands over a VISA session. Most setters write one command with a 1000 ms
 * timeout and return the status byte read afterwards. Byte arguments choose the command text
 * through switches, and unknown values send nothing. Readings come through Visa.Query and are
 * parsed with the shared '.' format, each reporting success as a bool with the value in an out
 * parameter. Block use writes BLOCK n with a timeout scaled to n, then waits for a service request
 * in GetBlockMeasurementCompleteFlag, which reuses that timeout, then fetches the stored values
 * with GetAllStoredReadings.
 */
using Telbetor.Devices.Communication;
using NationalInstruments.VisaNS;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Telbetor.Devices.Specialized.Ohmmeter.Fluke8508A
{
    public class Fluke8508ASerialCommunication : VisaCommunicationWithFrameBuilder <Fluke8508AFrameBuilder>
    {
        internal string ObtainName ()
        {
            Visa.Timeout = 1000;
            // Query writes *IDN? and reads the reply in one call.
            return Visa.Query( "*IDN?" );
        }

        internal StatusByteFlags ClearAllErrors ()
        {
            Visa.Timeout = 1000;
            Visa.Write( "*CLS" );
            return Visa.ReadStatusByte();
        }

        internal StatusByteFlags Reset ()
        {
            Visa.Timeout = 1000;
            Visa.Write( "*RST" );
            return Visa.ReadStatusByte();
        }

        /// <summary>
        /// Range bytes 0 to 9 select 1 followed by 0 to 9 nines; for example, 0 sends "OHMS 1" and
        /// 3 sends "OHMS 1999". Other bytes send nothing but still return a fresh status byte.
        /// </summary>
        internal StatusByteFlags SetRange ( byte range )
        {
            Visa.Timeout = 1000;
            switch ( range )
            {
                case 0:
                    Visa.Write( "OHMS 1" );
                    break;
                case 1:
                    Visa.Write( "OHMS 19" );
                    break;
                case 2:
                    Visa.Write( "OHMS 199" );
                    break;
                case 3:
                    Visa.Write( "OHMS 1999" );
                    break;
                case 4:
                    Visa.Write( "OHMS 19999" );
                    break;
                case 5:
                    Visa.Write( "OHMS 199999" );
                    break;
                case 6:
                    Visa.Write( "OHMS 1999999" );
                    break;
                case 7:
                    Visa.Write( "OHMS 19999999" );
                    break;
                case 8:
                    Visa.Write( "OHMS 199999999" );
                    break;
                case 9:
                    Visa.Write( "OHMS 1999999999" );
                    break;
            }
            return Visa.ReadStatusByte();
        }

        internal StatusByteFlags SetDisplayResolution ( byte resolution )
        {
            Visa.Timeout = 1000;
            // Bytes 5 to 8 map to RESL5 to RESL8; any other value writes nothing.
            switch ( resolution )
            {
                case 5:
                    Visa.Write( "OHMS RESL5" );
                    break;
                case 6:
                    Visa.Write( "OHMS RESL6" );
                    break;
                case 7:
                    Visa.Write( "OHMS RESL7" );
                    break;
                case 8:
                    Visa.Write( "OHMS RESL8" );
                    break;
            }
            return Visa.ReadStatusByte();
        }

        internal StatusByteFlags SetAutoRange ()
        {
            Visa.Timeout = 1000;
            Visa.Write( "OHMS AUTO" );
            return Visa.ReadStatusByte();
        }

        internal StatusByteFlags SetAutoRangeForTwoDirection ()
        {
            Visa.Timeout = 1000;
            Visa.Write( "TRUE_OHMS AUTO" );
            return Visa.ReadStatusByte();
        }

        /// <summary>
        /// A filter byte of 0 turns the filter off and 1 turns it on; any other byte sends no
        /// command.
        /// </summary>
        internal StatusByteFlags SetAnalogFilter ( byte filter )
        {
            Visa.Timeout = 1000;
            switch ( filter )
            {
                case 0:
                    Visa.Write( "OHMS FILT_OFF" );
                    break;
                case 1:
                    Visa.Write( "OHMS FILT_ON" );
                    break;
            }
            return Visa.ReadStatusByte();
        }

        /// <summary>
        /// Values 0 to 4 select off, AV4, AV16, AV64 and BLOC_N; SetBlockSizeForAveraging sends the
        /// N value.
        /// </summary>
        internal StatusByteFlags SetAveragingMethod ( byte method )
        {
            Visa.Timeout = 1000;
            switch ( method )
            {
                case 0:
                    Visa.Write( "AVG OFF" );
                    break;
                case 1:
                    Visa.Write( "AVG AV4" );
                    break;
                case 2:
                    Visa.Write( "AVG AV16" );
                    break;
                case 3:
                    Visa.Write( "AVG AV64" );
                    break;
                case 4:
                    Visa.Write( "AVG BLOC_N" );
                    break;
            }
            return Visa.ReadStatusByte();
        }

        internal StatusByteFlags SetBlockSizeForAveraging ( int blockSize )
        {
            Visa.Timeout = 1000;
            // For example, blockSize 10 sends "N 10".
            Visa.Write( String.Format( "N {0}", blockSize ) );
            return Visa.ReadStatusByte();
        }

        internal StatusByteFlags Set2Wire ()
        {
            Visa.Timeout = 1000;
            Visa.Write( "OHMS TWO_WR" );
            return Visa.ReadStatusByte();
        }

        internal StatusByteFlags Set4Wire ()
        {
            Visa.Timeout = 1000;
            Visa.Write( "OHMS FOUR_WR" );
            return Visa.ReadStatusByte();
        }

        internal StatusByteFlags SetTrueOhms()
        {
            Visa.Timeout = 1000;
            Visa.Write("TRUE_OHMS");
            return Visa.ReadStatusByte();
        }

        internal Boolean SetZeroCrrection ()
        {
            // Two-wire mode is selected before zeroing. The 1,000,000 ms timeout (about 16.7
            // minutes) covers the MZERO? query. True is returned for any reply containing the
            // character 0.
            Set2Wire();
            Visa.Timeout = 1000000;

            var result = Visa.Query( "MZERO?");
            return result.Contains("0") ? true : false;
        }

        internal Boolean SetZeroCrrectionFor4W (bool twoDirection)
        {
            // twoDirection selects TRUE_OHMS, otherwise four-wire mode, before the same long
            // MZERO? query and the same test for a 0 in the reply.
            if (twoDirection)
            {
                SetTrueOhms();
            }
            else
            {
                Set4Wire();
            }
            
            Visa.Timeout = 1000000;

            var result = Visa.Query("MZERO?");
            return result.Contains("0") ? true : false;
        }

        internal StatusByteFlags SetBlockMeasurementEventRegister ()
        {
            Visa.Timeout = 1000;
            // Mask 64 is the bit that GetBlockMeasurementCompleteFlag tests in the MESR? reply.
            Visa.Write( "MESE 64" );
            return Visa.ReadStatusByte();
        }

        internal Boolean GetBlockMeasurementCompleteFlag ()
        {
            // *CLS clears the status first, so the wait below depends on a service request raised
            // after this point.
            Visa.Write("*CLS");
            const int blockComlete = 0b01000000;
            MessageBasedSessionEventType eventType = MessageBasedSessionEventType.ServiceRequest;
            EventMechanism eventMechanism = EventMechanism.Queue;
            Visa.EnableEvent(eventType, eventMechanism);
            // Waits up to the session's current timeout, which is 10000 ms per reading if
            // MakeMultipleReadings set it last.
            Visa.WaitOnEvent(eventType, Visa.Timeout);
            var result = int.Parse(Visa.Query( "MESR?"));
            // Bit 6 (value 64) of the MESR? reply marks block completion; for example, 64 or 65
            // gives true and 1 gives false.
            return ( (result & blockComlete ) == blockComlete );
        }

        internal StatusByteFlags SetEnableSrqOnFullMeasurmentEvent ()
        {
            Visa.Timeout = 1000;
            // *SRE 1 enables a service request from status byte bit 0.
            Visa.Write( String.Format( "*SRE 1") );
            return Visa.ReadStatusByte();
        }

        internal StatusByteFlags OperationCompleteQuery ()
        {
            Visa.Timeout = 6000;
            // The *OPC? reply is discarded. The query only blocks, for up to 6000 ms, until the
            // instrument answers, and then the status byte is returned.
            Visa.Query( String.Format( "*OPC?" ) );
            return Visa.ReadStatusByte();
        }

        internal Boolean GetOneReading ( out Double data )
        {
            Visa.Timeout = 1000000;
            Boolean resoult = false;
            NumberStyles style = NumberStyles.Float;

            data = Double.NaN;
           
            // TryParse sets data to 0 on failure, replacing the NaN, so callers must check the
            // return value. NumberStyles.Float accepts a sign, an exponent and surrounding white
            // space.
            if (Double.TryParse( Visa.Query( "RDG?" ), style, Fluke8508AFrameBuilder.Format.NumberFormatInfo, out data))
            {
                resoult = true;
            }
                
            return resoult;
        }

        internal Boolean GetStandatdDeviation ( out Double data )
        {
            var resoult = false;
            Visa.Timeout = 10000;
            var styles = NumberStyles.Float;
            // The DEVTN? ABSOLUTE reply is parsed the same way; on failure data is 0 and false is
            // returned.
            var response = Visa.Query("DEVTN? ABSOLUTE");
            data = Double.NaN;
            if (Double.TryParse(response, styles, Fluke8508AFrameBuilder.Format.NumberFormatInfo, out data))
                resoult = true;
            
            return resoult;
        }

        internal StatusByteFlags MakeMultipleReadings(int numbersOfReadings)
        {
            // The timeout grows with the count, so 5 readings give 50,000 ms. It stays on the
            // session for the wait in GetBlockMeasurementCompleteFlag.
            Visa.Timeout = 10000 * numbersOfReadings;
            Visa.Write(string.Format("BLOCK {0}", numbersOfReadings));
            return Visa.ReadStatusByte();
        }

        internal int GetErrorStatusRegister()
        {
            Visa.Timeout = 1000;
            Visa.Write("*ESR?");
            // int.Parse accepts the trailing newline; a non-integer reply throws FormatException.
            return int.Parse(Visa.ReadString());
        }

        internal Boolean GetAllStoredReadings ( out List<Double> data )
        {
            var style = NumberStyles.Any;
            var reading = Double.NaN;
            Boolean resoult = false;

            data = new List<Double>();

            Visa.Timeout = 10000;
            // The stored count from COUNT? sets the upper index of BLOCK? 1,n; a non-integer reply
            // throws FormatException.
            var numOfReadings = int.Parse( Visa.Query( "COUNT?" ) );
            var replyValues = Visa.Query( String.Format( "BLOCK? 1,{0}", numOfReadings)).Split( ',' );
            // Good values are kept and bad ones skipped, but the result reflects only the last
            // item. "1.0,x,2.0" gives [1.0, 2.0] and true, while "1.0,x" gives [1.0] and false.
            foreach ( var item in replyValues )
            {
                if (Double.TryParse(item, style, Fluke8508AFrameBuilder.Format.NumberFormatInfo, out reading))
                {
                    data.Add( reading );
                    resoult = true;
                }
                else
                {
                    resoult = false;
                }
            }
            return resoult;
        }
    }

}
