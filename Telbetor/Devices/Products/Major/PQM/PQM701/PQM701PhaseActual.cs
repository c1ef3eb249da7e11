/*
 * Decodes a 104-byte per-phase frame into sixteen read-only float values. SetFromFrameValues is
 * the only writer, so every property stays 0 until it is called. Reads are placed by explicit
 * offsets, which leaves bytes 4–7, 16–19, 32–55 and 96–103 unread.
 */
using System;
using System.IO;

namespace Telbetor.Devices.Products.Major.PQM.PQM701 {
    public class PQM701PhaseActual {
        public Single Urms {
            get;
            private set;
        }

        public Single Udc {
            get;
            private set;
        }

        public Single Irms {
            get;
            private set;
        }

        public Single P {
            get;
            private set;
        }

        public Single Q {
            get;
            private set;
        }

        public Single S {
            get;
            private set;
        }

        public Single PF {
            get;
            private set;
        }

        public Single CosinusFi {
            get;
            private set;
        }

        public Single TangensFi {
            get;
            private set;
        }

        public Single THDrVoltage {
            get;
            private set;
        }

        public Single THDfVoltage {
            get;
            private set;
        }

        public Single THDrCurrent {
            get;
            private set;
        }

        public Single THDfCurrent {
            get;
            private set;
        }

        public Single K {
            get;
            private set;
        }

        public Single KU {
            get;
            private set;
        }

        public Single KI {
            get;
            private set;
        }

        public void SetFromFrameValues(Byte[] PhaseFrame) {
            var ms = new MemoryStream();
            var mr = new BinaryReader(ms);
            var mw = new BinaryWriter(ms);
            // Only the first 104 bytes are copied; a shorter frame makes Write throw.
            mw.Write(PhaseFrame, 0, 104);
            ms.Position = 0;
            this.Urms = mr.ReadSingle();
            // Jumps over bytes 4–7, so Udc is read at offset 8 and Irms follows at 12.
            ms.Position = 8;
            this.Udc = mr.ReadSingle();
            this.Irms = mr.ReadSingle();
            // Skips bytes 16–19, so P, Q and S come from offsets 20, 24 and 28.
            ms.Position = 20;
            this.P = mr.ReadSingle();
            this.Q = mr.ReadSingle();
            this.S = mr.ReadSingle();
            // Skips bytes 32–55; the ten remaining values run one after another from 56 to 95,
            // with KI last at 92.
            ms.Position = 56;
            this.PF = mr.ReadSingle();
            this.CosinusFi = mr.ReadSingle();
            this.TangensFi = mr.ReadSingle();
            this.THDrVoltage = mr.ReadSingle();
            this.THDfVoltage = mr.ReadSingle();
            this.THDrCurrent = mr.ReadSingle();
            this.THDfCurrent = mr.ReadSingle();
            this.K = mr.ReadSingle();
            this.KU = mr.ReadSingle();
            this.KI = mr.ReadSingle();
        }
    }
}
