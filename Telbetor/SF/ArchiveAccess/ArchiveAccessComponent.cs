/*
 * Holds a title, an icon and a RunArchiveAccess value for one archive-access entry. The two public
 * constructors differ only in whether the icon is passed in or taken from Resources.I_Reports.
 */
using Telbetor.SF.Properties;
using System.Drawing;

namespace Telbetor.SF.ArchiveAccess
{
    public class  ArchiveAccessComponent
    {
        /// <summary>
        /// Chains to the private parameterless constructor, which does nothing, and then sets all
        /// three properties.
        /// </summary>
        public ArchiveAccessComponent(RunArchiveAccess runArchiveAccess, Image icon, string archiveAccessTitle) : this()
        {
            Icon = icon;
            RunArchiveAccess = runArchiveAccess;
            ArchiveAccessTitle = archiveAccessTitle;
        }

        public ArchiveAccessComponent(RunArchiveAccess runArchiveAccess, string archiveAccessTitle)
        {
            Icon = Resources.I_Reports;
            RunArchiveAccess = runArchiveAccess;
            ArchiveAccessTitle = archiveAccessTitle;
        }

        ArchiveAccessComponent()
        {

        }

        public string ArchiveAccessTitle { get; set; }

        public System.Drawing.Image Icon { get; set; }

        public RunArchiveAccess RunArchiveAccess { get; set; }
    }
}
