/*
 * Exposes the MPI525 integrator measurements to callers. Each one runs inside a
 * BackgroundProcedure, labelled with the operating message and the controller name, and returns
 * the value that the procedure's lambda stored. The serial communication object is cast to the
 * MPI525 type to reach its internal measurement methods, which build the frame, exchange it and
 * decode the reply. The supply-voltage reading sends two channel-steering calls before it takes
 * the battery measurement.
 */
using Telbetor;
using Telbetor.ComponentModel;
using Telbetor.Devices;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Properties;
using System.Security;
using Telbetor.Security;
using Telbetor.Devices.Products.Communication.FS.Families.MPI520;
using TelbetorDeviceResources = Telbetor.Devices.Properties.Resources;

namespace Telbetor.Devices.Products.Communication.FS.Families.MPI525;

/// <summary>
///     Базовый класс для контроллеров сестемы связи с прибором
/// </summary>
/// <typeparam name="TSerialPortCommunication">
///     Система связи прибором по COM порту, используемая
///     контроллером
/// </typeparam>
/// <typeparam name="TFrameBuilder">Формирователь кадров запросов</typeparam>
public abstract class MPI525SerialController<TSerialPortCommunication, TFrameBuilder> :
    FSDeviceSerialController<TSerialPortCommunication,
        TFrameBuilder>,
    IControllerTestability, ISettingsAutodetection,IDiscoverableDeviceController
    where TSerialPortCommunication : MPI525SerialPortCommunication<TFrameBuilder>,
    new()
    where TFrameBuilder : MPI525FrameBuilder, new()
{
    public override ushort CoeffBatteryIndex => 0x5A;

    public double MeasureIntegrator(IntegrationModeEnum mode, byte count, ushort time, ushort zeroTime, byte shots,
        byte calibrate, ushort coeffID)
    {
        // Starts as NaN, so if Run returns without the lambda assigning it, the caller gets NaN
        // instead of a meaningless number.
        var measureResult = double.NaN;
        BackgroundProcedureController.Run(new BackgroundProcedure(() =>
        {
            // The class constraint requires TSerialPortCommunication to derive from the MPI525
            // communication type that this cast names.
            measureResult =
                ((MPI525SerialPortCommunication<TFrameBuilder>)SerialCommunication).MeasureIntegrator((byte)mode, count,
                    time, zeroTime, shots, calibrate, coeffID);
            // The lambda's result is unused; the measurement leaves through the captured
            // measureResult.
            return null;
        }), TelbetorDeviceResources.M_Operating + " : " + Device.GetControllerName(GetType()));
        return measureResult;
    }

    /// <summary>
    /// Same pattern as MeasureIntegrator, but the mode arrives as a raw byte and no calibrate or
    /// coefficient values are sent.
    /// </summary>
    public double MeasureIntegratorRe(byte mode, byte count, ushort IntTime, ushort ZeroTime, byte Shots)
    {
        var measureResult = double.NaN;
        BackgroundProcedureController.Run(new BackgroundProcedure(() =>
        {
            measureResult =
                ((MPI525SerialPortCommunication<TFrameBuilder>)SerialCommunication).MeasureIntegratorRe(mode, count,
                    IntTime, ZeroTime, Shots);
            return null;
        }), TelbetorDeviceResources.M_Operating + " : " + Device.GetControllerName(GetType()));
        return measureResult;
    }

    public override double GetSupplyVoltageBit()
    {
        // Both steering calls are made before MeasureBattery, so the battery reading is taken only
        // after both channel settings have been sent.
        SterringMeasureChannel(1,8,0);
        SterringMeasureChannel(39, 8, 0);
        return MeasureBattery();
    }
}
