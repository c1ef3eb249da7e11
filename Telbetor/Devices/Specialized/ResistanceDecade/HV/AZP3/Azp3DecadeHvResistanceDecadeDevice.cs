/*
 * Registers the AZP3 high-voltage decade as a cross device. It reports its name and takes its port
 * list from the serial controller. It wraps each relay number in its own result-port object and
 * names the serial controller as its only controller type. The frame builder subclass supplies the
 * module address used for its frames.
 */
using System.Collections.ObjectModel;
using Telbetor.Devices.CrossDevice;
using Telbetor.Devices.CrossDevice.Containers;
using Telbetor.Devices.CrossDevice.Enums;
using Telbetor.IO;

namespace Telbetor.Devices.Specialized.ResistanceDecade.HV.AZP3 {
    public class Azp3DecadeHvDevice : CrossDevice.CrossDevice {
        public override string Name {
            get { 
                return "Azp3DecadeHvDevice";
            }
        }

        public override Array PortValuesArray => Azp3DecadeHvSerialController.GetAllPorts;

        public override ResultParametersPort ResultPortConverter(int relayNumber) {
            return new Azp3DecadeHvResultParametersPort(relayNumber);
        }

        protected override Collection<Type> ProduceControllers() {
            return [typeof(Azp3DecadeHvSerialController)];
        }
    }

    public class Azp3DecadeHvFrameBuilder : CrossFrameBuilder {
        public override ModulesAdresses ModuleAddress => ModulesAdresses.Azp3DecadeHv;
    }
}
