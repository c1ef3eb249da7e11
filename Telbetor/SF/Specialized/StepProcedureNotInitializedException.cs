/*
 * Defines a serializable exception type whose constructors all forward to System.Exception;
 * without arguments, the message comes from a project resource string rather than a literal.
 */
using Telbetor.SF.Properties;
using System;
using System.Reflection.Emit;

namespace Telbetor.SF.Specialized
{
#pragma warning disable CA2229, SYSLIB0051 // Implement serialization constructors
    [Serializable]
    public class StepProcedureNotInitializedException : System.Exception
    {
        public StepProcedureNotInitializedException() : base(Resources.M_StageProdureNotInitialized) { }        
        public StepProcedureNotInitializedException(string message) : base(message) { }
        public StepProcedureNotInitializedException(string message, Exception innerException)
            : base(message, innerException) { }
        protected StepProcedureNotInitializedException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }
#pragma warning restore CA2229, SYSLIB0051 // Implement serialization constructors
}
