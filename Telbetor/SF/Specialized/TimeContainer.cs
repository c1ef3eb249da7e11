using System;

namespace Telbetor.SF.Specialized
{
    /// <summary>
    /// One manually timed interval of a step; DateTime.MinValue marks an end that is not set yet.
    /// </summary>
    public class TimeContainer
    {
        public TimeContainer()
        {
            StartTime = DateTime.MinValue;
            StopTime = DateTime.MinValue;
        }

        public DateTime StartTime { get; set; }

        public DateTime StopTime { get; set; }
    }
}
