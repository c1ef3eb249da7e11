/*
 * Runs either the real path or the virtual path of a module, chosen by its VirtualModule flag, and
 * invokes only the chosen delegate. The first overload returns a fixed value for a virtual module
 * without calling func. The second overload takes both paths as delegates. The void overload does
 * nothing for a virtual module when no virtual action is given.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Telbetor.Devices.ElvaLix
{
    public static class VirtualableModuleExtension
    {
        [SuppressMessage("ReSharper", "UnusedMember.Global", Justification = "Extension method")]
        public static T VirtualModuleExecutor<T>(this IVirtualableModule virtualModule, Func<T> func, T returnIfVirtual)
        {
            if (virtualModule.VirtualModule)
            {
                return returnIfVirtual;
            }
            else
            {
                return func();
            }
        }

        [SuppressMessage("ReSharper", "UnusedMember.Global", Justification = "Extension method")]
        public static T VirtualModuleExecutor<T>(this IVirtualableModule virtualModule, Func<T> funcReal, Func<T> funcVirtual)
        {
            if (!virtualModule.VirtualModule)
            {
                return funcReal();
            }

            return funcVirtual();
        }

        [SuppressMessage("ReSharper", "UnusedMember.Global", Justification = "Extension method")]
        public static void VirtualModuleExecutor(this IVirtualableModule virtualModule, Action funcReal, Action? funcVirtual = null)
        {
            if (virtualModule.VirtualModule)
            {
                funcVirtual?.Invoke();
            }
            else
            {
                funcReal();
            }
        }
    }
}
