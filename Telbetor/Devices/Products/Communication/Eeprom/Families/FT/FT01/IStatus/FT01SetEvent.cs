/*
 * Turns PAT event codes into command containers and sends them to the FT01 flash-test board
 * through ft.SetEvent, keeping the caller's record of the current test parameters in step. Set
 * receives the stored measurement and pre-measurement parameters and the mains flag by ref, so it
 * reads and replaces the owner's fields directly. StartPreMeasure and Start store the incoming
 * parameters, while ClearErrorsStateIdle and FinishPremeasure reset both to new TestParameters.
 * Flash tests of the fast and ramp types are the only measure types that produce start commands.
 */
using EPat = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using TestParameters = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.TestParameters;
using PredefinedEventContainers = Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;
using EMeasureFlagsType = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.MeasureFlagsType;
using FT01FlashTestBoard = Telbetor.Devices.Products.Major.FT.FT01.FT01FlashTestBoard;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.IStatus;

public class FT01SetEvent(FT01FlashTestBoard  ft)
{
    /// <summary>
    /// Voltage at the end of the ramp's first phase; the ramp container gets it as its start
    /// voltage, and testVoltage as the end.
    /// </summary>
    private const float _ramptTestStartVoltage = 50f;
    
    public void Set(EPat.Event eventPat, TestParameters testParameter
        ,ref TestParameters testParameterMeasureActuall
        ,ref TestParameters testParameterPremeasureActuall
        ,ref bool isMainsVoltage )
    {
        switch (eventPat)
        {
            case EPat.Event.StartPreMeasure:
            {
                // Any other measure type is ignored: nothing is stored and nothing is sent.
                if (testParameter.MeasureType is EPat.MeasureType.FlashTestFast or EPat.MeasureType.FlashTestRamp)
                {
                    testParameterPremeasureActuall = testParameter;
                    ft.SetEvent(new PredefinedEventContainers.StartPreFlashTestEventContainer());
                }
                    
                break;
            }
            
            case EPat.Event.Start:
            {
                // Without mains voltage a Start is dropped entirely, so the stored measurement
                // parameters keep their previous value.
                if (!isMainsVoltage)
                {
                    break;
                }
                
                testParameterMeasureActuall = testParameter;
                if (testParameter.MeasureType == EPat.MeasureType.FlashTestFast)
                {
                    var speedSetled = testParameter.TimeSetled;
                    // A TimeSetled of ushort.MaxValue marks an unlimited run and selects the
                    // infinite container, which takes no time. Any other value, e.g. 500, goes to
                    // the timed container as speedSetled.
                    var stateSpeedInfinit = testParameter.TimeSetled == ushort.MaxValue;
                    // Breakdown interruption is a single bit of FlagsType, tested by masking with
                    // the flag value.
                    var interruptOnBreakdown = (testParameter.FlagsType & (ulong)EMeasureFlagsType.FlashTestInterruptOnBreakdown) != 0;
                    // Starting a fast test expects LimitSetledUp and ParameterSetled to hold
                    // values; the ! operators only silence the nullability check.
                    var ihLimit = (float)testParameter.LimitSetledUp!.Value;
                    var testVoltage = (float)testParameter.ParameterSetled!.Value;
                                       
                    if (stateSpeedInfinit)
                    {
                        // testVoltage is passed twice, as both arguments of the container, and the
                        // board command takes both.
                        ft.SetEvent(new PredefinedEventContainers.StartFlashTestFastInfiniteEventContainer(interruptOnBreakdown, testVoltage, testVoltage, ihLimit));
                    }
                    else
                    {
                        ft.SetEvent(new PredefinedEventContainers.StartFlashTestFastEventContainer(interruptOnBreakdown, testVoltage, testVoltage, ihLimit, speedSetled));
                    }
                }

                else if (testParameter.MeasureType == EPat.MeasureType.FlashTestRamp)
                {
                    // A ramp runs in three phases: rise from 0 to _ramptTestStartVoltage, rise
                    // from there to testVoltage, then hold for timeStay.
                    ushort timeFrom0To50 = testParameter.TimeSetled;
                    // TimeSetled, Time2Setled and Time3Setled supply the three phase times, in
                    // that order.
                    ushort timeFrom50ToTestVoltage = testParameter.Time2Setled;
                    ushort timeStay = testParameter.Time3Setled;
                    var interruptOnBreakdown = (testParameter.FlagsType & (ulong)EMeasureFlagsType.FlashTestInterruptOnBreakdown) != 0;
                    var ihLimit = (float)testParameter.LimitSetledUp!.Value;
                    var testVoltage = (float)testParameter.ParameterSetled!.Value;
                    
                    ft.SetEvent(new PredefinedEventContainers.StartFlashTestRampEventContainer(interruptOnBreakdown, _ramptTestStartVoltage, testVoltage, ihLimit
                        , timeFrom0To50, timeFrom50ToTestVoltage, timeStay));
                }
                
                break;
            }
            
            // Errors are reset before the board is re-initialised. Both stored parameter sets are
            // then cleared, so no earlier test stays recorded.
            case EPat.Event.ClearErrorsStateIdle:
                ft.SetEvent(new PredefinedEventContainers.ResetErrorsEventContainer());
                ft.SetEvent(new PredefinedEventContainers.InitEventContainer());
                testParameterPremeasureActuall = new TestParameters();
                testParameterMeasureActuall = new TestParameters();
                break;
            
            case EPat.Event.FinishPremeasure:
                ft.SetEvent(new PredefinedEventContainers.FinalEventContainer());
                testParameterPremeasureActuall = new TestParameters();
                testParameterMeasureActuall = new TestParameters();
                break;
            
            // These events need no board command and leave the stored parameters unchanged; event
            // codes with no case are ignored in the same way.
            case EPat.Event.PromptOk:
            case EPat.Event.PowerDown:
            case EPat.Event.ClearKeyPowerPressed:
                break;

            case EPat.Event.Stop:
            {
                // Stop sends only the stop command; unlike FinishPremeasure, it keeps the stored
                // parameters.
                ft.SetEvent(new PredefinedEventContainers.StopEventContainer());
                break;
            }
        }
    }
}
