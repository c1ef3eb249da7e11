/*
 * Groups CMCParameter entries under one issue with its date, access flag, user id and comment. The
 * constructor gives a non-null empty list, so entries can be added without a null check.
 */
using System;
using System.Collections.Generic;

namespace Telbetor.SF.Workstation
{
    public class CMCParametersSet
    {
        public CMCParametersSet()
        {
            IssueNumber = 0;
            IssueDate = DateTime.MinValue;
            Accessible = false;
            UserId = string.Empty;
            Comment = string.Empty;
            CMCParameters = new List<CMCParameter>();
        }

        public int IssueNumber { get; set; }
        public DateTime IssueDate { get; set; }
        public bool Accessible { get; set; }
        public string UserId { get; set; }
        public string Comment { get; set; }
        public List<CMCParameter> CMCParameters { get; set; } // Критерии 
    }
}
