/*
 * Produces the text to speak for a mail item and reads registration codes from mail. The spoken
 * text is the body, optionally preceded by a header naming the sender or recipients, the subject
 * and the attachment count. Both methods use a SentOn earlier than one year from now as the test
 * that an item was really sent.
 */
using System;
using System.Windows.Forms;


using Outlook = Microsoft.Office.Interop.Outlook;

using OutlookOutloud.Speech;

namespace OutlookOutloud
{
    // 	Turn a mail item from Outlook into the text
    // 	that is to be spoken.
    //
    public class MailItemProcessor
    {
        private DorranorSpeech speech;

        public MailItemProcessor(DorranorSpeech aSpeech)
        {
            speech = aSpeech;
        }

        public string getMailItemSpeakText(Outlook.MailItem anItem)
        {
            // The header is added only when SPEAK_MAIL_INFO is set. Otherwise only the body is
            // spoken.
            if (Speak2MeSettings.SPEAK_MAIL_INFO)
                return getHeaderInformation(anItem) + anItem.Body;
            else
                return anItem.Body;
        }

        private string getHeaderInformation(Outlook.MailItem anItem)
        {
            String headerInformation = "";

            // MailItem instances often end up with the SentOn set 
            // to "01/01/4501", which generates an error message 
            // when it is passed to the DateTime.ToString method.
            // To prevent this, only use the SentOn is it is 
            // less than one year from the current time.
            // 

            if (anItem.SentOn < DateTime.Now.AddYears(1))
            {
                headerInformation += "Sender. ";
                headerInformation += anItem.SenderName;
            }
            else
            {
                Outlook.Recipients allRecipients = anItem.Recipients;
                if (allRecipients != null)
                {
                    // With zero recipients, the header says so instead of listing names.
                    if (allRecipients.Count == 0)
                        headerInformation = "There are no recipients";
                    else
                    {
                        if (allRecipients.Count == 1)
                            headerInformation = "Recipient.  ";
                        else
                            headerInformation = "Recipients.  ";

                        // The flag puts commas only between names. Two recipients X and Y give
                        // "Recipients.  X, Y .  ".
                        bool first = true;
                        foreach (Outlook.Recipient aRecipient in allRecipients)
                        {
                            if (!first)
                                headerInformation += ", ";
                            headerInformation += aRecipient.Name;
                            first = false;
                        }
                        headerInformation += " .  ";
                    }
                }
                else
                    headerInformation += "There are no recipients";
            }

            string aSubject = anItem.Subject;
            // A null or empty subject adds nothing.
            if (aSubject != null && aSubject.Length > 0)
            {
                headerInformation += ".  Subject.  ";
                headerInformation += aSubject;
            }

            int numberOfAttachments = anItem.Attachments.Count;
            if (numberOfAttachments > 0)
            {
                // Three attachments give ".  There are 3 attachments". One attachment gives ".
                // There is an attachment".
                if (numberOfAttachments > 1)
                    headerInformation += ".  There are " +
                        numberOfAttachments + " attachments";
                else
                    headerInformation += ".  There is an attachment";
            }

            // The header always ends with a "Message." label before the body. For a sent item from
            // X with subject S and no attachments, the header is "Sender. X.  Subject.  S.
            // \n\n\nMessage.  ".
            headerInformation += ".  \n\n\nMessage.  ";
            return headerInformation;
        }

        public bool attemptRegistration(Outlook.MailItem anItem)
        {
            try
            {
                if (anItem == null)
                    return false;

                // Lowercasing makes the sender comparison case-insensitive. A null address throws
                // here, and the catch below turns that into false.
                string fromEmail = anItem.SenderEmailAddress.ToLower();

                // If this mail message was forwarded from the web form address,
                // treat it as sent from the help address.
                //
                if (fromEmail.Equals("webform@mail.example")) fromEmail = "help@vendor.example";

                // Unsent items are rejected by the same one-year test used for the header.
                if (anItem.SentOn >= DateTime.Now.AddYears(1))
                    return false;

                string body = anItem.Body;

                // The code lies between the first '[' and the first ']'. For example, "code [AB12]
                // end" has '[' at 5 and ']' at 10, so Substring(6, 4) yields "AB12". A ']' before
                // the '[', or an empty "[]", is rejected.
                int endBracket = body.IndexOf(']');
                int startBracket = body.IndexOf('[');
                if (startBracket < 0 || endBracket < 0 || endBracket <= startBracket + 1)
                    return false;

                string aRegString = body.Substring(startBracket + 1, endBracket - startBracket - 1);

                // The code is checked against the sender address first, then against an empty
                // sender.
                bool ret = RegistryAccess.attemptRegister(fromEmail, aRegString);
                
                // Try again without a sender address
                if (!ret)
                    ret =  RegistryAccess.attemptRegister("", aRegString);

                return ret;
            }
            catch
            {
                // Any exception, including from Outlook property access, counts as a failed
                // registration.
                return false;
            }
        }

    }

}
