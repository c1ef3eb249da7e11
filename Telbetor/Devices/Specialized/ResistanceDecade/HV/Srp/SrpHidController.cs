/*
 * Drives an SRP high-voltage resistance decade over HID: opening, testing, autodetecting, and
 * setting or releasing its resistance. Device commands go through HidCommunication, while Hid is
 * opened, closed and pointed at a path directly; InitializeDevice gates device use and is skipped
 * while m_Initialized is set. Closed-state testing opens the path held in ControllerSettings,
 * checks the reported name and closes the link again; autodetection reuses it for each connected
 * HID device. Resistance requests are checked against the device limits in 10 000-ohm units and
 * retried up to three times inside BackgroundProcedureController.Run, with the last captured
 * failure rethrown to the caller afterward.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.ExceptionServices;
using Telbetor.ComponentModel;
using Telbetor.Devices.Attributes;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.Devices.Specialized.ResistanceDecade.HV.Srp.Enums;
using Telbetor.Enums;
using Telbetor.IO;
using Telbetor.IO.HidCommunication;
using Telbetor.SF;
using Telbetor.Utilities;

namespace Telbetor.Devices.Specialized.ResistanceDecade.HV.Srp;

[ComponentDataStoragePlace("SRP")]
[ComponentDescription("CID_SRPController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AfterApplication)]
public class SrpHidController : HidController<SrpHidCommunication, SrpFrameBuilder>
                              , IHVResistanceDecadeFunctionality
                              , IControllerTestability
                              , ISettingsAutodetection
                              , IDiscoverableDeviceController
                              , IUncertaintyOfMeasurement
                              , ISecureDevice
{
    /// <summary>
    /// Cleared on every open and on a successful close; while true, InitializeDevice returns true
    /// without talking to the device.
    /// </summary>
    private bool m_Initialized;

    public SrpHidController()
    {
    }

    #region IDiscoverableDeviceController Members

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        DeviceDiscoveryResult result = new();

        try
        {
            // The report returned by HidCommunication replaces the whole object, so the report's
            // own OperationResult decides success and the true set here is discarded.
            result.OperationResult = true;
            result                 = HidCommunication.GetDeviceInformationsReport();
        }
        catch (Exception ex)
        {
            // Any exception becomes a failed result carrying its message instead of propagating.
            result.OperationResult = false;
            result.ErrorMessage    = ex.Message;
        }

        return result;
    }

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
    {
        DeviceDiscoveryResult result = new();
        // Runs the query through BackgroundProcedureController and returns whatever the lambda
        // assigned to the captured local.
        BackgroundProcedureController.Run(() =>
                                          {
                                              result = ObtainDeviceDiscoveryParameters();
                                              return null;
                                          }, Resources.M_GettingDeviceAdditionalInformations);

        return result;
    }

    #endregion

    public string ObtainDeviceName()
    {
        // Each call queries the device afresh for its information report.
        var info = HidCommunication.GetDeviceInformationsReport();
        return info.DeviceName;
    }

    public override bool CloseAccess(IDeviceControllerUserInterface userInterface)
    {
        // Releases the set resistance while the HID link is still open, before the base class
        // closes access.
        if (Hid.IsOpen)
        {
            HidCommunication.UnsetResistance();
        }

        bool result = base.CloseAccess(userInterface);

        // Only a successful close forgets the initialized state; a failed close keeps it.
        if (result)
        {
            m_Initialized = false;
        }

        return result;
    }

    #region IControllerTestability Members

    /// <summary>
    /// Expects the HID link to be open already; any exception turns into a failed result with its
    /// message.
    /// </summary>
    public ControllerTestResult TestOpenedController()
    {
        ControllerTestResult result = new ControllerTestResult();

        try
        {
            result.TestResult = HidCommunication.InitializeDevice();
        }
        catch (Exception ex)
        {
            result.TestMessage = ex.Message;
            result.TestResult  = false;
        }

        return result;
    }

    public ControllerTestResult TestClosedController()
    {
        ControllerTestResult result = new();

        try
        {
            // Points the link at the configured path, so the test checks whatever
            // ControllerSettings currently holds; AutoDetectSettings relies on this.
            Hid.DevicePath    = ControllerSettings.HidIdentityPath;
            result.TestResult = Hid.Open();

            if (result.TestResult)
            {
                result.TestResult = HidCommunication.InitializeDevice();
                string devName    = HidCommunication.GetDeviceInformationsReport().DeviceName;
                // TestResult keeps the initialization outcome and the name check can only turn it
                // false; uppercasing first lets a name containing "srp" in any letter case pass.
                if (devName.ToUpper(CultureInfo.CurrentCulture).Contains("SRP"))
                {
                    result.TestMessage = string.Format("{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, devName);
                }
                else
                {
                    result.TestResult = false;
                }
            }
        }
        catch (Exception ex)
        {
            result.TestMessage = ex.Message;
            result.TestResult  = false;
        }

        // Runs after success and after a caught exception alike, so the test does not leave the
        // link open.
        if (Hid.IsOpen)
        {
            Hid.Close();
        }

        return result;
    }

    #endregion

    #region IUncertaintyOfMeasurement Members

    public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
    {
        // Picks the uncertainty formula by the model type the device reported; any other type
        // throws NotImplementedException.
        switch (HidCommunication.DeviceType)
        {
            case DeviceType.Device50K5T:
                return UncertaintyOfMeasurement.UncertaintySRP50K5T(measurmentValue, measurementFunction);
            case DeviceType.Device50K10G0:
                return UncertaintyOfMeasurement.UncertaintySRP50K10G0(measurmentValue, measurementFunction);
            case DeviceType.Device50K100G0:
                return UncertaintyOfMeasurement.UncertaintySRP50K100G0(measurmentValue, measurementFunction);
            default:
                throw new NotImplementedException();
        }
    }

    #endregion

    #region ISettingsAutodetection Members

    public ControllerTestResult TestClosedControllerInBackground()
    {
        ControllerTestResult result = new();

        BackgroundProcedureController.Run(() =>
                                          {
                                              result = TestClosedController();
                                              return null;
                                          }, Resources.M_TestingDeviceControllerSettings);
        return result;
    }

    public ControllerTestResult TestOpenedControllerInBackground()
    {
        ControllerTestResult result = new();

        BackgroundProcedureController.Run(() =>
                                          {
                                              result = TestOpenedController();
                                              return null;
                                          }, Resources.M_TestingDeviceControllerSettings);

        return result;
    }

    /// <summary>
    /// Method should automaticaly set settings parameters
    /// </summary>
    /// <returns>Settings are correct</returns>
    [DoNotCheckExceptions]
    public bool AutoDetectSettings(System.ComponentModel.BackgroundWorker worker)
    {
        bool detected = false;
        // Remembers the configured path so it can be restored when no device passes the test.
        string old    = ControllerSettings.HidIdentityPath;
        var devices         = Hid.GetDevices();

        // Tries each HID device in enumeration order and stops at the first that passes
        // TestClosedController; an exception for one device is swallowed so the scan goes on.
        foreach (var device in devices)
        {
            try
            {
                ControllerSettings.HidIdentityPath = device.Key.ToString();

                detected = TestClosedController().TestResult;

                if (detected)
                {
                    ControllerSettings.HidIdentityPath = device.Key.ToString();
                    break;
                }
            }
            catch
            {
            }
        }

        // With no match, the previous path is put back, so a failed scan leaves the settings as
        // they were.
        if (!detected)
        {
            ControllerSettings.HidIdentityPath = old;
        }

        return detected;
    }

    #endregion

    public override bool OpenAccess(IDeviceControllerUserInterface userInterface)
    {
        bool result = false;

        // Reset so that InitializeDevice performs a real handshake after every open.
        m_Initialized = false;
        result        = base.OpenAccess(userInterface);

        if (result)
        {
            try
            {
                // An exception from initialization counts as failure and leads to the message
                // below.
                result = InitializeDevice();
            }
            catch
            {
            }

            if (!result)
            {
                UserInterface.ShowInfo(Resources.C_CannotInitializeSRP, MessageBoxButtonsCross.OK, SystemIconsCross.Hand, true);
            }
        }

        return result;
    }

    #region IHVResistanceDecadeFunctionality Members

    [SuppressMessage("ReSharper", "PossibleIntendedRethrow")]
    [DoNotCheckExceptions]
    public void SetMaximalResistance(out double maximalResistance)
    {
        // Reports double.MaxValue before any device call, whatever the outcome of the unset
        // command.
        maximalResistance = double.MaxValue;

        BackgroundProcedureController.Run(() =>
                                          {
                                              // A refused unset becomes OperationCanceledException
                                              // inside the background procedure.
                                              if (!HidCommunication.UnsetResistance())
                                              {
                                                  throw new OperationCanceledException();
                                              }

                                              return null;
                                          }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");
    }

    [DoNotCheckExceptions]
    public void SetResistance(ref double resistance)
    {
        // Copied to a local because a ref parameter cannot be used inside a lambda.
        double resistanceToSet = resistance;
        // Holds the latest failure from any attempt so it can be rethrown with its original stack
        // after the background run.
        ExceptionDispatchInfo exception = null;

        BackgroundProcedureController.Run(() =>
                                          {
                                              bool repeat   = true;
                                              int requestCt = 0;

                                              // At most three counted attempts; the validation
                                              // checks below stop the loop at once by clearing
                                              // repeat.
                                              while (repeat && requestCt < 3)
                                              {
                                                try
                                                {
                                                  // Each attempt closes an open link first and then
                                                  // relies on InitializeDevice for the device state.
                                                  if (Hid.IsOpen)
                                                  {
                                                      Hid.Close();
                                                  }

                                                  if (InitializeDevice())
                                                  {
                                                      // Device values are in steps of 10 000 ohms: the
                                                      // limits are multiplied by it for the messages, and
                                                      // the request is divided by it.
                                                      int mVpV = 10_000;
                                                      string LowestVal = UnitsConverter.CreateCompleteValueFormat(HidCommunication.LowestResistance * mVpV, false, Units.Ohm).
                                                          ToString(CultureInfo.InvariantCulture);
                                                      string HighestVal = UnitsConverter.CreateCompleteValueFormat(HidCommunication.HighestResistance * mVpV, false, Units.Ohm).
                                                          ToString(CultureInfo.InvariantCulture);
                                                      string ResistanceValue = UnitsConverter.CreateCompleteValueFormat(resistanceToSet, false, Units.Ohm).ToString(CultureInfo.InvariantCulture);
                                                      // For 1 500 000 ohms, setVal is 150; a negative
                                                      // value or one above uint.MaxValue is rejected
                                                      // before conversion.
                                                      double setVal = resistanceToSet / mVpV;
                                                      if (setVal > uint.MaxValue || setVal < 0)
                                                      {
                                                          repeat = false;

                                                          throw new ValueIncorrectException(Device,
                                                                                            string.Format(CultureInfo.InvariantCulture, Resources.M_ResistanceMustBeBetween, $"{Device.Name}: {ObtainDeviceName()}",
                                                                                                          LowestVal, HighestVal, ResistanceValue));
                                                      }

                                                      // Convert.ToUInt32 rounds to the nearest integer
                                                      // with ties to even, so 150.4 and 150.5 both become
                                                      // 150 while 151.5 becomes 152.
                                                      uint r = Convert.ToUInt32(setVal);

                                                      // Both limits are compared in device units, not
                                                      // ohms.
                                                      if (r < HidCommunication.LowestResistance || r > HidCommunication.HighestResistance)
                                                      {
                                                          repeat = false;

                                                          throw new ValueIncorrectException(Device,
                                                                                            string.Format(CultureInfo.InvariantCulture, Resources.M_ResistanceMustBeBetween, $"{Device.Name}: {ObtainDeviceName()}",
                                                                                                          LowestVal, HighestVal, ResistanceValue));
                                                      }

                                                      // The value must be a whole multiple of
                                                      // LowestResistance; with a lowest value of 5, r =
                                                      // 150 passes and r = 152 fails.
                                                      if ((r % HidCommunication.LowestResistance) > 0)
                                                      {
                                                          repeat = false;
                                                          throw new ValueIncorrectException(Device,
                                                                                            string.Format(CultureInfo.InvariantCulture, Resources.M_ResistanceMustBeDividableBy, $"{Device.Name}: {ObtainDeviceName()}", LowestVal,
                                                                                                          ResistanceValue));
                                                      }

                                                      // A refusal is retried; the third refusal throws
                                                      // CommandRefusedException, which the catch below
                                                      // records.
                                                      if (!HidCommunication.SetResistance(r))
                                                      {
                                                          repeat = true;
                                                          requestCt++;

                                                          if (requestCt >= 3)
                                                          {
                                                              repeat = false;
                                                              throw new CommandRefusedException(Device);
                                                          }
                                                      }
                                                      else
                                                      {
                                                          repeat = false;
                                                          // Success discards a failure recorded by an earlier
                                                          // attempt.
                                                          exception = null;
                                                      }
                                                  }
                                                  else
                                                  {
                                                      // Failed initialization is retried; the third
                                                      // failure throws CannotOpenHidException, and the
                                                      // catch raises requestCt to 4, which ends the loop
                                                      // even though repeat stays true.
                                                      repeat = true;
                                                      requestCt++;

                                                      if (requestCt >= 3)
                                                      {
                                                          throw new CannotOpenHidException();
                                                      }
                                                  }
                                                }
                                                catch (Exception ex)
                                                {
                                                  // Every exception, the validation ones included, is
                                                  // captured and counted; unless repeat was cleared,
                                                  // the loop tries again while requestCt stays below
                                                  // 3.
                                                  exception = ExceptionDispatchInfo.Capture(ex);
                                                  requestCt++;
                                                }
                                              }

                                              return null;
                                          }, $"{Resources.M_Operating} : {Device.GetControllerName(GetType())}");

        // Rethrows the recorded failure with its original stack trace; the caller's resistance
        // argument is left unchanged.
        if (exception != null)
        {
            exception.Throw();
        }
    }

    #endregion

    /// <summary>
    /// Short-circuits: while m_Initialized is true no device call is made, otherwise both the
    /// initialization command and the following information report must succeed.
    /// </summary>
    private bool InitializeDevice()
    {
        return m_Initialized || HidCommunication.InitializeDevice() && HidCommunication.GetDeviceInformationsReport().OperationResult;
    }


    #region Implementation of ISecureDevice

    public void SecureDevice()
    {
        // Puts the device into its released state through SetMaximalResistance; the reported value
        // is not used.
        double r = double.MaxValue;
        SetMaximalResistance(out r);
    }

    #endregion
}
