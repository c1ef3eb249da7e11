/*
 * Simulates a flash-test-board measurement record as a 108-byte little-endian block in a
 * MemoryStream, mirrored by private fields. FakeMeasurementWrite sets one field and then
 * re-serializes the whole block with Write. FakeMeasurementRead first reloads every field with
 * Read and then returns one of them. WriteErrorsToFakeDevice patches the error and flag area of
 * the stream directly without touching the fields, so its values reach the fields only at the next
 * Read. GetMeasurementContainer hands the same stream, rewound to position 0, to a
 * MeasurementsContainer, and GetSetup returns one shared setup object.
 */
using System.IO;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01
{
    public class FT01FlashTestBoardVirtualMeasurementContainer
    {
        /// <summary>
        /// Stream order is set by Write and Read, not by declaration order: this field sits at
        /// offset 16, after the four floats that start with _cc at offset 0.
        /// </summary>
        private float _faultDetectionResistance;
        private float _electrodeResistance;
        private float _cc;
        private float _lpN;
        private float _leP;
        private float _cc0;
        private float _angle;
        private float _frequency;
        private float _cSignal;
        private float _thdCSignal;
        private float _vMethod;

        private float _iMethod;

        /// <summary>
        /// _method is written at offset 48, but no measurement type in either switch maps to it, so
        /// it changes only when Read loads it from the stream.
        /// </summary>
        private float _method;
        private float _t;
        private float _vGen;
        private float _iGen;
        private float _rGen;
        private float _iInner;
        private float _iDifferential;
        private float _vRms;
        private float _iRms;
        /// <summary>
        /// The integer fields start at offset 84, after the 21 floats: programError at 84,
        /// systemErrors at 86, chargingErrors at 88, chargingFlags at 90, resultsFlags at 92..95,
        /// averageCounter at 96..99, and the last four ushorts at 100, 102, 104 and 106.
        /// </summary>
        private ushort _programError;
        private ushort _systemErrors;
        private ushort _chargingErrors;
        private ushort _chargingFlags;
        private uint _resultsFlags;
        /// <summary>
        /// _averageCounter and _averageUptimeS take no values from the public methods;
        /// WriteErrorsToFakeDevice writes back their current field values, which stay 0 until a
        /// Read loads other bytes.
        /// </summary>
        private uint _averageCounter;
        private ushort _statusFlags;
        private ushort _batteryState;
        private ushort _warnings;
        private ushort _averageUptimeS;
        /// <summary>
        /// The constructor argument sets capacity only; Length starts at 0, so the first Read or
        /// GetMeasurementContainer extends the stream with zero bytes.
        /// </summary>
        private readonly MemoryStream _memoryStream = new MemoryStream(Size);
        private readonly BinaryReader _binaryReader;
        private readonly BinaryWriter _binaryWriter;
        /// <summary>
        /// Created once per instance; GetSetup returns this same object on every call.
        /// </summary>
        private readonly SetupContainerBase _setupContainer = new SetupContainerFT01();

        public FT01FlashTestBoardVirtualMeasurementContainer()
        {
            // The reader and writer share one stream and therefore one Position, so every method
            // sets Position before using either of them.
            _binaryReader = new BinaryReader(_memoryStream);
            _binaryWriter = new BinaryWriter(_memoryStream);
        }

        /// <summary>
        /// 18 four-byte slots, 11 two-byte slots and 2 more bytes give 96, the stream capacity.
        /// Write emits 21 floats, 2 uints and 8 ushorts, 108 bytes, so the stream grows past this
        /// size.
        /// </summary>
        private static int Size => 4 * 18 + 2 * 11 + 2; // 96

        /// <summary>
        /// Each call rewrites all 108 bytes from the fields starting at Position 0; the first call
        /// grows Length to 108.
        /// </summary>
        private void Write()
        {
            // Write and Read must list the fields in the same order, or values shift between
            // fields.
            _memoryStream.Position = 0;

            // BinaryWriter stores each float as 4 little-endian bytes: _cc lands at offset 0, _lpN
            // at 4, and each later float 4 bytes further on.
            _binaryWriter.Write(_cc);
            _binaryWriter.Write(_lpN);
            _binaryWriter.Write(_leP);
            _binaryWriter.Write(_cc0);
            _binaryWriter.Write(_faultDetectionResistance);
            _binaryWriter.Write(_electrodeResistance);
            _binaryWriter.Write(_angle);
            _binaryWriter.Write(_frequency);
            _binaryWriter.Write(_cSignal);
            _binaryWriter.Write(_thdCSignal);

            _binaryWriter.Write(_vMethod);
            _binaryWriter.Write(_iMethod);
            _binaryWriter.Write(_method);
            _binaryWriter.Write(_t);
            _binaryWriter.Write(_vGen);
            _binaryWriter.Write(_iGen);
            _binaryWriter.Write(_rGen);
            _binaryWriter.Write(_iInner);
            _binaryWriter.Write(_iDifferential);
            _binaryWriter.Write(_vRms);
            _binaryWriter.Write(_iRms);

            // This offset of 84 must match the fixed Position used by WriteErrorsToFakeDevice.
            _binaryWriter.Write(_programError);
            _binaryWriter.Write(_systemErrors);
            _binaryWriter.Write(_chargingErrors);
            _binaryWriter.Write(_chargingFlags);
            _binaryWriter.Write(_resultsFlags);
            _binaryWriter.Write(_averageCounter);

            _binaryWriter.Write(_statusFlags);
            _binaryWriter.Write(_batteryState);
            _binaryWriter.Write(_warnings);
            _binaryWriter.Write(_averageUptimeS);
        }

        private void Read()
        {
            // 108 is the full layout size. SetLength fills the new bytes with zeros, so a Read
            // before any Write loads 0 into every field instead of reaching the end of the stream.
            if (_memoryStream.Length < 108)
            {
                _memoryStream.SetLength(108);
            }

            _memoryStream.Position = 0;

            // Read restores every field from the stream, so anything not yet written comes back as
            // whatever bytes are there.
            _cc = _binaryReader.ReadSingle();
            _lpN = _binaryReader.ReadSingle();
            _leP = _binaryReader.ReadSingle();
            _cc0 = _binaryReader.ReadSingle();
            _faultDetectionResistance = _binaryReader.ReadSingle();
            _electrodeResistance = _binaryReader.ReadSingle();
            _angle = _binaryReader.ReadSingle();
            _frequency = _binaryReader.ReadSingle();
            _cSignal = _binaryReader.ReadSingle();
            _thdCSignal = _binaryReader.ReadSingle();

            _vMethod = _binaryReader.ReadSingle();
            _iMethod = _binaryReader.ReadSingle();
            _method = _binaryReader.ReadSingle();
            _t = _binaryReader.ReadSingle();

            _vGen = _binaryReader.ReadSingle();
            _iGen = _binaryReader.ReadSingle();
            _rGen = _binaryReader.ReadSingle();
            _iInner = _binaryReader.ReadSingle();
            _iDifferential = _binaryReader.ReadSingle();
            _vRms = _binaryReader.ReadSingle();
            _iRms = _binaryReader.ReadSingle();

            // These reads pick up the error area that WriteErrorsToFakeDevice may have patched and
            // bring its values into the fields.
            _programError = _binaryReader.ReadUInt16();
            _systemErrors = _binaryReader.ReadUInt16();
            _chargingErrors = _binaryReader.ReadUInt16();
            _chargingFlags = _binaryReader.ReadUInt16();
            _resultsFlags = _binaryReader.ReadUInt32();
            _averageCounter = _binaryReader.ReadUInt32();

            _statusFlags = _binaryReader.ReadUInt16();
            _batteryState = _binaryReader.ReadUInt16();
            _warnings = _binaryReader.ReadUInt16();
            _averageUptimeS = _binaryReader.ReadUInt16();
        }

        /// <summary>
        /// Runs the event locally; no device is contacted.
        /// </summary>
        public void SetEvent(EventContainer eventContainer)
        {
            // A null eventContainer throws NullReferenceException here.
            eventContainer.Execute();
        }

        public MeasurementsContainer GetMeasurementContainer()
        {
            // No field values are written here; the stream is only padded to 96 bytes, so a stream
            // that is already 108 bytes long keeps its length and contents.
            _memoryStream.Position = 0;

            // Ensures at least 96 bytes are present without changing the stored measurements.
            if (_memoryStream.Length < Size)
            {
                _memoryStream.SetLength(Size);
            }
            _memoryStream.Position = 0;

            // On a fresh instance with no writes, the container receives 96 zero bytes at Position
            // 0.
            var container = new MeasurementsContainer(_memoryStream);

            return container;
        }

        public SetupContainerBase GetSetup()
        {
            return _setupContainer;
        }

        /// <summary>
        /// Read runs first, so the returned value reflects the stream contents, including offsets
        /// written by WriteErrorsToFakeDevice. Unknown types return 0.
        /// </summary>
        public float FakeMeasurementRead(int measurementType)
        {
            Read();

            // Casting an int to the enum never fails; a number with no matching case reaches
            // default and yields 0.
            switch ((FT01MeasurementType)measurementType)
            {
                case FT01MeasurementType.CC:
                    return _cc;

                case FT01MeasurementType.LPN:
                    return _lpN;

                case FT01MeasurementType.LEP:
                    return _leP;

                case FT01MeasurementType.CC0:
                    return _cc0;

                case FT01MeasurementType.ANGLE:
                    return _angle;

                case FT01MeasurementType.FREQUENCY:
                    return _frequency;

                case FT01MeasurementType.C_SIGNAL:
                    return _cSignal;

                case FT01MeasurementType.THD_C:
                    return _thdCSignal;

                case FT01MeasurementType.V_METHOD:
                    return _vMethod;

                case FT01MeasurementType.I_METHOD:
                    return _iMethod;

                case FT01MeasurementType.T:
                    return _t;

                case FT01MeasurementType.U_GEN:
                    return _vGen;

                case FT01MeasurementType.I_GEN:
                    return _iGen;

                case FT01MeasurementType.I_INNER:
                    return _iInner;

                case FT01MeasurementType.I_DIFFERENTIAL:
                    return _iDifferential;

                case FT01MeasurementType.U_RMS:
                    return _vRms;

                case FT01MeasurementType.I_RMS:
                    return _iRms;

                case FT01MeasurementType.R_GEN:
                    return _rGen;

                case FT01MeasurementType.R0:
                    return _faultDetectionResistance;

                case FT01MeasurementType.R_EL:
                    return _electrodeResistance;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// An unknown type returns early without writing; otherwise the whole layout is rewritten.
        /// </summary>
        public void FakeMeasurementWrite(int measurementType, float measValue)
        {
            // A number with no matching case reaches default, which returns before Write and
            // leaves both the stream and the fields unchanged.
            switch ((FT01MeasurementType)measurementType)
            {
                case FT01MeasurementType.CC:
                    _cc = measValue;
                    break;

                case FT01MeasurementType.LPN:
                    _lpN = measValue;
                    break;

                case FT01MeasurementType.LEP:
                    _leP = measValue;
                    break;

                case FT01MeasurementType.CC0:
                    _cc0 = measValue;
                    break;

                case FT01MeasurementType.ANGLE:
                    _angle = measValue;
                    break;

                case FT01MeasurementType.FREQUENCY:
                    _frequency = measValue;
                    break;

                case FT01MeasurementType.C_SIGNAL:
                    _cSignal = measValue;
                    break;

                case FT01MeasurementType.THD_C:
                    _thdCSignal = measValue;
                    break;

                case FT01MeasurementType.V_METHOD:
                    _vMethod = measValue;
                    break;

                case FT01MeasurementType.I_METHOD:
                    _iMethod = measValue;
                    break;

                case FT01MeasurementType.T:
                    _t = measValue;
                    break;

                case FT01MeasurementType.U_GEN:
                    _vGen = measValue;
                    break;

                case FT01MeasurementType.I_GEN:
                    _iGen = measValue;
                    break;

                case FT01MeasurementType.I_INNER:
                    _iInner = measValue;
                    break;

                case FT01MeasurementType.I_DIFFERENTIAL:
                    _iDifferential = measValue;
                    break;

                case FT01MeasurementType.U_RMS:
                    _vRms = measValue;
                    break;

                case FT01MeasurementType.I_RMS:
                    _iRms = measValue;
                    break;

                case FT01MeasurementType.R_GEN:
                    _rGen = measValue;
                    break;

                case FT01MeasurementType.R0:
                    _faultDetectionResistance = measValue;
                    break;

                case FT01MeasurementType.R_EL:
                    _electrodeResistance = measValue;
                    break;

                default:
                    return;
            }

            // Write also re-emits the error area from the fields, so bytes placed at 84..107 by
            // WriteErrorsToFakeDevice are overwritten unless a Read has loaded them first. For
            // example, writing errors and then calling FakeMeasurementWrite for CC with no
            // FakeMeasurementRead in between puts the old programError field value back into the
            // stream.
            Write();
        }

        /// <summary>
        /// Also works on an empty stream: writing at Position 84 of a MemoryStream zero-fills bytes
        /// 0..83, so every float reads as 0 and Length becomes 108.
        /// </summary>
        public void WriteErrorsToFakeDevice(ushort programError, ushort systemErrors, ushort chargingErrors, ushort chargingFlags, uint resultsFlags, ushort statusFlags, ushort batteryState, ushort warnings)
        {
            // Offset 84 is 21 floats of 4 bytes, where Write places programError. Keep the two in
            // step when changing either.
            _memoryStream.Position = 84;

            _binaryWriter.Write(programError);
            _binaryWriter.Write(systemErrors);
            _binaryWriter.Write(chargingErrors);
            _binaryWriter.Write(chargingFlags);
            // resultsFlags is a uint and occupies bytes 92..95.
            _binaryWriter.Write(resultsFlags);
            // The counters keep their stored values; only the error fields are taken from the
            // arguments.
            _binaryWriter.Write(_averageCounter);
            // statusFlags lands at offset 100, after the 4-byte _averageCounter at 96.
            _binaryWriter.Write(statusFlags);
            _binaryWriter.Write(batteryState);
            _binaryWriter.Write(warnings);
            _binaryWriter.Write(_averageUptimeS);
        }
    }
}
