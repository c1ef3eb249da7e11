/*
 * Builds the command frames sent to the device. Each frame starts with a two-letter ASCII command
 * (three letters for calibration entry), follows with fixed parameter bytes and ends with zero
 * bytes. The array goes to StandardCrcHelper.AppendCrc and is then returned as the same object, so
 * anything AppendCrc adds must fit inside the fixed-length array.
 */
using System;
using Telbetor.Devices.Communication;
using Telbetor.Security;


namespace Telbetor.Devices.Products.Major.PQM.PQM701 {
    public class PQM701FrameBuilder : DeviceCommunicationFrameBuilder {

        internal Byte[] CreateIdentificationFrame() {
            var result = new byte[] { (byte)'O', (byte)'V', 0, 0 };
            StandardCrcHelper.AppendCrc(result);
            return result;
        }

        internal Byte[] CreateOdType0Frame(byte MeasureNumber) {
            // The measurement number sits at offset 4 after two zero bytes, while the type-1 frame
            // below puts a 1 at offset 2 and the number at offset 3.
            var result = new byte[] { (byte)'O', (byte)'d', 0, 0, MeasureNumber, 0, 0 };
            StandardCrcHelper.AppendCrc(result);
            return result;
        }

        internal Byte[] CreateOdType1TypeFrame(byte MeasureNumber, byte MeasureType) {
            var result = new byte[] { (byte)'O', (byte)'d', 1, MeasureNumber, MeasureType, 0, 0 };
            StandardCrcHelper.AppendCrc(result);
            return result;
        }

        internal Byte[] CreateAuthorisationFrame(Int32 PIN) {
            // The PIN is sent as three ASCII digits: 472 becomes '4','7','2', and values below 100
            // get leading zeros, so 7 becomes '0','0','7'.
            var result = new byte[]{
                    (byte)'Z',
                    (byte)'A',
                    (byte)(PIN / 100 + '0'),
                    (byte)((PIN / 10) % 10 + '0'), 
                    (byte)(PIN % 10 + '0'),
                    0,0
                };
            StandardCrcHelper.AppendCrc(result);
            return result;
        }

        internal Byte[] CreateLoadCoefficientsFrame() {
            var result = new byte[] { (byte)'O', (byte)'C', 0, 0 };
            StandardCrcHelper.AppendCrc(result);
            return result;
        }

        internal Byte[] CreateWriteCoefficientsFrame(Byte[] Coefficients) {
            // Length is 2 command bytes plus the coefficients plus 2 trailing zero bytes; 10
            // coefficients give a 14-byte frame with data at offsets 2–11.
            var result = new byte[4 + Coefficients.Length];
            result[0] = (byte)'Z';
            result[1] = (byte)'C';
            for (Int32 i = 0; i < Coefficients.Length; i++) {
                result[i + 2] = Coefficients[i];
            }
            StandardCrcHelper.AppendCrc(result);
            return result;
        }

        internal Byte[] CreateLoadConfigurationPointFrame(Byte NumberConfigurationPoint) {
            var result = new byte[] { (byte)'O', (byte)'K', NumberConfigurationPoint, 0, 0 };
            StandardCrcHelper.AppendCrc(result);
            return result;
        }

        internal Byte[] CreateSaveConfigurationPointFrame(Byte[] ConfigurationPointFrame) {
            // 992 = 2 command bytes + a 988-byte configuration frame + 2 trailing bytes, matching
            // the length ChangeFrame returns; a frame longer than 990 bytes makes CopyTo throw.
            var result = new byte[992];
            result[0] = (byte)'Z';
            result[1] = (byte)'K';
            ConfigurationPointFrame.CopyTo(result, 2);
            StandardCrcHelper.AppendCrc(result);
            return result;
        }

        internal Byte[] CreateCloseConnectionFrame() {
            var result = new byte[] { (byte)'Z', (byte)'L', 0, 0 ,0};
            StandardCrcHelper.AppendCrc(result);
            return result;
        }

        internal Byte[] CreateStartStopLoggingFrame(Byte ConfigurationPoint, Byte Action) {
            // The configuration point number goes at offset 2 and the Action byte at offset 3.
            var result = new byte[] { (byte)'Z', (byte)'W', ConfigurationPoint, Action, 0, 0 };
            StandardCrcHelper.AppendCrc(result);
            return result;
        }

        internal Byte[] CreateEnterCalibrationFrame() {
            // 'L' is 0x4C, so CreateSetCalibrationChannelFrame(0x4C) yields the same five bytes as
            // this frame.
            var result = new byte[] { (byte)'C', (byte)'A',(byte)'L',0,0 };
            StandardCrcHelper.AppendCrc(result);
            return result;
        }

        internal Byte[] CreateSetCalibrationChannelFrame(Byte calibrationChannel) {
            var result = new byte[] { (byte)'C', (byte)'A', calibrationChannel, 0, 0 };
            StandardCrcHelper.AppendCrc(result);
            return result;
        }

        internal Byte[] CreateMeasureCalibrationParameterFrame(Byte measureChannel) {
            // Same layout as CreateSetCalibrationChannelFrame; for an equal argument the two
            // methods return identical bytes.
            var result = new byte[] { (byte)'C', (byte)'A', measureChannel, 0, 0 };
            StandardCrcHelper.AppendCrc(result);
            return result;
        }
        
        internal Byte[] CreateCheckPqmStateFrame() {
            var result = new byte[] { (byte)'O', (byte)'S', 0, 0 };
            StandardCrcHelper.AppendCrc(result);
            return result;
        }
    }
}
