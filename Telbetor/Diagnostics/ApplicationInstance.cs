/*
 * Looks for another running copy of the program and keeps a process-wide list of session run
 * arguments. FindRunningInstance compares processes that share the current process name, skips the
 * current one, and returns the first whose main module path equals the given assembly's location,
 * or null when none matches.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using Telbetor.Enums;
using Telbetor.Hal.MultiPlatform;

namespace Telbetor.Diagnostics
{
    public static class ApplicationInstance
    {
        public static Process FindRunningInstance(Assembly assembly)
        {
            Process current = Process.GetCurrentProcess();
            foreach (Process process in Process.GetProcessesByName(current.ProcessName))
            {
                if (process.Id != current.Id)
                {
                    // Compares the assembly path, with slashes turned into backslashes, to the
                    // candidate process's main module.
                    if (assembly.Location.Replace("/", "\\") == process.MainModule.FileName)
                    {
                        return process;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The static constructor creates this list empty, so it is non-null until something
        /// assigns null to it.
        /// </summary>
        public static List<SessionTypesArguments> RunArguments { get; set; }

        static ApplicationInstance()
        {
            RunArguments = new List<SessionTypesArguments>();
        }
    }
}
