/*
 * Keeps the settings of a device session, showing every device's settings as one property-grid
 * field, and adds toolbar items to the settings editor for testing and autodetecting device
 * controller settings. DoSessionDependentPreviewPreparationWorks reads the session's devices,
 * finds those with a testable controller type and builds one test row and one detect row for each.
 * It also adds dropdowns and buttons to AdditionalToolStripItems. Click handlers run tests or
 * autodetection through BackgroundProcedureProgressForm, colour the matching rows with
 * PaintTestedItem and show a summary through InfoForm. DeviceControllerChanged keeps row texts and
 * enabled states in step when a device switches controller. Dispose releases the rows and toolbar
 * items built here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

using Telbetor.Devices;
using Telbetor.SF;
using Telbetor.SF.Properties;
using Telbetor.SF.UI.Forms;
using Telbetor.ComponentModel;


namespace Telbetor.SF
{
    /// <summary>
    /// Describes settings of a parameterized devices session.
    /// </summary>
    [RefreshPropertiesAttribute(RefreshProperties.All)]
    public class DevicesParameterizedSessionSettings : SessionSettings, IDisposable
    {
        #region Fields

            /// <summary>
            /// Devices that get rows in the per-device test and detect menus, in the order they
            /// were met; handlers turn a clicked row's position into a device by indexing this
            /// list.
            /// </summary>
            [XmlIgnore]
            [Browsable(false)]
            private readonly List<ControlledDevice> m_CheckableDevices;
            /// <summary>
            /// Toolbar button that runs autodetection for every device whose current controller
            /// supports it, one device after another within a single progress run.
            /// </summary>
            [XmlIgnore]
            [Browsable(false)]
            private readonly ToolStripButton m_DetectSettingsButton;
            /// <summary>
            /// One row per checkable device in the test dropdown; each row also carries a
            /// continuous-test sub-item.
            /// </summary>
            [XmlIgnore]
            [Browsable(false)]
            private readonly List<ToolStripMenuItem> m_TestItems;
            /// <summary>
            /// Dropdown that hosts the rows in m_TestItems once preparation has run.
            /// </summary>
            [XmlIgnore]
            [Browsable(false)]
            private readonly ToolStripDropDownButton m_TestSettingsButton;
            /// <summary>
            /// One row per checkable device in the single-device detect dropdown.
            /// </summary>
            [XmlIgnore]
            [Browsable(false)]
            private readonly List<ToolStripMenuItem> m_DetectItems;
            /// <summary>
            /// Dropdown that hosts the rows in m_DetectItems once preparation has run.
            /// </summary>
            [XmlIgnore]
            [Browsable(false)]
            private readonly ToolStripDropDownButton m_DetectSettingsItemsButton;
            /// <summary>
            /// Toolbar button that tests every device whose current controller is testable and
            /// reports all results in one message.
            /// </summary>
            [XmlIgnore]
            [Browsable(false)]
            private readonly ToolStripButton m_TestAllDeviceSettings;

        #endregion

        #region Properties

            /// <summary>
            /// Gets or sets collection of functionality atyibutes 
            /// of all control devices in current session in one "field".
            /// </summary>
            [XmlIgnore]
            [TypeConverter(typeof(ControlledDevicesSettingsCollectionConverter))]
            [GlobalizedPropertyAttribute("C_DevicesFunctionalitySettings", "C_DevicesFunctionalitySettingsDesc", "C_CategoryDevices")]
            [RefreshPropertiesAttribute(RefreshProperties.All)]
            public ControlledDevicesSettingsCollection DevicesFunctionalitySettings
            {
                get
                {                    
                    // Builds a new collection on every read, so adding to the result does not add
                    // devices; only assigning the property writes back.
                    ControlledDevicesSettingsCollection collection = new ControlledDevicesSettingsCollection();
                    // The order follows Session.Devices, which the setter below and the session's
                    // ApplySettings depend on when they match entries by index.
                    foreach (ControlledDevice device in Session.Devices)
                        collection.Add(device.DeviceSettings);
                    return collection;
                }

                set
                {
                    // Assigns by position, so value must hold at least as many entries as
                    // Session.Devices, in the same order.
                    for (int index = 0; index < Session.Devices.Count; index++)
                    {
                        // Entries in value beyond Session.Devices.Count are ignored; an entry may
                        // be reused by reference rather than copied.
                        Session.Devices[index].DeviceSettings = value[index];
                    }                                          
                }
            }

            /// <summary>
            /// Gets the session that owns current setting.
            /// </summary>
            [Browsable(false)]
            [XmlIgnore]
            public new DevicesSession Session
            {
                get
                {
                    // Null when the owning session is not a DevicesSession, in which case the
                    // getter above throws.
                    return base.Session as DevicesSession;
                }
            }

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public DevicesParameterizedSessionSettings()
            : base()
        {
            // The lists and toolbar items exist from construction, so Dispose and
            // UpdateCultureSpecificResources can use them even if preview preparation never ran.
            m_TestItems = new List<ToolStripMenuItem>();
            m_DetectItems = new List<ToolStripMenuItem>();
            m_DetectSettingsItemsButton = new ToolStripDropDownButton();

            // Each toolbar item uses ToolStripItemDisplayStyle.Image, so only its image is drawn
            // and its Text is not shown on the strip.
            m_DetectSettingsItemsButton.Image = Resources.I_AutodetectionDeviceSettings;
            m_DetectSettingsItemsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;

            m_DetectSettingsButton = new ToolStripButton();
            m_DetectSettingsButton.Image = Resources.I_AutotestSettings;
            m_DetectSettingsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;

            m_TestSettingsButton = new ToolStripDropDownButton();
            m_TestSettingsButton.Image = Resources.I_AutodetectSettings;
            m_TestSettingsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;

            m_TestAllDeviceSettings = new ToolStripButton();
            m_TestAllDeviceSettings.Image = Resources.I_TestSettings;
            m_TestAllDeviceSettings.DisplayStyle = ToolStripItemDisplayStyle.Image;
            
            // Stays empty until DoSessionDependentPreviewPreparationWorks adds each device that
            // has a testable controller type.
            m_CheckableDevices = new List<ControlledDevice>();
        }

        #region Methods

            /// <summary>
            /// Overriden method
            /// </summary>
            public override void DoSessionDependentPreviewPreparationWorks()
            {
                // Set once any accessible controller type of any device implements
                // ISettingsAutodetection; it only decides whether the detect-all button is added.
                bool detectable = false;
                // The handlers are attached on every call, so calling this more than once fires
                // each click several times and adds the menu items again.
                m_DetectSettingsButton.Click += new EventHandler(DetectSettingsButtonClick);

                m_TestAllDeviceSettings.Click += new EventHandler(TestAllDeviceSettings_Click);

                bool testable; Type[] interfaces;                
                // DevicesFunctionalitySettings builds a fresh collection here, and each entry's
                // Device leads back to the session device it belongs to.
                foreach (ControlledDeviceSettings sett in DevicesFunctionalitySettings)
                {
                    testable = false;
                    // A device is listed as testable when any of its accessible controller types
                    // implements IControllerTestability, even if its current controller does not.
                    foreach (Type type in sett.Device.AccessibleControllers)
                    {
                        // GetInterfaces lists every interface the type implements, inherited ones
                        // included, so the exact-type comparisons below also find interfaces
                        // reached through a derived interface.
                        interfaces = type.GetInterfaces();
                        for (int j = 0; j < interfaces.Length; j++)
                        {
                            // Any device with an autodetecting controller type is enough to show
                            // the detect-all button.
                            if (!detectable && interfaces[j].Equals(typeof(ISettingsAutodetection)))
                            {
                                detectable = true;
                            }
                            if (interfaces[j].Equals(typeof(IControllerTestability)))
                            {
                                testable = true;
                            }
                        }                        
                    }

                    // A device with no testable controller type gets no rows at all, even when one
                    // of its controller types can autodetect.
                    if (testable)
                    {
                        // Added before its rows are created, so the device's index here equals the
                        // index of its rows in m_TestItems and m_DetectItems.
                        m_CheckableDevices.Add(sett.Device);

                        // The item stays in the list but is hidden and disabled while the current
                        // controller is not testable, so list indices keep matching
                        // m_CheckableDevices.
                        ToolStripMenuItem testModeAutoDetectionOrTestItem = new ToolStripMenuItem();
                        testModeAutoDetectionOrTestItem.Enabled = testModeAutoDetectionOrTestItem.Visible = 
                                (sett.Device.Controller as IControllerTestability) != null;
                        // The text has the form "name : [controller]", which PaintTestedItem
                        // searches and DeviceControllerChanged rebuilds; it reads
                        // sett.Device.Controller, so that controller must not be null.
                        testModeAutoDetectionOrTestItem.Text = String.Format(System.Globalization.CultureInfo.InvariantCulture, 
                                                                             "{0} : [{1}]", sett.Device.Name,
                                                                             sett.Device.GetControllerName(sett.Device.Controller.GetType()));

                        // This sub-item starts the continuous test; TestItem finds its row through
                        // OwnerItem.
                        ToolStripMenuItem continuousTestItem = new ToolStripMenuItem();
                        continuousTestItem.Enabled = true;
                        continuousTestItem.Text = Resources.M_ContinousTest;
                        // SubItemClick makes TestItem repeat the test until cancelled instead of
                        // running it once.
                        continuousTestItem.Click += SubItemClick;
                        testModeAutoDetectionOrTestItem.DropDownItems.Add(continuousTestItem);

                        m_TestItems.Add(testModeAutoDetectionOrTestItem);

                        // Clicking the row itself runs one test through ItemClick.
                        testModeAutoDetectionOrTestItem.Click += new EventHandler(ItemClick);

                        // Subscribing here lets a controller switch on the device update this
                        // object's rows, texts and button states.
                        sett.Device.DeviceControllerChanged +=
                            new EventHandler<DeviceControllerChangedEventArgs>(DeviceControllerChanged);


                        // The detect row mirrors the test row's text; clicking it runs
                        // autodetection for this one device only.
                        ToolStripMenuItem deviceNameAutoDetectionModeItem = new ToolStripMenuItem();
                        // Sets the test item's visibility again, not the detect item's, so the
                        // detect item stays visible while disabled.
                        deviceNameAutoDetectionModeItem.Enabled = testModeAutoDetectionOrTestItem.Visible = 
                                (sett.Device.Controller as IControllerTestability) != null;
                        deviceNameAutoDetectionModeItem.Text = String.Format(System.Globalization.CultureInfo.InvariantCulture, 
                                                                             "{0} : [{1}]", sett.Device.Name,
                                                                             sett.Device.GetControllerName(sett.Device.Controller.GetType()));
                        // m_CheckableDevices, m_TestItems and m_DetectItems are filled together,
                        // so one index names the same device in all three.
                        m_DetectItems.Add(deviceNameAutoDetectionModeItem);
                        deviceNameAutoDetectionModeItem.Click += DetectItem_Click;

                    }
                }
                // Each dropdown is enabled only if at least one of its items is enabled.
                if (m_DetectItems.Count > 0)
                {
                    bool enabled = false;
                    foreach (ToolStripMenuItem item in m_DetectItems)
                        if (item.Enabled)
                        {
                            enabled = true;
                            break;
                        }
                    // Rows are added to the dropdown only here, so the dropdown holds no rows
                    // until preparation runs.
                    m_DetectSettingsItemsButton.DropDownItems.AddRange(m_DetectItems.ToArray());
                    m_DetectSettingsItemsButton.Enabled = enabled;
                    // Items are added in the order detect dropdown, test dropdown, detect-all
                    // button, test-all button.
                    AdditionalToolStripItems.Add(m_DetectSettingsItemsButton);
                }

                if (m_TestItems.Count > 0)
                {
                    bool enabled = false;
                    foreach (ToolStripMenuItem item in m_TestItems)
                        if (item.Enabled)
                        {
                            enabled = true;
                            break;
                        }
                    m_TestSettingsButton.DropDownItems.AddRange(m_TestItems.ToArray());
                    m_TestSettingsButton.Enabled = enabled;
                    AdditionalToolStripItems.Add(m_TestSettingsButton);

                    // The detect-all and test-all buttons are added only when at least one device
                    // is testable.
                    if (detectable)
                    {                        
                        // Unlike detectable, which looks at every accessible controller type,
                        // avaliable looks only at each device's current controller, so the button
                        // can be shown while disabled.
                        bool avaliable = false;
                        foreach (ControlledDeviceSettings sett in this.DevicesFunctionalitySettings)
                            if (sett.Device.Controller is ISettingsAutodetection)
                            {
                                avaliable = true;
                                break;
                            }
                        m_DetectSettingsButton.Enabled = avaliable;
                        AdditionalToolStripItems.Add(m_DetectSettingsButton);
                    }

                    // Test-all reuses the test dropdown's state: it is enabled when some row is
                    // enabled, which means some device's current controller is testable.
                    m_TestAllDeviceSettings.Enabled = enabled;
                    AdditionalToolStripItems.Add(m_TestAllDeviceSettings);
                }

                // The base preparation runs after AdditionalToolStripItems has received the items
                // added above.
                base.DoSessionDependentPreviewPreparationWorks();
            }

            /// <summary>
            /// Overrides the method to obtain default settings of all controlled devices in current session.
            /// </summary>
            public override void SetDefault()
            {
                // Session is null when the owner is not a DevicesSession, and then no device is
                // reset.
                DevicesSession deviceSession = this.Session;
                // Devices whose stored settings fail to load fall back to defaults; those that
                // load keep their stored values.
                if (deviceSession != null)
                {
                    foreach (ControlledDevice device in deviceSession.Devices)
                    {
                        if (!device.LoadSettings())
                        {
                            device.DeviceSettings.SetDefault();
                        }
                    }
                }
            }

            /// <summary>
            /// Overriden method
            /// </summary>
            public override void UpdateCultureSpecificResources()
            {
                // Base resources are refreshed first; the four toolbar captions are then read
                // again from the resources.
                base.UpdateCultureSpecificResources();
                m_TestSettingsButton.Text = Telbetor.SF.Properties.Resources.M_TestSettings;
                m_DetectSettingsButton.Text = Telbetor.SF.Properties.Resources.M_AutodetectSettings;
                m_DetectSettingsItemsButton.Text = Telbetor.SF.Properties.Resources.M_AutodetectSingleDeviceSettings;
                m_TestAllDeviceSettings.Text = Telbetor.SF.Properties.Resources.M_TestAllDevicesSettings;
            }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes current <see cref="T:DevicesParametrizedSessionSettings"/> object.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) releases the rows and toolbar items; m_CheckableDevices only refers to
            // devices and is not disposed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes objects.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // With disposing false the method releases nothing.
            if (disposing)
            {
                m_TestItems.ForEach(delegate(ToolStripMenuItem item)
                {
                    item.Dispose();
                });
                m_TestSettingsButton.Dispose();
                m_DetectSettingsButton.Dispose();

                m_DetectItems.ForEach(delegate(ToolStripMenuItem item)
                {
                    item.Dispose();
                });
                m_DetectSettingsItemsButton.Dispose();
                m_TestAllDeviceSettings.Dispose();
            }
        }

        #endregion

        #region Unit internal stuff

        /// <summary>
        /// Items are matched by substring of their "name : [controller]" text, so a name contained
        /// in another device's text may colour the wrong item; default(Color) restores the normal
        /// background.
        /// </summary>
        private void PaintTestedItem(string deviceName, bool testResult)
        {
            // Background for a passed row; a failed result does not mark the row but resets it to
            // the default background.
            Color testResultColor = Color.FromArgb(208, 240, 192);
            // Find returns only the first row whose text contains deviceName, so at most one row
            // in each list is coloured per call.
            ToolStripMenuItem testItem = m_TestItems.Find(delegate(ToolStripMenuItem x)
            {
                return x.Text.Contains(deviceName);
            });
            if (testItem != null)
                testItem.BackColor = testResult ? testResultColor : default(Color);

            ToolStripMenuItem detectItem = m_DetectItems.Find(delegate(ToolStripMenuItem x)
            {
                return x.Text.Contains(deviceName);
            });
            if (detectItem != null)
                detectItem.BackColor = testResult ? testResultColor : default(Color);
        }

        /// <summary>
        /// Tests each device whose current controller is testable through its own Run call, one
        /// after another, and gives one summary only after all have finished.
        /// </summary>
        private void TestAllDeviceSettings_Click(object sender, EventArgs e)
        {
            // Names go into separate pass and fail lists so that each group gets a single heading
            // in the summary.
            List<string> successes = new List<string>();
            List<string> failures = new List<string>();
            string strSuccesses = string.Empty;
            string strFailures = string.Empty;
            foreach (ControlledDeviceSettings deviceSettings in DevicesFunctionalitySettings)
            {
                // Devices whose current controller is not testable are skipped and appear in
                // neither list.
                if (deviceSettings.Device.Controller is IControllerTestability)
                {
                    IControllerTestability controller = deviceSettings.Device.Controller as IControllerTestability;
                    ControllerTestResult testResult = new ControllerTestResult();

                    // Each device is tested in turn without cancellation; testResult is read only
                    // after Run returns.
                    BackgroundProcedureProgressForm.Run(
                        delegate()
                        {
                            // The delegate returns only the bool to the progress form; the full
                            // result stays in testResult for the checks after Run.
                            testResult = controller.TestClosedController();
                            return testResult.TestResult;
                        },
                        String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} : [{1}]", Resources.M_TestingSettingsFor, 
                                      deviceSettings.Device.GetControllerName(deviceSettings.Device.Controller.GetType())),
                        this.SettingsEditForm, false);


                    if (testResult.TestResult)
                    {
                        // Controller names, not device names, are collected and then used to find
                        // menu items to colour.
                        successes.Add(deviceSettings.Device.GetControllerName(deviceSettings.Device.Controller.GetType()));
                    }
                    else
                    {
                        failures.Add(deviceSettings.Device.GetControllerName(deviceSettings.Device.Controller.GetType()));
                    }
                }
            }

            // Example: CtrlA passes and CtrlB fails, giving the success heading, CtrlA, a blank
            // line, then the failure heading and CtrlB; the blank line only separates the two
            // groups.
            if (successes.Count > 0)
            {
                // The capacity counts lines, not characters; the builder grows as needed.
                StringBuilder sb = new StringBuilder(successes.Count + 1);
                sb.AppendLine(Resources.M_TestSucceededFor);
                foreach (String success in successes)
                {
                    sb.AppendLine(success);
                    // The controller name is matched against the bracketed part of the row texts,
                    // so the first row whose text contains it gets coloured.
                    PaintTestedItem(success, true);
                }
                sb.AppendLine();
                strSuccesses = sb.ToString();
            }
            if (failures.Count > 0)
            {
                StringBuilder sb = new StringBuilder(failures.Count + 1);
                sb.AppendLine(Resources.M_TestFailedFor);
                foreach (String failure in failures)
                {
                    sb.AppendLine(failure);
                    PaintTestedItem(failure, false);
                }
                // No blank line follows the failure group, since it always ends the message.
                strFailures = sb.ToString();
            }

            // Both strings are empty when no device's current controller was testable, and then no
            // message appears.
            if (strFailures.Length > 0 || strSuccesses.Length > 0)
            {
                InfoForm.ShowInfo(String.Format("{0}{1}", strSuccesses, strFailures),
                                Resources.C_AutomaticTestDevicesSettings, MessageBoxButtons.OK,
                                Enums.SystemIconsCross.Information, this.SettingsEditForm);
            }
        }

        /// <summary>
        /// Runs autodetection for the single device whose detect row was clicked, then reports and
        /// colours that device's outcome.
        /// </summary>
        private void DetectItem_Click(object sender, EventArgs e)
        {
            // The worker delegate sets status text on the messenger, which is also passed to
            // RunWithProgress so the progress form can show it.
            BackgroundProcedureMessenger messenger = new BackgroundProcedureMessenger();
            string detectedMessages = string.Empty;
            string notDetectedMessages = string.Empty;
            // Detect items match m_CheckableDevices by position.
            int ind = m_DetectItems.IndexOf((ToolStripMenuItem)sender);
            // A sender that is not in m_DetectItems gives -1, and the click then does nothing.
            if (ind > -1)
            {
                BackgroundProcedureProgressForm.RunWithProgress(
                    delegate(System.ComponentModel.BackgroundWorker worker)
                    {
                        // The controller is read when the worker runs, so the device's current
                        // controller is used rather than the one present when the menu was built.
                        ISettingsAutodetection controller = m_CheckableDevices[ind].Controller as ISettingsAutodetection;
                        if (controller != null)
                        {
                            ControlledDeviceSettings sett = m_CheckableDevices[ind].DeviceSettings;
                            messenger.SetMessage(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} : [{1}]", 
                                                               Resources.M_DetectingSettingsFor, 
                                                               sett.Device.GetControllerName(sett.Device.Controller.GetType())));
                            // AutoDetectSettings receives the worker, so the controller itself can
                            // see cancellation or report progress while it runs.
                            if (controller.AutoDetectSettings(worker))
                            {
                                // The closure fills these strings, so they are read only after
                                // RunWithProgress returns.
                                detectedMessages = sett.Device.GetControllerName(sett.Device.Controller.GetType());
                            }
                            else
                            {
                                notDetectedMessages = sett.Device.GetControllerName(sett.Device.Controller.GetType());
                            }                            
                        }
                        // The delegate's return value is not used at the call site; the outcome
                        // comes back only through the captured strings.
                        return null;
                    },
                    messenger, SettingsEditForm, false, false, true);
                // An empty detected message, including when the controller cannot autodetect, is
                // reported as not detected.
                if (detectedMessages.Length > 0)
                {
                    InfoForm.ShowInfo(Resources.M_SettingsDetectedFor + ": "  + detectedMessages, Resources.C_ControllerAutodetection,
                                    MessageBoxButtons.OK, Enums.SystemIconsCross.Information, this.SettingsEditForm);
                    // Rows are found by device name here, while the group handlers find them by
                    // controller name.
                    PaintTestedItem(m_CheckableDevices[ind].Controller.Device.Name, true);
                }
                else
                {
                    InfoForm.ShowInfo(Resources.M_SettingsNotDetectedFor + ": " + notDetectedMessages,
                                      Resources.C_ControllerAutodetection, MessageBoxButtons.OK, 
                                      Enums.SystemIconsCross.Warning, this.SettingsEditForm);
                    PaintTestedItem(m_CheckableDevices[ind].Controller.Device.Name, false);
                }
            }
        }

        /// <summary>
        /// Runs autodetection for every device whose current controller supports it and shows one
        /// combined summary at the end.
        /// </summary>
        private void DetectSettingsButtonClick(object sender, EventArgs e)
        {
            BackgroundProcedureMessenger messenger = new BackgroundProcedureMessenger();
            List<string> detectedSettingsMessages = new List<string>();
            List<string> undetectedSettingsMessages = new List<string>();
            string strDetectedSettingsMessages = string.Empty;
            string strUndetectedSettingsMessages = string.Empty;
            // All devices are handled in one background run, with a single progress form whose
            // message changes for each device.
            BackgroundProcedureProgressForm.RunWithProgress(
                    delegate(System.ComponentModel.BackgroundWorker worker)
                    {
                        // Every device is visited, not only those in m_CheckableDevices, so a
                        // device with no rows can still be detected; PaintTestedItem then finds
                        // nothing to colour for it.
                        foreach (ControlledDeviceSettings deviceSetting in this.DevicesFunctionalitySettings)
                        {
                            // Cancellation is checked between devices only; a running detection is
                            // left to the controller.
                            if (worker.CancellationPending)
                            {
                                break;
                            }
                            ISettingsAutodetection controller = deviceSetting.Device.Controller as ISettingsAutodetection;
                            if (controller != null)
                            {
                                messenger.SetMessage(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} : [{1}]",
                                                             Resources.M_DetectingSettingsFor, 
                                                             deviceSetting.Device.GetControllerName(deviceSetting.Device.Controller.GetType())));
                                if (controller.AutoDetectSettings(worker))
                                {
                                    detectedSettingsMessages.Add(deviceSetting.Device.GetControllerName(deviceSetting.Device.Controller.GetType()));
                                }
                                else
                                {
                                    undetectedSettingsMessages.Add(deviceSetting.Device.GetControllerName(deviceSetting.Device.Controller.GetType()));
                                }
                            }
                        }
                        return null;
                    },
                    messenger, 
                    SettingsEditForm, false, false, true);

            // As in the test-all summary, the detected group ends with a blank line that separates
            // it from the undetected group below it.
            if (detectedSettingsMessages.Count > 0)
            {
                StringBuilder sb = new StringBuilder(detectedSettingsMessages.Count + 1);
                sb.AppendLine(Resources.M_SettingsDetectedFor + ":");
                foreach (String detectedSetting in detectedSettingsMessages)
                {
                    sb.AppendLine(detectedSetting);
                    PaintTestedItem(detectedSetting, true);
                }
                sb.AppendLine();
                strDetectedSettingsMessages = sb.ToString();
            }
            if (undetectedSettingsMessages.Count > 0)
            {
                StringBuilder sb = new StringBuilder(undetectedSettingsMessages.Count + 1);
                sb.AppendLine(Resources.M_SettingsNotDetectedFor + ":");
                foreach (String undetectedSetting in undetectedSettingsMessages)
                {
                    sb.AppendLine(undetectedSetting);
                    PaintTestedItem(undetectedSetting, false);
                }
                strUndetectedSettingsMessages = sb.ToString();
            }
            // Both lists are empty when cancellation comes before the first device or no current
            // controller can autodetect, and then no message is shown.
            if (strUndetectedSettingsMessages.Length > 0 || strDetectedSettingsMessages.Length > 0)
            {
                InfoForm.ShowInfo(strDetectedSettingsMessages + strUndetectedSettingsMessages,
                                Resources.C_ControllerSettingsAutodetection, MessageBoxButtons.OK,
                                Enums.SystemIconsCross.Information, this.SettingsEditForm);
            }
        }

        /// <summary>
        /// Raised by a device from m_CheckableDevices when its controller changes; it refreshes
        /// that device's two rows and the dropdown and button states.
        /// </summary>
        private void DeviceControllerChanged(object sender, DeviceControllerChangedEventArgs e)
        {
            // sender is the device that raised the event, and the cast throws if any other object
            // raises it.
            ControlledDevice device = (ControlledDevice)sender;
            // The sender must be in m_CheckableDevices; this handler is attached only for those
            // devices, so the index is valid.
            ToolStripMenuItem detectItem = m_DetectItems[m_CheckableDevices.IndexOf(device)];
            ToolStripMenuItem testItem = m_TestItems[m_CheckableDevices.IndexOf(device)];
            bool devHasDetectable = false, devHasTestable = false;

            // The new text is built from the event's controller, so both rows name the controller
            // just selected in the same "name : [controller]" form.
            string str = String.Format(System.Globalization.CultureInfo.InvariantCulture,
                                       "{0} : [{1}]", e.DeviceCotroller.Device.Name,
                                       e.DeviceCotroller.Device.GetControllerName(e.DeviceCotroller.GetType()));
            // Sets test visibility again, not the detect item's, so only detectItem.Enabled follows
            // the new controller here.
            detectItem.Enabled = testItem.Visible = e.DeviceCotroller as IControllerTestability != null;

            // The test row is hidden and disabled for a controller that is not testable; TestItem
            // would do nothing for such a device anyway.
            testItem.Enabled = testItem.Visible = e.DeviceCotroller as IControllerTestability != null;

            // Button states are recomputed from every device's current controller, not only the
            // one that changed.
            foreach (ControlledDeviceSettings sett in this.DevicesFunctionalitySettings)
            {
                if (sett.Device.Controller is ISettingsAutodetection)
                {
                    devHasDetectable = true;
                }
                if (sett.Device.Controller is IControllerTestability)
                {
                    devHasTestable = true;
                }
            }

            testItem.Text = str;
            detectItem.Text = str;
            m_TestSettingsButton.Enabled = devHasTestable;
            // The single-device detect dropdown follows testability across all devices, not
            // autodetection.
            m_DetectSettingsItemsButton.Enabled = devHasTestable;
            // Detect-all is enabled only when some device's current controller can autodetect.
            m_DetectSettingsButton.Enabled = devHasDetectable;
        }

        private void ItemClick(object sender, EventArgs e)
        {
            bool continuousTest = false;
            TestItem(sender, continuousTest);
        }

        private void SubItemClick(object sender, EventArgs e)
        {
            bool continuousTest = true;
            TestItem(sender, continuousTest);
        }

        /// <summary>
        /// Shared by both row clicks; continousTest chooses between one test and a loop that
        /// repeats until cancelled or until the pass limit is reached.
        /// </summary>
        private void TestItem(object sender, bool continousTest)
        {
            IControllerTestability controller;
            ControllerTestResult testResult;
            int ind = -1;
            if (continousTest)
            {
                // A continuous-test click comes from the sub-item, so its owner is the row in
                // m_TestItems.
                ind = m_TestItems.IndexOf((ToolStripMenuItem)((ToolStripMenuItem)sender).OwnerItem);
            }
            else
            {
                // A sender that is not in m_TestItems gives -1, and nothing runs.
                ind = m_TestItems.IndexOf((ToolStripMenuItem)sender);
            }
            if (ind > -1)
            {
                // The controller is read at click time, so a device whose current controller is
                // not testable does nothing here.
                controller = m_CheckableDevices[ind].Controller as IControllerTestability;
                if (controller != null)
                {
                    // If cancellation is already pending, the continuous loop makes no pass, and
                    // this fresh result is what gets returned and reported.
                    testResult = new ControllerTestResult();
                    BackgroundProcedureProgressForm.RunWithProgress(
                        delegate(System.ComponentModel.BackgroundWorker worker)
                        {
                            if (continousTest)
                            {
                                // A ushort counter ends the run after 65535 passes unless
                                // cancelled first.
                                ushort i = 0;
                                // Example: after three passes that pass, fail and pass, the next
                                // progress report reads "2/1".
                                int successes = 0, failures = 0;
                                for (; !worker.CancellationPending && i < ushort.MaxValue; i++)
                                {
                                    // Progress shows counts before each pass, so the last result
                                    // is never shown.
                                    worker.ReportProgress(0, String.Concat(Resources.M_PassFail, " ",
                                                                                  successes.ToString(), "/",
                                                                                  failures.ToString()));
                                    testResult = controller.TestClosedController();
                                    successes += testResult.TestResult ? 1 : 0;
                                    failures += !testResult.TestResult ? 1 : 0;                                    
                                }
                            }
                            else
                            {
                                testResult = controller.TestClosedController();
                            }
                            
                            // After a continuous run only the last pass decides the reported
                            // result.
                            return testResult.TestResult;
                        },  
                        String.Format(System.Globalization.CultureInfo.InvariantCulture, 
                                   "{0} : [{1}]", Resources.M_TestingSettingsFor, m_CheckableDevices[ind].GetControllerName(m_CheckableDevices[ind].Controller.GetType())),
                        this.SettingsEditForm, false, false, true);
                        
                    
                    // The device name is reached through the controller; PaintTestedItem then
                    // matches it against the row texts.
                    string deviceName = m_CheckableDevices[ind].Controller.Device.Name;
                    PaintTestedItem(deviceName, testResult.TestResult);
                    // After RunWithProgress returns, the last result's TestMessage is shown under
                    // a pass or fail heading, with the icon chosen to match.
                    if (testResult.TestResult)
                    {
                        InfoForm.ShowInfo(String.Format(System.Globalization.CultureInfo.InvariantCulture, 
                                      "{0}\n\n{1}", Resources.M_TestSucceeded, testResult.TestMessage), 
                                      MessageBoxButtons.OK, Enums.SystemIconsCross.Information, this.SettingsEditForm);
                    }
                    else
                    {
                        InfoForm.ShowInfo(String.Format(System.Globalization.CultureInfo.InvariantCulture, 
                                      "{0}\n\n{1}", Resources.M_TestFailed, testResult.TestMessage), 
                                      MessageBoxButtons.OK, Enums.SystemIconsCross.Warning, this.SettingsEditForm);
                    }
                }
            }
        }

        #endregion

    }
}
