/*
 * Reads aloud the item open in an Outlook inspector window. The constructor subscribes to the
 * inspector's close event and then at once either speaks the item or stops speech, depending on
 * the GUI's speak-on-selection setting. Both overrides check that CurrentItem is a MailItem and
 * otherwise return a fixed message or null.
 */
namespace OutlookOutloud {
    using System.Windows.Forms;
    using Microsoft.Office.Interop.Outlook;
    using OutlookOutloud.Speech;

    public class InspectorWindow : OutlookWindow {
        #region Members

        private Inspector inspector;

        #endregion

        #region Methods

        public InspectorWindow(Inspector anInspector, GuiClass aGuiClass, DorranorSpeech aSpeech)
            : base(aGuiClass, aSpeech, anInspector.CommandBars) {
            inspector = anInspector;
            ((InspectorEvents_10_Event)inspector).Close += new InspectorEvents_10_CloseEventHandler(OnCloseOfWindow);
            // Called only after the inspector field is assigned, because GetMailTextString reads
            // it.
            onOpen();
        }

        private void onOpen() {
            if (guiClass.doSpeakOnSelectionChange()) speech.speak(GetMailTextString(), this); else speech.stop(this);
        }

        protected override string GetMailTextString() {
            if (inspector.CurrentItem is MailItem) {
                MailItem mail = inspector.CurrentItem as MailItem;

                return guiClass.ProcessMailItem(mail);
            } else {
                return "Current Item is not a mail item";
            }
        }

        protected override MailItem GetMailMessage() {
            if (inspector.CurrentItem is MailItem) {
                return inspector.CurrentItem as MailItem;
            } else {
                return null;
            }
        }

        #endregion
    }
}
