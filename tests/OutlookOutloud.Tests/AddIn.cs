using System;
using System.IO;
using System.Linq;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Xunit;
using Forms = System.Windows.Forms;

namespace OutlookOutloud.Tests
{
	[CollectionDefinition("Add-in")]
	public class AddInCollection : ICollectionFixture<TrialStart>
	{
	}

	/// <summary>
	/// The add-in reads its trial state from the registry once per process. So that every run
	/// starts on the first day of the trial, FirstRun is set to today while that state is read,
	/// and the old value is put back at once.
	/// </summary>
	public class TrialStart
	{
		public TrialStart()
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\VoiceOutlook"))
			{
				object old = key.GetValue("FirstRun");
				key.SetValue("FirstRun", DateTime.Now.ToString("MMddyyyy"));
				RegistryAccess.getDays2Unregistered();
				if (old == null)
					key.DeleteValue("FirstRun");
				else
					key.SetValue("FirstRun", old);
			}
		}
	}

	/// <summary>
	/// Does Outlook's part for the tests: loads the add-in and clicks its buttons.
	/// </summary>
	static class AddIn
	{
		public static readonly string[] Entries = { "Start", "Stop", "Options", "&Register", "Test", "About" };

		public static Connect Load(Application anApplication)
		{
			Connect connect = new Connect();
			Array custom = new object[0];
			connect.OnConnection(anApplication, ext_ConnectMode.ext_cm_Startup, null, ref custom);
			connect.OnStartupComplete(ref custom);
			return connect;
		}

		public static MailItem Mail(string anEntryId, string aSender, string aSubject, string aBody)
		{
			return new MailItem { EntryID = anEntryId, SenderName = aSender, SenderEmailAddress = "ann@example.org",
				Subject = aSubject, Body = aBody, SentOn = DateTime.Now.AddDays(-1) };
		}

		public static CommandBarButton Button(CommandBars someBars, string aCaption)
		{
			return (CommandBarButton)someBars[Strings.APP_NAME].Controls[aCaption];
		}

		public static string[] ToolbarCaptions(CommandBars someBars)
		{
			return Captions(someBars[Strings.APP_NAME].Controls);
		}

		public static string[] MenuCaptions(CommandBars someBars)
		{
			return Captions(((CommandBarPopup)someBars.ActiveMenuBar.Controls[Strings.APP_NAME_MENU]).Controls);
		}

		private static string[] Captions(CommandBarControls someControls)
		{
			return someControls.Cast<CommandBarControl>().Select(aControl => aControl.Caption).ToArray();
		}

		/// <summary>What the stand-ins print while the action runs.</summary>
		public static string Output(Action anAction)
		{
			TextWriter old = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				anAction();
			}
			finally
			{
				Console.SetOut(old);
			}
			return output.ToString();
		}

		/// <summary>Acts on the next modal dialog of that type once it is shown.</summary>
		public static void WhenDialogOpens<T>(Action<T> anAction) where T : Forms.Form
		{
			Forms.Timer timer = new Forms.Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				T form = Forms.Application.OpenForms.OfType<T>().FirstOrDefault(aForm => aForm.Visible);
				if (form != null)
				{
					timer.Dispose();
					anAction(form);
				}
			};
			timer.Start();
		}
	}
}
