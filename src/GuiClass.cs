/*
 * Coordinates the add-in. It holds the Outlook application, one speech object, and the list of
 * open windows. The speech object is shared by the mail processor, every window and every dialog.
 * Connect hooks NewExplorer and NewInspector to the handlers here, and each handler wraps its
 * window in an OutlookWindow subclass. That window later calls OnClosingWindow to leave the list.
 * On successful registration, the spoken prefix is cleared and every tracked window rebuilds its
 * menus.
 */
using System.Windows.Forms;
using System.Collections;
using System.Resources;

using Extensibility;

using Outlook = Microsoft.Office.Interop.Outlook;

using Microsoft.Office.Core;

using OutlookOutloud.Speech;

namespace OutlookOutloud
{
	/// <summary>
	/// Summary for GuiClass.
	/// </summary>
	public class GuiClass
	{
		private Outlook.Application applicationObject;
		
		private DorranorSpeech	speech;
		
		private MailItemProcessor mailItemProcessor;

	    private ArrayList allWindows = new ArrayList(10);

		public GuiClass(Outlook.Application anApplicationObject)
		{
		    // A null value means speak adds no registration prefix.
		    string pleaseRegister = null;
		    if (RegistryAccess.hasRegistrationExpired())
		    {
		        pleaseRegister = Strings.PLEASE_REGISTER; 
		    }

			// The speech object must exist before the processor, because the processor is given
			// it.
			speech = new DorranorSpeech(pleaseRegister);

			applicationObject = anApplicationObject;			

			
			mailItemProcessor = new MailItemProcessor(speech);
		}
		

		public void checkRegistration()
		{
			if (RegistryAccess.getDays2Unregistered() <= Strings.EARLY_WARNING_DAYS)
			{
				PleaseRegisterForm	aForm = new PleaseRegisterForm(speech, this);
				aForm.ShowDialog();
			}
		}

		public void SendRegistrationEmail()
		{
		    // Send dispatches the message at once, without showing it to the user.
		    Outlook.MailItem aMailItem = (Outlook.MailItem)applicationObject.CreateItem(Outlook.OlItemType.olMailItem);
		    
		    aMailItem.To = Strings.EMAIL_ADDRESS;
		    aMailItem.Subject = Strings.REQUEST_REG_CODE;
		    aMailItem.Body = Strings.REQUEST_BODY;
		    aMailItem.Send();
		}
		
		public void InitialExplorerCommandBars ()
		{
		    // ActiveExplorer can return null, for example when Outlook runs without a main window.
		    Outlook.Explorer aNewExplorer = applicationObject.ActiveExplorer();

            // It is possible that there is no active Explorer
            //
		    if (aNewExplorer != null)
		        OnNewExplorerEvent(aNewExplorer);
		}

        public void OnClosingWindow (OutlookWindow aWindow)
		{
		    // ArrayList.Remove does nothing when the window is not in the list.
		    allWindows.Remove(aWindow);
		}
		///////////////////////////////////////////////////////////////////
		///////////////////// Event handlers //////////////////////////////
		///////////////////////////////////////////////////////////////////

		public bool doSpeakOnSelectionChange()
		{
			// Speaking on selection change needs both the setting and an unexpired registration.
			return Speak2MeSettings.SPEAK_ON_MOVE &&
					!RegistryAccess.hasRegistrationExpired();
		}

		public string ProcessMailItem (Outlook.MailItem aMailItem)
		{
			return mailItemProcessor.getMailItemSpeakText (aMailItem);
		}

		public void OnRegistrationClicked (Outlook.MailItem aMailItem)
		{
			if (mailItemProcessor.attemptRegistration(aMailItem))
			{
				// The prefix is cleared before the thank-you message so that message is not
				// prefixed.
				speech.setRegisterString(null);
			    string str = "Thank you for registering " + Strings.APP_NAME + ".";
			    speech.speak(str, this);
			    MessageBox.Show(str, Strings.MESSAGE_BOX_TITLE);

				// Speech runs asynchronously, so it is cut off once the message box is dismissed.
				speech.stop();

                // Rebuilding the menus drops the Register entry, because addButtons adds it only
                // while unregistered.
                foreach (OutlookWindow win in allWindows)
                    win.RedrawMenus();
			}
			else
			{
				RegisterForm aForm = new RegisterForm(Speak2MeSettings.SPEAK_ON_MOVE, speech, this);
				aForm.ShowDialog();
			}
		}

		public void ShowOptionDialog()
		{
			OptionsForm aForm = new OptionsForm (Speak2MeSettings.SPEAK_ON_MOVE,
								 Speak2MeSettings.SPEAK_MAIL_INFO,
								 speech);

			aForm.ShowDialog();
			
			// Both settings are copied back after the dialog closes, however it was closed.
			Speak2MeSettings.SPEAK_MAIL_INFO = aForm.ExtraInfo;
			Speak2MeSettings.SPEAK_ON_MOVE = aForm.OnNewStatus;			
		}	
		
		public void ShowAboutDialog()
		{
			AboutForm aForm = new AboutForm (Speak2MeSettings.SPEAK_ON_MOVE, speech);
			aForm.ShowDialog();
		}	

		public void OnNewInspectorEvent(Outlook.Inspector anInspector)
		{
		    // Inspectors for items other than mail are not tracked and get no add-in toolbar.
		    if (anInspector.CurrentItem is Outlook.MailItem)
		        allWindows.Add(new InspectorWindow(anInspector, this, speech));
		}		

		public void OnNewExplorerEvent(Outlook.Explorer anExplorer)
		{
		        allWindows.Add(new ExplorerWindow(anExplorer, this, speech));
		}		

		public void End()
		{
			// Stops whatever is speaking, whichever window started it.
			speech.stop();
		}
	}
}
