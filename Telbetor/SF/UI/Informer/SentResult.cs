/*
 * Holds a send outcome: a flag that starts false and a message text that starts empty.
 */
using System;

namespace Telbetor.SF.UI.Informer
{
    public class SentResult
    {
        public SentResult()
        {
            OperationResult = false;
            MessageText = String.Empty;
        }
        public string MessageText { get; set; }
        public bool OperationResult { get; set; }
    }
}
