/*
 * Tests of the device model check how a controlled device switches its active controller through
 * the unique name in its settings, raises a change event on each switch, and shares one controller
 * settings object with that controller. Other tests cover how the settings collection and the type
 * converters shape the property grid, and how attributes and resources name components, device
 * types and session open times. Further tests cover how a device's uncertainty comes from its
 * chosen controller's table. The last two drive a controller through a VISA bus stub and collect
 * failures as operator messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using NationalInstruments.VisaNS;
using Stubs.Devices.Devices;
using Telbetor.Devices;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Specialized.Multimeter;
using Telbetor.Devices.Specialized.Multimeter.Fluke8845A;
using Telbetor.Devices.Specialized.Multimeter.Keysight3458;
using Telbetor.Devices.Specialized.Multimeter.Manual;
using Telbetor.Devices.Specialized.ResistanceDecade.HV;
using Telbetor.Devices.Specialized.ResistanceDecade.HV.Srp;
using Telbetor.Devices.Specialized.SignalTower;
using Telbetor.Devices.Specialized.SignalTower.ASS1;
using Telbetor.Devices.Specialized.SignalTower.None;
using Telbetor.Devices.Specialized.Testers.TesterPx;
using Telbetor.Devices.Products.Major.Others.AKUTESTER1;
using Telbetor.Devices.Products.Major.PVM.PVM1530.MeasBoard;
using Telbetor.SF;
using Xunit;

namespace Telbetor.Tests.Devices
{
    /// <summary>
    /// The device model as the sessions use it: a controlled device, its interchangeable
    /// controllers (manual, HID, VISA, serial) and their settings in the property grid.
    /// </summary>
    [Collection("Devices")]
    public class DeviceModelTests
    {
        /// <summary>
        /// Selects a controller by writing the name the device gives for that type into
        /// ControllerUniqueName; the tests rely on that setter alone to swap device.Controller.
        /// </summary>
        private static void Choose<TController>(ControlledDevice device) =>
            device.DeviceSettings.ControllerUniqueName = device.GetControllerName(typeof(TController));

        [Fact]
        public void DeviceSwitchesBetweenItsControllersAndSharesTheirSettings()
        {
            var multimeter = new MultimeterDevice("DMM 1");
            var changes = new List<DeviceController>();
            // Records the controller current at each change event, so the list ends up as the
            // ordered sequence of controllers the device went through.
            multimeter.DeviceControllerChanged += (sender, e) => changes.Add(multimeter.Controller);

            // SetDefault picks the manual controller, and that switch already raises the event, so
            // it is the first entry checked below.
            multimeter.DeviceSettings.SetDefault();
            Assert.IsType<ManualMeasurementsController>(multimeter.Controller);
            Choose<Fluke8845ASerialController>(multimeter);
            var fluke = Assert.IsType<Fluke8845ASerialController>(multimeter.Controller);
            // An empty port name makes ValidateSettings report the missing serial port.
            fluke.ControllerSettings.PortName = string.Empty;

            Assert.Same(multimeter, fluke.Device);
            // The same instance, so an edit made through the controller or through the device
            // settings is seen by both.
            Assert.Same(fluke.ControllerSettings, multimeter.DeviceSettings.ControllerSettings);
            Assert.Equal(multimeter.GetControllerName(typeof(Fluke8845ASerialController)), multimeter.DeviceSettings.ControllerUniqueName);
            // Exactly two events: one from SetDefault and one from Choose.
            Assert.Equal(new[] { typeof(ManualMeasurementsController), typeof(Fluke8845ASerialController) }, changes.Select(c => c.GetType()));
            // The validation text has the form "device name : [controller name] - message".
            Assert.Equal($"DMM 1 : [{multimeter.GetControllerName(fluke.GetType())}] - {Telbetor.Devices.Properties.Resources.M_NoSerialPortSelected}", multimeter.ValidateSettings());
            Assert.Equal(-1, multimeter.GetControllerIndex("no such controller"));
            // An unknown name has index -1, and setting it falls back to the first accessible
            // controller rather than leaving the device without one.
            multimeter.DeviceSettings.ControllerUniqueName = "no such controller";
            Assert.IsType(multimeter.AccessibleControllers[0], multimeter.Controller);
        }

        [Fact]
        public void ComponentWithAShortTypeNameIsNamedFromTheResources()
        {
            // The type's own name is not what is returned; the resource entry gives the display
            // name.
            Assert.Equal("ERP-1", Telbetor.ComponentModel.ComponentDescriptionAttribute.GetComponentName(typeof(Telbetor.Devices.Products.Major.Others.ERP1.ERP1)));
        }

        [Fact]
        public void ComponentMissingFromTheResourcesIsNamedByItsIdentifier()
        {
            // With no resource entry, the returned name is the resource key itself, built from the
            // type name.
            Assert.Equal("CID_ManualLoopResistanceDecadeController", Telbetor.ComponentModel.ComponentDescriptionAttribute.GetComponentName(typeof(Telbetor.Devices.Specialized.ResistanceDecade.Loop.Manual.ManualLoopResistanceDecadeController)));
        }

        /// <summary>
        /// Device C is always NotDefined, so it appears only when no controller asks for
        /// HideOthers; a NeverHide device stays visible even then, as in case three, which shows
        /// A,B.
        /// </summary>
        [Theory]
        [InlineData(ControllerVisibleSettingsTypes.NotDefined, ControllerVisibleSettingsTypes.NeverHide, "A,B,C")]
        [InlineData(ControllerVisibleSettingsTypes.HideOthers, ControllerVisibleSettingsTypes.NotDefined, "A")]
        [InlineData(ControllerVisibleSettingsTypes.HideOthers, ControllerVisibleSettingsTypes.NeverHide, "A,B")]
        [InlineData(ControllerVisibleSettingsTypes.NotDefined, ControllerVisibleSettingsTypes.HideOthers, "B")]
        public void SettingsCollectionHidesOtherDevicesWhenAControllerAsks(ControllerVisibleSettingsTypes first, ControllerVisibleSettingsTypes second, string shown)
        {
            var collection = new ControlledDevicesSettingsCollection();
            foreach (var (name, visible) in new[] { ("A", first), ("B", second), ("C", ControllerVisibleSettingsTypes.NotDefined) })
            {
                var device = new MultimeterDevice(name);
                device.DeviceSettings.SetDefault();
                device.Controller.ControllerVisibleSettingsType = visible;
                collection.Add(device.DeviceSettings);
            }

            // One property descriptor per shown device, in insertion order, named after the
            // device.
            var properties = collection.GetProperties().Cast<PropertyDescriptor>().ToList();

            Assert.Equal(shown, string.Join(",", properties.Select(p => p.DisplayName)));
            // GetValue ignores its component argument and returns the device's own settings, so
            // null is enough here.
            Assert.Equal(shown, string.Join(",", properties.Select(p => ((ControlledDeviceSettings)p.GetValue(null)).Device.Name)));
            // Hiding only filters the grid properties; the collection still holds all three
            // settings.
            Assert.Equal("A,B,C", string.Join(",", collection.Cast<ControlledDeviceSettings>().Select(s => s.Device.Name)));
            // The collection node shows no text in the grid.
            Assert.Equal(string.Empty, new ControlledDevicesSettingsCollectionConverter().ConvertToString(collection));
        }

        /// <summary>
        /// Minimal descriptor context: only Instance carries data, which the converters use to
        /// reach the device settings; the other members return null or do nothing.
        /// </summary>
        private sealed class Context : ITypeDescriptorContext
        {
            public object Instance { get; set; }
            public IContainer Container => null;
            public PropertyDescriptor PropertyDescriptor => null;
            /// <summary>
            /// Returning true lets any requested change go ahead.
            /// </summary>
            public bool OnComponentChanging() => true;
            public void OnComponentChanged() { }
            public object GetService(Type serviceType) => null;
        }

        [Fact]
        public void ConvertersOfferTheControllersAndShowNodesWithoutText()
        {
            var multimeter = new MultimeterDevice("DMM 1");
            multimeter.DeviceSettings.SetDefault();
            var context = new Context { Instance = multimeter.DeviceSettings };
            // Converters are taken from the property descriptors, so they are the ones the grid
            // would use for these two properties.
            var names = TypeDescriptor.GetProperties(multimeter.DeviceSettings)[nameof(ControlledDeviceSettings.ControllerUniqueName)].Converter;
            var controllerSettings = TypeDescriptor.GetProperties(multimeter.DeviceSettings)[nameof(ControlledDeviceSettings.ControllerSettings)].Converter;

            // The standard values are the accessible controllers' names, in the same order.
            Assert.Equal(multimeter.AccessibleControllers.Select(multimeter.GetControllerName), names.GetStandardValues(context).Cast<string>());
            // Exclusive values restrict the grid to a drop-down of those names, with no free text.
            Assert.True(names.GetStandardValuesExclusive(context));
            // Both the settings node and the controller settings node are expandable nodes shown
            // with empty text.
            Assert.Equal(string.Empty, TypeDescriptor.GetConverter(multimeter.DeviceSettings).ConvertToString(multimeter.DeviceSettings));
            Assert.Equal(string.Empty, controllerSettings.ConvertToString(multimeter.DeviceSettings.ControllerSettings));
            Assert.True(controllerSettings.GetPropertiesSupported(context));
        }

        /// <summary>
        /// The None tower controller exposes no settings properties, so ControllerSettings is left
        /// out; ASS1 has some, and they come after ControllerUniqueName.
        /// </summary>
        [Theory]
        [InlineData(typeof(NoneSignalTowerController), "ControllerUniqueName")]
        [InlineData(typeof(ASS1SerialController), "ControllerUniqueName,ControllerSettings")]
        public void SettingsGridShowsControllerSettingsLastAndOnlyWhenTheyHaveProperties(Type controller, string shown)
        {
            var tower = new SignalTowerDevice();
            tower.DeviceSettings.ControllerUniqueName = tower.GetControllerName(controller);

            // Only browsable properties are kept, and their order is the order the grid shows.
            var properties = TypeDescriptor.GetProperties(tower.DeviceSettings, new Attribute[] { BrowsableAttribute.Yes }).Cast<PropertyDescriptor>().Select(p => p.Name);

            Assert.Equal(shown, string.Join(",", properties));
        }

        /// <summary>
        /// DevicesSession opens at session preparation the controllers marked for the whole
        /// session (the names controllers give for it are aliases of that value).
        /// </summary>
        [Theory]
        [InlineData(typeof(AKUTESTER1SerialController), DeviceControllerOpenAccessTime.FullTimeJustAfterSessionPreparationTillTermination)]
        [InlineData(typeof(Keysight3458SerialController), DeviceControllerOpenAccessTime.FullTimeJustAfterSessionPreparationTillTermination)]
        [InlineData(typeof(TesterPxSerialController), DeviceControllerOpenAccessTime.JustForSessionWorkCycle)]
        [InlineData(typeof(PVM1530MeasBoardSerialController), DeviceControllerOpenAccessTime.None)]
        [InlineData(typeof(MultimeterDevice), DeviceControllerOpenAccessTime.None)]
        public void ControllersTellWhenTheSessionOpensThem(Type controller, DeviceControllerOpenAccessTime expected)
        {
            // A device type rather than a controller also yields None.
            Assert.Equal(expected, DeviceControllerOpenAccessTimeAttribute.GetOpenAccessTime(controller));
        }

        [Fact]
        public void DeviceTypeNumbersNameTheirKindInTheAskedLanguage()
        {
            // Kept to check that naming in the invariant culture leaves the resources' culture as
            // it was.
            var before = Telbetor.Devices.Properties.Resources.Culture;
            // Numbers 0 to 33 are asked for, giving 34 names.
            var names = Enumerable.Range(0, 34).Select(n => DeviceTypesConverter.DeviceTypeNameConverter((uint)n, CultureInfo.InvariantCulture)).ToList();

            Assert.Equal(Telbetor.Devices.Properties.Resources.C_Multimeter, names[(int)DeviceTypes.Multimeter]);
            Assert.Equal(Telbetor.Devices.Properties.Resources.C_LoopResistanceDecade, names[(int)DeviceTypes.LoopResistanceDecade]);
            // All 34 are distinct and none is empty or starts with a digit, so each number in that
            // span has a resource name.
            Assert.Equal(34, names.Distinct().Count());
            Assert.DoesNotContain(names, n => string.IsNullOrEmpty(n) || char.IsDigit(n[0]));
            // A number with no device type comes back as its digits.
            Assert.Equal("40", DeviceTypesConverter.DeviceTypeNameConverter(40, CultureInfo.InvariantCulture));
            Assert.Same(before, Telbetor.Devices.Properties.Resources.Culture);
        }

        [Fact]
        public void UncertaintyOfAReadingComesFromTheChosenInstrumentsTable()
        {
            var multimeter = new MultimeterDevice("DMM 1");
            Choose<Fluke8845ASerialController>(multimeter);

            // The table used is the Fluke one, chosen through the controller; a manual controller
            // would give other figures.
            var result = multimeter.Uncertainty(1.0, MeasurementFunction.MeasureVoltageDc);

            // 2 V range: 0.05 % of reading + 10 % of the 100 uV resolution.
            Assert.Equal((2.0, 100e-6), (result.Range, result.ResolutionOnRange));
            // Worked: 0.0005 × 1.0 + 0.1 × 100e-6 = 0.00051; SigmaWw is that over √3 and SigmaWx
            // is the resolution over 2√3.
            Assert.Equal(0.0005 + 0.00001, result.IntrinsicError, 12);
            Assert.Equal(0.00051 / Math.Sqrt(3), result.SigmaWw, 12);
            Assert.Equal(100e-6 / (2 * Math.Sqrt(3)), result.SigmaWx, 12);
        }

        [Fact]
        public void VisaMultimeterIsOpenedOnTheBusAndMeasures()
        {
            // Eight hex digits of a new Guid keep the resource name unique, so this stub cannot
            // clash with another entry on the shared bus.
            var resource = "USB0::0x1AB1::0x0C94::DM3O" + Guid.NewGuid().ToString("N").Substring(0, 8) + "::INSTR";
            // The stub answers with this identity string and with readings keyed by function.
            var meter = new ScpiMultimeter("Rigol Technologies,DM3068,DM3D123456789,01.01.00.01.10.00") { Readings = { ["DCV"] = 1.234567, ["2WR"] = 99.5 } };
            // Registers the stub's answer for the resource; the finally block removes it so later
            // tests in the collection do not find it.
            VisaBus.Connect(resource, meter.Answer);
            try
            {
                var multimeter = new MultimeterDevice("DMM 1");
                Choose<Keysight3458SerialController>(multimeter);
                var controller = (Keysight3458SerialController)multimeter.Controller;
                var ui = new Operator();
                controller.ControllerSettings.VisaIdentityPath = resource;

                // Once a path is set, validation returns an empty string.
                Assert.Equal(string.Empty, multimeter.ValidateSettings());
                // The path converter lists the resources connected on the bus.
                Assert.Contains(resource, new VisaIdentityPathConverter().GetStandardValues(null).Cast<string>());
                Assert.True(controller.OpenAccess(ui));
                Assert.True(controller.TestOpenedController().TestResult);
                Assert.Equal(1.234567, multimeter.Realizer.GetDCVoltage(), 9);
                Assert.Equal(99.5, multimeter.Realizer.GetResistance(), 9);
                Assert.True(controller.CloseAccess(ui));

                // Only two function selections were sent, in the order of the reads: DC voltage,
                // then resistance.
                Assert.Equal(new[] { ":FUNC:VOLT:DC", ":FUNC:RES" }, meter.Commands.Where(c => c.StartsWith(":FUNC:")));
                // A successful open, test, read and close leaves no operator message.
                Assert.Empty(ui.Messages);
            }
            finally
            {
                VisaBus.Disconnect(resource);
            }
        }

        [Fact]
        public void AbsentInstrumentIsReportedToTheOperator()
        {
            var multimeter = new MultimeterDevice("DMM 1");
            Choose<Keysight3458SerialController>(multimeter);
            var visa = (Keysight3458SerialController)multimeter.Controller;
            // This resource is never connected on the bus.
            visa.ControllerSettings.VisaIdentityPath = "USB0::0x1AB1::0x0C94::ABSENT::INSTR";
            var decade = new HVResistanceDecade();
            Choose<SrpHidController>(decade);
            var hid = (SrpHidController)decade.Controller;
            hid.ControllerSettings.HidIdentityPath = string.Empty;
            // Validation is taken while the HID path is still empty, so it ends with the no-HID
            // message.
            var validation = decade.ValidateSettings();
            hid.ControllerSettings.HidIdentityPath = "/dev/hidraw-absent";
            // A nonexistent HID path still applies, whereas the VISA controller's ApplySettings
            // fails below.
            Assert.True(hid.ApplySettings());
            var ui = new Operator();

            Assert.False(visa.ApplySettings());
            Assert.False(visa.OpenAccess(ui));
            Assert.False(hid.OpenAccess(ui));

            Assert.EndsWith(Telbetor.Devices.Properties.Resources.M_NoHidSelected, validation);
            // Three failed calls leave two messages: the first names the multimeter, its
            // controller and the absent path, and the second names the decade.
            Assert.Equal(2, ui.Messages.Count);
            Assert.StartsWith($"[DMM 1 - {multimeter.GetControllerName(visa.GetType())} ]: ", ui.Messages[0]);
            Assert.Contains("ABSENT", ui.Messages[0]);
            Assert.StartsWith($"[{decade.Name} - {decade.GetControllerName(hid.GetType())} ]: ", ui.Messages[1]);
        }
    }
}
