/*
 * Describes one device by type id, pattern id, name and serial number, with its list of pattern
 * parameters. The constructor starts the texts and the list empty, and PatternId keeps its default
 * of 0.
 */
using System.Collections.Generic;

namespace Telbetor.SF.Workstation
{
    public class WorkstationPattern
    {

        public WorkstationPattern()
        {
            DeviceTypeId = 0;
            DeviceName = string.Empty;
            SerialNumber = string.Empty;
            PatternParameters = new List<WorkstationPatternParameter>();
        }

        public int DeviceTypeId { get; set; }
        public int PatternId { get; set; }
        public string DeviceName { get; set; }
        public string SerialNumber { get; set; }
        public List<WorkstationPatternParameter> PatternParameters { get; set; }
    }
}
