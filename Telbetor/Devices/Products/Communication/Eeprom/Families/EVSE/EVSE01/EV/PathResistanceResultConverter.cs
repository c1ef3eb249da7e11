/*
 * Decodes a raw byte block of little-endian 32-bit floats into resistance readings keyed by output
 * path, then lets callers query them. The second constructor copies the bytes into a memory stream
 * and, depending on the requested relay, calls one or all of the AddRel helpers. Each helper
 * consumes the next three floats and stores them under three fixed keys. The query methods only
 * read PathsResistance: two filter it by whether the key name contains the letter X and by a
 * threshold, and one looks up a single key.
 */
using Telbetor.Devices.Products.Major.EVSE.EVSE01.EV;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE01.EV
{
    public class PathResistanceResultConverter
    {
        /// <summary>
        /// Leaves PathsResistance empty, so both filters return empty dictionaries and
        /// FindPathResistance returns NaN for every key.
        /// </summary>
        public PathResistanceResultConverter()
        {
            PathsResistance = new Dictionary<MeasureAllPathsResistanceOutputEnum, float>();
        }

        public PathResistanceResultConverter(MeasurePathResistanceEnum path, byte[] memoryArray)
        {
            // A null array throws before any state is built; an array too short for the selected
            // relay makes ReadSingle throw EndOfStreamException out of the constructor, while
            // extra trailing bytes are ignored.
            if (memoryArray == null)
                throw new ArgumentNullException();

            PathsResistance = new Dictionary<MeasureAllPathsResistanceOutputEnum, float>();
            var ms = new MemoryStream();
            var writer = new BinaryWriter(ms);
            var reader = new BinaryReader(ms);
            writer.Write(memoryArray);
            // Rewind after writing, because writer and reader share one stream; left at its end,
            // the first ReadSingle would throw.
            ms.Position = 0;

            switch (path)
            {
                // Reads 10 groups of three 4-byte floats in relay order 1 to 10, so the array
                // needs at least 120 bytes; this call order fixes which offset feeds which key,
                // e.g. relay 2's first value comes from bytes 12 to 15.
                case MeasurePathResistanceEnum.ALL_PATHS:
                    AddRel1(reader);
                    AddRel2(reader);
                    AddRel3(reader);
                    AddRel4(reader);
                    AddRel5(reader);
                    AddRel6(reader);
                    AddRel7(reader);
                    AddRel8(reader);
                    AddRel9(reader);
                    AddRel10(reader);
                    break;
                // A single relay reads its three floats from offset 0, so the array needs at least
                // 12 bytes and its layout differs from the ALL_PATHS one.
                case MeasurePathResistanceEnum.REL_1:
                    AddRel1(reader);
                    break;
                case MeasurePathResistanceEnum.REL_2:
                    AddRel2(reader);
                    break;
                case MeasurePathResistanceEnum.REL_3:
                    AddRel3(reader);
                    break;
                case MeasurePathResistanceEnum.REL_4:
                    AddRel4(reader);
                    break;
                case MeasurePathResistanceEnum.REL_5:
                    AddRel5(reader);
                    break;
                case MeasurePathResistanceEnum.REL_6:
                    AddRel6(reader);
                    break;
                case MeasurePathResistanceEnum.REL_7:
                    AddRel7(reader);
                    break;
                case MeasurePathResistanceEnum.REL_8:
                    AddRel8(reader);
                    break;
                case MeasurePathResistanceEnum.REL_9:
                    AddRel9(reader);
                    break;
                case MeasurePathResistanceEnum.REL_10:
                    AddRel10(reader);
                    break;
                default:
                    // Any enum value without a case ends here, with the value's name as the
                    // message.
                    throw new NotImplementedException(path.ToString());
            }
        }

        /// <summary>
        /// Key is the path, value is its resistance.
        /// </summary>
        public Dictionary<MeasureAllPathsResistanceOutputEnum, float> PathsResistance { get; private set; }

        /// <summary>
        /// Returns a new dictionary of entries whose key name contains X and whose value is at or
        /// below the limit or NaN; e.g. with limit 1, R1_X_PE = 0.5 is returned and R1_PE_N = 0.5
        /// is not, and positive infinity never passes.
        /// </summary>
        public Dictionary<MeasureAllPathsResistanceOutputEnum, float> FindShrotCiruitPaths(float minimimResistance)
        {
            return PathsResistance
                .Where(
                    x => (x.Key.ToString().Contains("X") && (x.Value <= minimimResistance || float.IsNaN(x.Value))))
                .ToDictionary(x => x.Key, x => x.Value);
        }

        /// <summary>
        /// Uses the opposite key test to FindShrotCiruitPaths: keys without X whose value is at or
        /// above the limit, NaN, or either infinity; e.g. with limit 1000, R3_L1_L = 1500 is
        /// returned and R1_X_PE = 1500 is not.
        /// </summary>
        public Dictionary<MeasureAllPathsResistanceOutputEnum, float> FindTooHighResistancePaths(float maxResistance)
        {
            return PathsResistance
                .Where(
                    x => (x.Key.ToString().Contains("X") == false) &&
                    (x.Value >= maxResistance || float.IsNaN(x.Value) || float.IsInfinity(x.Value)))
                .ToDictionary(x => x.Key, x => x.Value);
        }

        /// <summary>
        /// TryGetValue sets result to 0 on a miss, so the else branch returns NaN explicitly; a
        /// missing key and a stored NaN look the same to the caller.
        /// </summary>
        public float FindPathResistance(MeasureAllPathsResistanceOutputEnum path)
        {
            var result = float.NaN;
            if (PathsResistance.TryGetValue(path, out result))
            {
                return result;
            }
            else
            {
                return float.NaN;
            }
        }

        /// <summary>
        /// Each AddRel helper consumes the next 12 bytes as three floats, and Dictionary.Add throws
        /// on a key already present, so each helper may run at most once per instance.
        /// </summary>
        private void AddRel10(BinaryReader reader)
        {
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R10_PE_N, reader.ReadSingle());
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R10_X_PE, reader.ReadSingle());
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R10_L3_L, reader.ReadSingle());
        }

        private void AddRel9(BinaryReader reader)
        {
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R9_PE_N, reader.ReadSingle());
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R9_X_PE, reader.ReadSingle());
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R9_L2_L, reader.ReadSingle());
        }

        private void AddRel7(BinaryReader reader)
        {
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R7_L1_N, reader.ReadSingle());
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R7_X_PE, reader.ReadSingle());
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R7_L3_L, reader.ReadSingle());
        }

        private void AddRel8(BinaryReader reader)
        {
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R8_L2_N, reader.ReadSingle());
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R8_X_PE, reader.ReadSingle());
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R8_L3_L, reader.ReadSingle());
        }

        private void AddRel6(BinaryReader reader)
        {
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R6_L1_N, reader.ReadSingle());
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R6_X_PE, reader.ReadSingle());
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R6_L2_L, reader.ReadSingle());
        }

        private void AddRel5(BinaryReader reader)
        {
            // Relays 3 to 5 store no X key, so none of their values can appear in
            // FindShrotCiruitPaths, only in FindTooHighResistancePaths.
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R5_N_N, reader.ReadSingle());
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R5_PE_PE, reader.ReadSingle());
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R5_L3_L, reader.ReadSingle());
        }

        private void AddRel4(BinaryReader reader)
        {
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R4_N_N, reader.ReadSingle());
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R4_PE_PE, reader.ReadSingle());
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R4_L2_L, reader.ReadSingle());
        }

        private void AddRel3(BinaryReader reader)
        {
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R3_N_N, reader.ReadSingle());
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R3_PE_PE, reader.ReadSingle());
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R3_L1_L, reader.ReadSingle());
        }

        private void AddRel2(BinaryReader reader)
        {
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R2_PE_N, reader.ReadSingle());
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R2_X_PE, reader.ReadSingle());
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R2_L1_L, reader.ReadSingle());
        }

        private void AddRel1(BinaryReader reader)
        {
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R1_PE_N, reader.ReadSingle());
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R1_X_PE, reader.ReadSingle());
            PathsResistance.Add(MeasureAllPathsResistanceOutputEnum.R1_N_L, reader.ReadSingle());
        }
    }
}
