/*
 * Declares the MPU-1 product, which uses MPU1SerialController for communication, reports its
 * EEPROM family product id as its system id and passes uncertainty requests to
 * UncertaintyOfMeasurement.UncertaintyMPU1.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices.Products.Major.Others.MPU1
{
    [ComponentDataStoragePlace(nameof(MPU1))]
    public class MPU1:Product<MPU1SerialController>, IUncertaintyOfMeasurement
    {
		public override int DeviceSystemId { get { return (int)Communication.Eeprom.Families.ProductIdEnum.MPU1; } }
		public override string Name { get { return "MPU-1"; } }
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            return UncertaintyOfMeasurement.UncertaintyMPU1(measurmentValue, measurementFunction);
        }


    }
}
