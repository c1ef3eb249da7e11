/*
 * Groups CMCParameter records under one issue, with its date, a user id, an accessibility flag and
 * a comment.
 */
using System;
using System.Collections.ObjectModel;

namespace Telbetor.SF.CommonPrototypes.Properties
{
    public class CMCParameterSet
    {
        private Collection<CMCParameter> _cmcParameters;
        public CMCParameterSet()
        {
            IssueNumber = 0;
            IssueDate = DateTime.MinValue;
            Accessible = false;
            UserId = String.Empty;
            Comment = String.Empty;
            _cmcParameters = new Collection<CMCParameter>();
        }

        public int IssueNumber { get; set; }
        public DateTime IssueDate { get; set; }
        public bool Accessible { get; set; }                    
        public String UserId { get; set; }                     
        public String Comment { get; set; }
        /// <summary>
        /// Only a getter is exposed, so the collection made in the constructor is never null and is
        /// filled in place.
        /// </summary>
        public Collection<CMCParameter> CMCParameters { get { return _cmcParameters; } }
    }
}
