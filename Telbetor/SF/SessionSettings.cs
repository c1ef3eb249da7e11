/*
 * Base for a session's editable settings. It holds extra tool strip items, an edit form and the
 * owning session, all hidden from property grids and XML serialization, and leaves defaults to
 * subclasses. Preview preparation refreshes culture-specific resources through an overridable hook
 * that does nothing by default.
 */
using System.Windows.Forms;
using System.ComponentModel;
using Telbetor.ComponentModel;
using Telbetor.UI;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Telbetor.SF
{
    public abstract class SessionSettings : GlobalizedPropertiesContainer
    {
        /// <summary>
        /// These two attributes apply to the field declared below them.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]

        private Collection<ToolStripItem> m_AdditionalToolStripItems;

        #region Properties
        [Browsable(false)]
        [XmlIgnore]
        public Collection<ToolStripItem> AdditionalToolStripItems
        {
            // There is only a getter, so callers add to the collection made in the constructor
            // instead of replacing it.
            get { return m_AdditionalToolStripItems; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public Form SettingsEditForm
        {
            get;
            set;
        }

        [Browsable(false)]
        [XmlIgnore]
        public Session Session
        {
            get;
            set;
        }

        #endregion

        #region Constructors
        protected SessionSettings()
        {
            m_AdditionalToolStripItems = new Collection<ToolStripItem>();
        }
        #endregion

        #region Interfaces
        /// <summary>
        /// An override that does not call the base or UpdateCultureSpecificResources skips the
        /// resource refresh during preview preparation.
        /// </summary>
        public virtual void DoSessionDependentPreviewPreparationWorks()
        {
            UpdateCultureSpecificResources();
        }

        public virtual void UpdateCultureSpecificResources()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Same effect as assigning the Session property directly.
        /// </summary>
        public void SetSession(Session session)
        {
            Session = session;
        }
        #endregion

        #region AbstractMethods
        public abstract void SetDefault();
        #endregion
    }
}
