/*
 * Reads aloud the mail selected in an Outlook explorer window. The constructor subscribes to the
 * explorer's selection-change and close events. On a selection change, the first selected item is
 * compared by EntryID with the remembered one, and only a different mail either starts speech or
 * stops it, depending on the GUI setting. GetMailTextString and GetMailMessage each re-read the
 * first selected item and fall back to a fixed message or null when it can't be read as a mail.
 */
namespace OutlookOutloud {
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Outlook;
    using System.Windows.Forms;
    using OutlookOutloud.Speech;

	public class ExplorerWindow : OutlookWindow {
		#region Members
		
		private Explorer explorer;
		private MailItem selectedMailItem;
		
        private CommandBarButton nextMenuItem;
		
		#endregion
		
		#region Methods

		public ExplorerWindow(Explorer anExplorer, GuiClass aGuiClass, DorranorSpeech aSpeech)
			: base(aGuiClass, aSpeech, anExplorer.CommandBars) {
			explorer = anExplorer;
			explorer.SelectionChange += new ExplorerEvents_10_SelectionChangeEventHandler(OnSelectionChange);
			((ExplorerEvents_10_Event)explorer).Close += new ExplorerEvents_10_CloseEventHandler(OnCloseOfWindow);
		}

        protected void OnSelectionChange() {
			try {
				// Selection is indexed from 1. A non-mail item fails the cast, and the catch then
				// clears the remembered mail and stops speech.
				MailItem newMail = (MailItem)explorer.Selection[1];

				// Reselecting the same mail does nothing, so speech already under way isn't
				// restarted.
				if (selectedMailItem == null || selectedMailItem.EntryID != newMail.EntryID) {
					selectedMailItem = newMail;

                    if (guiClass.doSpeakOnSelectionChange())
                        speech.speak(GetMailTextString(), this);
                    else
                        speech.stop(this);
				}
			} catch {
				selectedMailItem = null;
				speech.stop(this);
			}
		}

		protected override string GetMailTextString() {
			try {
				MailItem mail = (MailItem)explorer.Selection[1];

				return guiClass.ProcessMailItem(mail);
			} catch {
				return "No mail message selected";
			}
		}

		protected override MailItem GetMailMessage() {
			try {
				return (MailItem)explorer.Selection[1];
			} catch {
				return null;
			}
		}
		
		private void OnNextButtonClick(CommandBarButton cmdBarbutton, ref bool cancel) {
			try {
			}
			catch { }
			
		}
		#endregion
	}
}
