/*
 * Adds a functionality to the typed device, exposed as Realizer. It lists as possible controllers
 * each type in the functionality's assembly that implements an interface whose simple name matches
 * TFunctionality's name.
 */
using System;
using System.Collections.ObjectModel;
using JetBrains.Annotations;

namespace Telbetor.Devices;

public abstract class ParameterizedControlledFunctionalityDevice<TDeviceSettings, TFunctionality> : ParameterizedControlledDevice<TDeviceSettings> where TDeviceSettings : ControlledDeviceSettings, new()
{
    [CanBeNull]
    public abstract TFunctionality Realizer { get; }

    protected override Collection<Type> ProduceControllers()
    {
        var asm = typeof(TFunctionality).Assembly;
        var result = new Collection<Type>();

        foreach (var type in asm.GetTypes())
        {
            // Matching uses the simple type name only, so namespaces are not compared.
            if (type.GetInterface(typeof(TFunctionality).Name) != null)
            {
                result.Add(type);
            }
        }

        return result;
    }
}
