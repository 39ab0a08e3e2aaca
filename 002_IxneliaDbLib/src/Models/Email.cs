/*
 * Outgoing email model holding the recipient, subject, content, a priority flag and an attachment
 * list. The constructor creates the attachment list empty, so callers can add to it at once.
 */
using System.Collections.ObjectModel;

namespace IxneliaDbLib.Models
{
    public class Email : GenericModel
    {
        public Email()
        {
            Attachments = new ObservableCollection<EmailAttachment>();
        }

        public string Recipient { get; set; }

        public string Subject { get; set; }

        public string Content { get; set; }

        public ObservableCollection<EmailAttachment> Attachments { get; set; }
        public bool IsPriority { get; set; }
    }
}
