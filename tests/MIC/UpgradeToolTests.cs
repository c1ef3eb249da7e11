using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using SerialPortDeviceUpgradeToolTemplate;
using SerialPortDeviceUpgradeToolTemplate.Container;
using Stubs.Devices;
using Stubs.Devices.MIC;
using Telbetor.Devices;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Major.MIC.MICRS2.ChargerUsbBoard;
using Telbetor.Devices.Products.Major.MIC.MICRSX.MICRS2;
using Telbetor.Devices.Products.Major.MIC.MICRSX.MICRS2.MeasBoard;
using Xunit;

namespace Telbetor.Tests.MIC
{
    [CollectionDefinition(nameof(UpgradeToolTests), DisableParallelization = true)]
    public class UpgradeToolCollection
    {
    }

    /// <summary>
    /// The upgrade tool (made as Program.Main makes it) upgrading a MIC-RS2 stand-in plugged in as a
    /// USB serial port (/dev/ttyUSB*, where auto-detection looks); its message boxes are read and
    /// closed as they open. The two tests share the port list, so they stay in one class (run one
    /// after the other), alone (they pump a message loop). Flashing both boards takes about 14
    /// minutes (the program waits 150 ms before each frame), so that test is left out of CI's run.
    /// </summary>
    [Collection(nameof(UpgradeToolTests))]
    public class UpgradeToolTests
    {
        /// <summary>
        /// The Start handler's steps on the form's own methods, except the flashing: the handler reads
        /// the Firmware folder beside the running exe (here the test host's), so the test makes the same
        /// call, UpdateProcess, on a folder of its own, in the form's background runner.
        /// </summary>
        [Fact]
        [Trait("Category", "Long")]
        public void StartFindsTheMeterOnAUsbPortFlashesItAndSeesItRestart()
        {
            var port = "/dev/ttyUSB" + (40 + Environment.TickCount % 50);
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "mic-fw-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                using (var line = new PtyPair(port))
                using (var meter = new Micrs2Meter())
                {
                    meter.Start(line.PortB);
                    var charger = new byte[Micrs2Meter.ChargerProgramSize];
                    new Random(7).NextBytes(charger);
                    var program = WriteFirmware(folder, charger);

                    var run = RunOnForm(tool =>
                    {
                        var device = (MICRS2)tool.Device;
                        bool found = false, bootloader = false;
                        DeviceDiscoveryResult before = null, after = null;
                        tool.OrderExecutorWithoutPortSet(() => found = tool.Detect());
                        tool.OrderExecutor(() => before = tool.Test());
                        tool.OrderExecutor(() => bootloader = device.CheckBootloaderMode());
                        tool.OrderExecutor(() => tool.RunWithProgress(w => { device.UpdateProcess(folder); return null; }, "Flashing..."));
                        var check = device.CheckCommunicationAfterUpgrade();
                        tool.OrderExecutorWithoutPortSet(() => after = tool.AfterUpdate(device.GetTimeToStartAfterUpdate()));
                        return string.Join("|", found, before.DeviceName, before.SoftwareVersion, bootloader, check, after.DeviceName, after.SerialNumber, after.SoftwareVersion);
                    });

                    Assert.Empty(run.Boxes);
                    Assert.Equal("True|MIC-RS2|0.9.5|True|True|MIC-RS2|AB1234|1.0.0", run.Result);
                    Assert.Equal(program, meter.Program);
                    Assert.Equal(charger, meter.ChargerProgram);
                    Assert.Contains(run.Progress, p => p > 10 && p < 50);
                    Assert.Contains(run.Progress, p => p > 50 && p < 100);
                }
            }
            finally
            {
                File.Delete(port);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void StartWithNoMeterOnAnyPortSaysNotFound()
        {
            var run = RunOnForm(tool =>
            {
                tool.Start();
                return tool.Controls.OfType<StatusStrip>().Single().Items[0].Text;
            });

            Assert.Equal(new[] { "Error: No response from device." }, run.Boxes);
            Assert.Equal("Device not found", run.Result);
        }

        /// <summary>
        /// Writes the two files of the Firmware folder: the measuring board's program (TI-TXT, made
        /// into the .hex the meter takes by the product's own DecodeFile) and the charger board's image.
        /// Returns the measuring board's program area as it must end up in the meter.
        /// </summary>
        private static byte[] WriteFirmware(string folder, byte[] charger)
        {
            var expected = new byte[Micrs2Meter.ProgramSize];
            var code = new byte[] { 0x0C, 0x94, 0x34, 0x00, 0x0C, 0x94, 0x51, 0x00 };
            var identity = Encoding.ASCII.GetBytes("MIC-RS2 1.0.0B1\0MICRS2");
            code.CopyTo(expected, 0);
            for (var i = code.Length; i < 0x80; i++)
            {
                expected[i] = 0xFF;
            }
            identity.CopyTo(expected, 0x80);
            var plain = Path.Combine(folder, "mb.txt");
            File.WriteAllText(plain, "@3100\n" + Hex(code) + "\n@3180\n" + Hex(identity) + "\nq\n");
            var hex = Path.Combine(folder, new MICRS2MeasBoard().GetFirmwareFileName(string.Empty));
            using (var input = File.OpenRead(plain))
            {
                new PAT86Upgrade(new MICRS2MeasBoard()).DecodeFile(input, ref hex);
            }
            File.Delete(plain);
            File.WriteAllBytes(Path.Combine(folder, new MICRS2ChargerUsbBoard().GetFirmwareFileName(string.Empty)), charger);
            return expected;
        }

        private static string Hex(byte[] bytes) => string.Join(" ", bytes.Select(b => b.ToString("X2")));

        private sealed class Run
        {
            public readonly List<string> Boxes = new List<string>();
            public readonly List<int> Progress = new List<int>();
            public string Result;
        }

        /// <summary>
        /// Runs the steps on the tool made as Program.Main makes it, on a UI thread of its own; every
        /// 100 ms a timer notes the meter's upgrade progress (what the form shows on its bar) and
        /// closes an open message box, noting its caption and text.
        /// </summary>
        private static Run RunOnForm(Func<Tool, string> steps)
        {
            var run = new Run();
            Exception failure = null;
            var ui = new Thread(() =>
            {
                try
                {
                    // As Application.Run does for the tool: the background runner's progress and
                    // completion then come back on this thread.
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    var device = new MICRS2();
                    using (var tool = new Tool(new UpgradeContainer(device, device.Name, "1.0.0", new Bitmap(8, 8), SystemIcons.Application)))
                    using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
                    {
                        timer.Tick += (s, e) =>
                        {
                            run.Progress.Add((int)device.UpdateProgress);
                            foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                            {
                                var text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                                run.Boxes.Add(box.Text + ": " + text);
                                box.Close();
                            }
                        };
                        timer.Start();
                        run.Result = steps(tool);
                    }
                }
                catch (Exception e)
                {
                    failure = e;
                }
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(TimeSpan.FromMinutes(40)), "the steps did not finish");
            Assert.Null(failure);
            return run;
        }

        private sealed class Tool : UpgradeMultideviceTemplateForm<MICRS2SerialController, MICRSXSerialPortCommunication<MICRSXFrameBuilder>, MICRSXFrameBuilder>
        {
            public Tool(UpgradeContainer container)
                : base(container)
            {
                CreateHandle();
            }

            public void Start() => ButtonGoButton_Click(this, EventArgs.Empty);

            public bool Detect() => AutoDetectMeter();

            public DeviceDiscoveryResult Test() => TestConnection();

            public DeviceDiscoveryResult AfterUpdate(int seconds) => TestMeterAfterUpdate(seconds);
        }
    }
}
