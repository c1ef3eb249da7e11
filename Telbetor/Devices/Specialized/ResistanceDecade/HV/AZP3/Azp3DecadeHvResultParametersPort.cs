/*
 * Describes one output port of the AZP3 high-voltage decade for the cross-device port layer. A
 * port can be given as a raw number, as a Ports value or as a resistor step. Every constructor
 * ends in SetPortParameters, which fills the address, port number, name and index. The resistor
 * constructor ties each of the 21 resistance steps to its relay port, so the controller can switch
 * a step by building a port from the resistor alone.
 */
using Telbetor.Devices.CrossDevice.Containers;
using Telbetor.Devices.Specialized.ResistanceDecade.HV.AZP3.Enums;
using Telbetor.Utilities;

namespace Telbetor.Devices.Specialized.ResistanceDecade.HV.AZP3
{
    public class Azp3DecadeHvResultParametersPort : ResultParametersPort
    {
        /// <summary>
        /// Конструктор порта
        /// </summary>
        public Azp3DecadeHvResultParametersPort(int port)
        {
            // Any int can be cast to Ports; SetPortParameters rejects undefined values afterwards.
            SetPortParameters((Ports)port);
        }

        /// <summary>
        /// Конструктор порта
        /// </summary>
        public Azp3DecadeHvResultParametersPort(Ports port)
        {
            SetPortParameters(port);
        }

        /// <summary>
        /// Конструктор порта
        /// </summary>
        /// <param name="resistor">Идентификатор резистора</param>
        public Azp3DecadeHvResultParametersPort(Resistors resistor)
        {
            Ports port;
            // Steps map in ascending value order to D_K1 through D_K21; for example, Hv_400kOhm
            // maps to D_K4.
            switch (resistor)
            {
                case Resistors.Hv_50kOhm:
                    port = Ports.D_K1;
                    break;

                case Resistors.Hv_100kOhm:
                    port = Ports.D_K2;
                    break;

                case Resistors.Hv_200kOhm:
                    port = Ports.D_K3;
                    break;

                case Resistors.Hv_400kOhm:
                    port = Ports.D_K4;
                    break;

                case Resistors.Hv_800kOhm:
                    port = Ports.D_K5;
                    break;

                case Resistors.Hv_1M5Ohm:
                    port = Ports.D_K6;
                    break;

                case Resistors.Hv_3MOhm:
                    port = Ports.D_K7;
                    break;

                case Resistors.Hv_6MOhm:
                    port = Ports.D_K8;
                    break;

                case Resistors.Hv_10MOhm:
                    port = Ports.D_K9;
                    break;

                case Resistors.Hv_20MOhm:
                    port = Ports.D_K10;
                    break;

                case Resistors.Hv_40MOhm:
                    port = Ports.D_K11;
                    break;

                case Resistors.Hv_75MOhm:
                    port = Ports.D_K12;
                    break;

                case Resistors.Hv_150MOhm:
                    port = Ports.D_K13;
                    break;

                case Resistors.Hv_300MOhm:
                    port = Ports.D_K14;
                    break;

                case Resistors.Hv_500MOhm:
                    port = Ports.D_K15;
                    break;

                case Resistors.Hv_1GOhm:
                    port = Ports.D_K16;
                    break;

                case Resistors.Hv_2GOhm:
                    port = Ports.D_K17;
                    break;

                case Resistors.Hv_4GOhm:
                    port = Ports.D_K18;
                    break;

                case Resistors.Hv_8GOhm:
                    port = Ports.D_K19;
                    break;

                case Resistors.Hv_15GOhm:
                    port = Ports.D_K20;
                    break;

                case Resistors.Hv_40GOhm:
                    port = Ports.D_K21;
                    break;

                default:
                    // A Resistors value with no case here, including an undefined cast, cannot
                    // become a port.
                    throw new System.ArgumentOutOfRangeException();
            }


            SetPortParameters(port);
        }


        /// <summary>
        /// Установить параметрпы для порта
        /// </summary>
        /// <param name="port">порт</param>
        private void SetPortParameters(Ports port)
        {
            // Every port built here is writable and addressed to AddressProccesorSteering.
            ReadOnlyValue = false;
            Address = AddressProccesorSteering;
            // Undefined numbers, which the int constructor lets through, throw
            // NotImplementedException instead of producing a port.
            if (!System.Enum.IsDefined(typeof(Ports), port))
            {
                throw new System.NotImplementedException();
            }

            // The same enum value serves as the byte port number and as the int Number, and its
            // member name becomes Name, so D_K4 gives "D_K4".
            NumberOfPort = (byte)port;
            Name = port.ToString();
            Number = (int)port;
        }

    }
}
