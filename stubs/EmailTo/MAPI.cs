// Stand-in for the EmailTo library, which hands a mail with attachments to the Windows MAPI mail
// client (Outlook) for the user to send. There is no MAPI client here, so SendMailPopup says so
// and sends nothing.
using System.Collections.Generic;
using System.Windows.Forms;

namespace EmailTo
{
    public class MAPI
    {
        private readonly List<string> attachments = new List<string>();

        public void AddAttachment(string strAttachmentFileName)
        {
            attachments.Add(strAttachmentFileName);
        }

        public void SendMailPopup(string strSubject, string strBody)
        {
            MessageBox.Show("No MAPI mail client is present, so \"" + strSubject + "\" with " + attachments.Count +
                            " attachment(s) was not sent.", "MAPI", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
