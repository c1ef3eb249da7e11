/*
 * Relays a progress message to two optional receivers: an attached progress view control and the
 * subscribers of MessageSet. SetMessage writes to the control first and then raises the event.
 * Either receiver may be absent, and the control can be replaced at any time through its settable
 * property.
 */
using Telbetor.Logic;
using System;
using System.ComponentModel;

namespace Telbetor.ComponentModel
{
    public class BackgroundProcedureMessenger : Component
    {
        public event EventHandler<MessageSetEventArgs> MessageSet;

        public BackgroundProcedureMessenger()
            : this(null)
        { }

        public BackgroundProcedureMessenger(IBackgroundProcedureProgressViewControl backgroundProcedureProgressViewControl)
            : base()
        {
            BackgroundProcedureProgressViewControl = backgroundProcedureProgressViewControl;
        }

        public IBackgroundProcedureProgressViewControl BackgroundProcedureProgressViewControl { get; set; }

        /// <summary>
        /// With neither a control nor a subscriber the call does nothing, and the event arguments
        /// are only built when someone is listening.
        /// </summary>
        public void SetMessage(string message)
        {
            if (BackgroundProcedureProgressViewControl != null)
            {
                BackgroundProcedureProgressViewControl.SetMessage(message);
            }
            if (MessageSet != null)
            {
                MessageSetEventArgs e = new MessageSetEventArgs();
                e.Message = message;
                MessageSet.Invoke(this, e);
            }
        }
    }
}
