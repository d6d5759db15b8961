using System;
using System.Windows.Forms;
using System.Reflection;

using Office = Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;

using OutlookOutloud.Speech;

namespace OutlookOutloud
{
	/// <summary>
	/// Adds speaking funtionality to the Outlook GUI Application.
	/// </summary>
	public abstract partial class OutlookWindow
	{

        /// <summary>
        /// Names are used as lookup keys when removing the menu and toolbar, so they must match
        /// what was added.
        /// </summary>
        private string	popupMenuName = Strings.APP_NAME_MENU;
		private string 	commandBarName = Strings.APP_NAME;
		
		private Office.CommandBars commandBars;
        protected DorranorSpeech speech;
        protected GuiClass guiClass;
		
		/// <summary>
		/// Static so every window's button tags stay unique, for example "Start0", "Start1".
		/// </summary>
		private static int 		buttonId = 0;
		
        private System.Collections.ArrayList allCommandBarButtons = new System.Collections.ArrayList(10);
      
		public OutlookWindow (GuiClass aGuiClass,  
                    DorranorSpeech aSpeech,
                    Microsoft.Office.Core.CommandBars aCommandBars)
		{
		    speech = aSpeech;
		    guiClass = aGuiClass;
		
		    commandBars = aCommandBars;
		    
			addAllCommandBars ();		    
        }
        
       private void addAllCommandBars ()
       {
			// Old controls are removed first so a redraw does not leave duplicate bars or menus.
			RemoveGui(commandBars);
			addNewCommandBar(commandBars);
			addNewCommandMenu(commandBars);
        }

		/// <summary>
		/// Adds the toolbar, named commandBarName, with the add-in's buttons.
		/// </summary>
		private void addNewCommandBar (Office.CommandBars aCommandBarsObject)
		{
			Office.CommandBar aCommandBar = aCommandBarsObject.Add(commandBarName, Office.MsoBarPosition.msoBarTop, false, true);
			addButtons(aCommandBar.Controls);
			addExtraCommandBarButtons(aCommandBar);
			aCommandBar.Visible = true;
		}

		/// <summary>
		/// Adds the popup menu, captioned popupMenuName, to the menu bar with the add-in's buttons.
		/// </summary>
		private void addNewCommandMenu (Office.CommandBars aCommandBarsObject)
		{
			Office.CommandBarPopup aPopup = (Office.CommandBarPopup)aCommandBarsObject.ActiveMenuBar.Controls.Add(
				Office.MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, true);
			aPopup.Caption = popupMenuName;
			aPopup.Visible = true;
			addButtons(aPopup.Controls);
			addExtraMenuBarButtons(aPopup.CommandBar);
		}

		/// <summary>
		/// The Register entry is only there while the add-in has not been registered.
		/// </summary>
		private void addButtons (Office.CommandBarControls someCommandControls)
		{
			createButton(someCommandControls, "Start", new Office._CommandBarButtonEvents_ClickEventHandler(OnStartButtonClick));
			createButton(someCommandControls, "Stop", new Office._CommandBarButtonEvents_ClickEventHandler(OnStopButtonClick));
			createButton(someCommandControls, "Options", new Office._CommandBarButtonEvents_ClickEventHandler(OnOptionButtonClick));
			if (!RegistryAccess.hasbeenRegistered())
				createButton(someCommandControls, Strings.REGISTER_MENU, new Office._CommandBarButtonEvents_ClickEventHandler(OnRegisterButtonClick));
			createButton(someCommandControls, "Test", new Office._CommandBarButtonEvents_ClickEventHandler(OnTestButtonClick));
			createButton(someCommandControls, "About", new Office._CommandBarButtonEvents_ClickEventHandler(OnAboutButtonClick));
		}
              

		public void OnCloseOfWindow ()
		{
			RemoveGui(commandBars);	
			speech.stop(this);	
			guiClass.OnClosingWindow (this);	
		}
		
		public void RedrawMenus()
		{
		    addAllCommandBars();
		}

