/*
 * Holds seven 50-element float arrays (UAmp, IAmp, UAngle, IAngle, UIAngle, P, Q).
 * SetFromFrameValuesUrms fills them from a 1400-byte frame, which is 7 arrays × 50 floats × 4
 * bytes. The arrays are read one block after another in little-endian order.
 */
using System;
using System.IO;

namespace Telbetor.Devices.Products.Major.PQM.PQM701 {

    public class PQM701HarmonicActuall {
        /// <summary>
        /// Every array starts at 50 elements; any replacement assigned through a setter needs at
        /// least 50, or the read loops throw IndexOutOfRangeException.
        /// </summary>
        public PQM701HarmonicActuall() {
            UAmp = new Single[50];
            IAmp = new Single[50];
            UAngle = new Single[50];
            IAngle = new Single[50];
            UIAngle = new Single[50];
            P = new Single[50];
            Q = new Single[50];
        }

        public Single[] UAmp {
            get;
            set;
        }

        public Single[] IAmp {
            get;
            set;
        }

        public Single[] UAngle {
            get;
            set;
        }

        public Single[] IAngle {
            get;
            set;
        }

        public Single[] UIAngle {
            get;
            set;
        }

        public Single[] P {
            get;
            set;
        }

        public Single[] Q {
            get;
            set;
        }

        public void SetFromFrameValuesUrms(Byte[] LHarmonicFrame) {
            var ms = new MemoryStream();
            var mr = new BinaryReader(ms);
            var mw = new BinaryWriter(ms);
            // A frame shorter than 1400 bytes makes Write throw, and bytes past 1400 are ignored.
            mw.Write(LHarmonicFrame, 0, 1400);
            ms.Position = 0;
            // Block offsets: UAmp 0–199, IAmp 200–399, UAngle 400–599, IAngle 600–799, UIAngle
            // 800–999, P 1000–1199, Q 1200–1399.
            for (Int32 i = 0; i < 50; i++) {
                UAmp[i] = mr.ReadSingle();
            }
            for (Int32 i = 0; i < 50; i++) {
                IAmp[i] = mr.ReadSingle();
            }
            for (Int32 i = 0; i < 50; i++) {
                UAngle[i] = mr.ReadSingle();
            }
            for (Int32 i = 0; i < 50; i++) {
                IAngle[i] = mr.ReadSingle();
            }
            for (Int32 i = 0; i < 50; i++) {
                UIAngle[i] = mr.ReadSingle();
            }
            for (Int32 i = 0; i < 50; i++) {
                P[i] = mr.ReadSingle();
            }
            for (Int32 i = 0; i < 50; i++) {
                Q[i] = mr.ReadSingle();
            }
        }
    }
}
