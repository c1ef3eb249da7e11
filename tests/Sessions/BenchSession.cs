using System.Collections.ObjectModel;
using NationalInstruments.VisaNS;
using Stubs.Devices.Sessions;
using Telbetor.CommonPrototypes;
using Telbetor.Devices;
using Telbetor.Devices.Specialized.Calibrator;
using Telbetor.Devices.Specialized.Calibrator.Fluke5502A;
using Telbetor.Devices.Specialized.Multimeter;
using Telbetor.Devices.Specialized.Multimeter.Rigol;
using Telbetor.SF.Specialized;

namespace Telbetor.Tests.Sessions
{
    /// <summary>
    /// A calibration session with a calibrator and a multimeter, and the bench they stand on: the
    /// Fluke 5502A stand-in on a socat line and the Rigol stand-in on the VISA bus, its input wired
    /// to the calibrator's output.
    /// </summary>
    [Telbetor.ComponentModel.ComponentDataStoragePlace("BenchSession")]
    internal sealed class BenchSession : CommonSession<ProductSessionSettings>, IDisposable
    {
        private readonly Bench<Fluke5502A> m_Line = new Bench<Fluke5502A>(new Fluke5502A());

        public BenchSession()
        {
            Multimeter = new RigolDm3068(Calibrator);
            Resource = "USB0::0x1AB1::0x0C94::" + Guid.NewGuid().ToString("N").Substring(0, 12) + "::INSTR";
            VisaBus.Connect(Resource, Multimeter.Respond);
        }

        public Fluke5502A Calibrator => m_Line.Meter;

        public RigolDm3068 Multimeter { get; }

        public string Resource { get; }

        public string CalibratorPort => m_Line.Port;

        public CalibratorDevice CalibratorDevice => (CalibratorDevice)Devices[0];

        public MultimeterDevice MultimeterDevice => (MultimeterDevice)Devices[1];

        /// <summary> Creates the settings and devices, as the program does before Prepare. </summary>
        public BenchSession Create()
        {
            CreateSettings();
            PrepareSettingsInitializationParameters();
            return this;
        }

        /// <summary> Chooses the bench instruments in the devices' settings, as the settings editor does. </summary>
        public (Fluke5502ASerialController, RigolSerialController) ChooseBench(string calibratorPort = null)
        {
            CalibratorDevice.DeviceSettings.ControllerUniqueIdentifier = CalibratorDevice.GetControllerIdentifier(typeof(Fluke5502ASerialController));
            ((SerialPortDeviceControllerSettings)CalibratorDevice.Controller.ControllerSettings).PortName = calibratorPort ?? CalibratorPort;
            MultimeterDevice.DeviceSettings.ControllerUniqueIdentifier = MultimeterDevice.GetControllerIdentifier(typeof(RigolSerialController));
            ((VisaControllerSettings)MultimeterDevice.Controller.ControllerSettings).VisaIdentityPath = Resource;
            return ((Fluke5502ASerialController)CalibratorDevice.Controller, (RigolSerialController)MultimeterDevice.Controller);
        }

        protected override Collection<ControlledDevice> CreateDevicesCollection() =>
            new Collection<ControlledDevice> { new CalibratorDevice(), new MultimeterDevice() };

        public void Dispose()
        {
            foreach (var device in Devices ?? new Collection<ControlledDevice>())
            {
                device.Controller?.CloseAccess(null);
            }
            VisaBus.Disconnect(Resource);
            m_Line.Dispose();
        }
    }
}