		/// <summary>
		/// Will remove the menu bar and toolbar from an Outlook window.
		/// </summary>
		private void RemoveGui (Microsoft.Office.Core.CommandBars aCommandBarsObject)
		{

			Office.CommandBar activeMenuBar = aCommandBarsObject.ActiveMenuBar;

			// Remove the added items from the built-in Tools menu, 
			// if they are there
			//
			try
			{
				// Each removal is attempted separately, so a missing menu does not stop the
				// toolbar from being removed.
				activeMenuBar.Controls[popupMenuName].Delete(1);
			}
			catch (Exception)
			{	
			}

			// Remove the added toolbar, if it is there
			//
			try
			{
				Office.CommandBar oldBar = aCommandBarsObject[commandBarName];
				oldBar.Delete();
			}
			catch (Exception)
			{		
			}

			// Kept buttons hold the Click subscriptions, so clearing the list releases old buttons
			// on a redraw.
			allCommandBarButtons.Clear();
		}
		

		
       ///////////////////////////////////////////////////////////////////
       ///////////////////// Event handlers //////////////////////////////
       ///////////////////////////////////////////////////////////////////


		private void OnStopButtonClick(Office.CommandBarButton cmdBarbutton, ref bool cancel)
		{
			// Exceptions are swallowed so a failure in a handler never propagates into the host's
			// command-bar event.
			try
			{
				speech.stop();
			}
			catch {}
		}

		private void OnOptionButtonClick(Office.CommandBarButton cmdBarbutton, ref bool cancel)
		{
			try
			{
				guiClass.ShowOptionDialog();
			}
			catch {}
		}			
		
		private void OnRegisterButtonClick(Office.CommandBarButton cmdBarbutton, ref bool cancel)
		{
			try
			{
				guiClass.OnRegistrationClicked(GetMailMessage());
			}
			catch {}
		}		
		
		private void OnStartButtonClick(Office.CommandBarButton cmdBarbutton, ref bool cancel)
		{
			try
			{
				speech.speak(GetMailTextString(), this);
			}
			catch {}
		}
		
		private void OnTestButtonClick(Office.CommandBarButton cmdBarbutton, ref bool cancel)
		{
			try
			{
				// A null owner means no window's stop(this) matches, so closing a window does not
				// cut off the test.
				speech.speak("This is a test, so you can see if the text to speech functionality is working and is loud enough to hear.", null);
			}
			catch {}
		}
		
		private void OnAboutButtonClick(Office.CommandBarButton cmdBarButton, ref bool cancel)
		{
			try
			{
				guiClass.ShowAboutDialog();
			}
			catch {}
		}		

		protected virtual void addExtraCommandBarButtons(Office.CommandBar aCommandBar)
		{
		}

		protected virtual void addExtraMenuBarButtons(Office.CommandBar aCommandBar)
		{
		}		
		
		/// <summary>
		/// Create a new button in the given collection.
		/// </summary>
		protected Office.CommandBarButton createButton
		    (Office.CommandBarControls someCommandControls, string aName, 
		    Office._CommandBarButtonEvents_ClickEventHandler aHandlar)
		{
		
			Office.CommandBarButton aButton;
			try
			{
				// Reuses an existing control with this caption; indexing by a name that is not
				// present throws, and that leads to creation.
				aButton = (Office.CommandBarButton)someCommandControls[aName];
			}
			catch (Exception)
			{
				// Not yet defined so create it
				//
				aButton = (Office.CommandBarButton)someCommandControls.Add(Office.MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
			}
		
		    aButton.Caption = aName;
		    aButton.Style = Office.MsoButtonStyle.msoButtonCaption;
		    // A distinct tag per button keeps Office from treating buttons with the same caption
		    // as one control for click events.
		    aButton.Tag = aName + buttonId++;
		    aButton.OnAction = "!<OutlookNewAttempt.Connect>";
		    aButton.Visible = true;
			
		    aButton.Click += aHandlar;
		    aButton.FaceId = 2998;

		    // Holding the reference keeps the COM wrapper, and with it the Click subscription,
		    // alive.
		    allCommandBarButtons.Add(aButton);
		    
        	return aButton;
		}

		/// <summary>
		/// Act on the current state of the Outlook GUI.
		/// </summary>
		protected abstract string GetMailTextString();
		
		/// <summary>
		/// Helper function for when the registration e-mail needs to be set
		/// up.
		/// </summary>
		protected abstract Outlook.MailItem GetMailMessage();

		
	}
}
