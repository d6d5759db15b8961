using System;

using System.Windows.Forms;

using Microsoft.Win32;

using Extensibility;
using System.Runtime.InteropServices;

using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookOutloud
{
	/// <summary>The object for implementing an Add-in.</summary>
	/// <seealso class='IDTExtensibility2' />
	[GuidAttribute("42FB51A8-7185-4F3D-86B0-A81BC1D2F9DD"), ProgId("OutlookNewAttempt.Connect")]
	public partial class Connect : Extensibility.IDTExtensibility2
	{

		GuiClass		guiClass;

		private Outlook.Inspectors inspectors;
		private Outlook.Explorers explorers;
		private Outlook.Application applicationObject;
		private object addInInstance;

		/// <summary>Implements the constructor for the Add-in object.</summary>
		public Connect()
		{
		}                              

		/// <summary>Implements the OnConnection method of the IDTExtensibility2
		/// interface.  Receives notification that the Add-in is being loaded.</summary>
		/// <param term='application'>Root object of the host application.</param>
		/// <param term='connectMode'>
		/// Describes how the Add-in is being loaded.
		/// </param>
		/// <param term='addInInst'>
		/// Object representing this Add-in.
		/// </param>
		/// <seealso class='IDTExtensibility2' />


		public void OnConnection(object application,
								  Extensibility.ext_ConnectMode connectMode,
								  object addInInst,
								 ref System.Array custom)
		{		
			// The host passes its root object untyped, and Outlook is the only host this add-in
			// casts it to.
			applicationObject = ((Outlook.Application)application);
			addInInstance = addInInst;			

            // do it automatically if not loaded at startup
            //
			if (connectMode != ext_ConnectMode.ext_cm_Startup)
				OnStartupComplete(ref custom);

		}


		/// <summary>Implements the OnDisconnection method of the IDTExtensibility2
		/// interface.  Receives notification that the Add-in is being unloaded.</summary>
		/// <param term='disconnectMode'>
		/// Describes how the Add-in is being unloaded.
		/// </param>
		/// <param term='custom'>
		/// Array of parameters that are host application specific.
		/// </param>
		/// <seealso class='IDTExtensibility2' />
		public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref System.Array custom)
		{		
			// On host shutdown the host has already raised OnBeginShutdown, so it is only called
			// here for other unloads, where it would not otherwise run.
			if (disconnectMode != ext_DisconnectMode.ext_dm_HostShutdown)
				OnBeginShutdown(ref custom);	
			
			// Must sleep long enough to allow the text to speak
			// before ending.
			//
			System.Threading.Thread.Sleep(2000);
			
			// Drops the reference to the host object so it is not kept alive after unload.
			applicationObject = null;
		}

		/// <summary>Implements the OnAddInsUpdate method of the IDTExtensibility2
		/// interface.  Receives notification that the collection of Add-ins has changed.</summary>
		/// <param term='custom'>
		/// Array of parameters that are host application specific.
		/// </param>
		/// <seealso class='IDTExtensibility2' />		
		public void OnAddInsUpdate (ref System.Array custom)
		{
		}

		/// <summary>Implements the OnStartupComplete method of the IDTExtensibility2 interface.
		/// Receives notification that the host application has completed loading.</summary>
		/// <param term='custom'>
		/// Array of parameters that are host application specific.
		/// </param>
		/// <seealso class='IDTExtensibility2' />
		public void OnStartupComplete (ref System.Array custom)
		{
			try
			{
				guiClass = new GuiClass(applicationObject);

				explorers = applicationObject.Explorers;
				inspectors = applicationObject.Inspectors;
				explorers.NewExplorer += new Outlook.ExplorersEvents_NewExplorerEventHandler(guiClass.OnNewExplorerEvent);
				inspectors.NewInspector += new Outlook.InspectorsEvents_NewInspectorEventHandler(guiClass.OnNewInspectorEvent);

				guiClass.InitialExplorerCommandBars();
				guiClass.checkRegistration();
			}
			catch (Exception)
			{
				MessageBox.Show(Strings.FAILURE_TO_LOAD, Strings.MESSAGE_BOX_TITLE);
			}
		}
		
		public void Explorer_CheckForPreviewPane() 
		{	
			
			// Throws if there is no active explorer; the branch currently has no effect.
			if (applicationObject.ActiveExplorer().IsPaneVisible (Microsoft.Office.Interop.Outlook.OlPane.olPreview))
			{
			}
		}	

		/// <summary>Implements the OnBeginShutdown method of the IDTExtensibility2 interface.
		/// Receives notification that the host application is being unloaded.</summary>
		/// <param term='custom'>
		/// Array of parameters that are host application specific.
		/// </param>
		/// <seealso class='IDTExtensibility2' />		
		public void OnBeginShutdown(ref System.Array custom)
		{

			// Stops any speech still playing; throws if the GUI object was never created.
			guiClass.End();

		}
	}
}
