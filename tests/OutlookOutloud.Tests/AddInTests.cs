/*
 * xUnit tests that act as the user and the host. Each test gets a new Application with one
 * explorer and a freshly loaded Connect. It then selects or opens mails, executes the add-in's
 * buttons or answers its dialogs, and checks the command bars, the Speak2MeSettings values and the
 * printed SPEAK, SPEAK STOP and SENT lines captured by AddIn.Output. Speak2MeSettings is static
 * and shared across tests, so each test sets the values it relies on itself.
 */
using System;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Xunit;
using Forms = System.Windows.Forms;

namespace OutlookOutloud.Tests
{
	/// <summary>
	/// The collection shares one TrialStart, built before the first test, and xUnit runs the tests
	/// of a collection one at a time, which keeps the static settings from changing under a running
	/// test.
	/// </summary>
	[Collection("Add-in")]
	public class AddInTests
	{
		private readonly Application application = new Application();
		private readonly Explorer explorer;

		/// <summary>
		/// xUnit makes a new instance for each test. The explorer exists before Load, as in
		/// OutlookHost.
		/// </summary>
		public AddInTests()
		{
			explorer = application.Explorers.Add();
			AddIn.Load(application);
		}

		[Fact]
		public void LoadingGivesEachWindowTheToolbarAndMenuUntilItCloses()
		{
			Assert.Equal(AddIn.Entries, AddIn.ToolbarCaptions(explorer.CommandBars));
			Assert.Equal(AddIn.Entries, AddIn.MenuCaptions(explorer.CommandBars));

			// Inspectors.Add raises NewInspector, so the add-in's bars are in place before Add
			// returns.
			Inspector inspector = application.Inspectors.Add(AddIn.Mail("1", "Ann", "Lunch", "At noon."));
			Assert.Equal(AddIn.Entries, AddIn.ToolbarCaptions(inspector.CommandBars));
			Assert.Equal(AddIn.Entries, AddIn.MenuCaptions(inspector.CommandBars));

			inspector.Close();
			// After Close only the built-in menu bar is left, and it is empty; the explorer's
			// toolbar is untouched.
			Assert.Equal(new[] { "Menu Bar" }, inspector.CommandBars.Cast<CommandBar>().Select(aBar => aBar.Name));
			Assert.Equal(0, inspector.CommandBars.ActiveMenuBar.Controls.Count);
			Assert.Equal(AddIn.Entries, AddIn.ToolbarCaptions(explorer.CommandBars));
		}

		[Fact]
		public void SelectingOrOpeningAMailReadsItWhenThatOptionIsOn()
		{
			Speak2MeSettings.SPEAK_ON_MOVE = true;
			Speak2MeSettings.SPEAK_MAIL_INFO = false;

			// Trim drops WriteLine's line end. With SPEAK_MAIL_INFO off, only the body is spoken.
			Assert.Equal("SPEAK: At noon.", AddIn.Output(() => explorer.Select(AddIn.Mail("1", "Ann", "Lunch", "At noon."))).Trim());
			Assert.Equal("SPEAK: Tea?", AddIn.Output(() => application.Inspectors.Add(AddIn.Mail("2", "Bob", "Tea", "Tea?"))).Trim());

			Speak2MeSettings.SPEAK_ON_MOVE = false;
			Assert.DoesNotContain("SPEAK:", AddIn.Output(() => explorer.Select(AddIn.Mail("3", "Cy", "Art", "Come."))));
		}

		[Fact]
		public void StartReadsTheSelectedMailWithItsHeader()
		{
			// With reading on move off, selecting prints nothing, so the capture holds only what
			// Start speaks.
			Speak2MeSettings.SPEAK_ON_MOVE = false;
			Speak2MeSettings.SPEAK_MAIL_INFO = true;
			explorer.Select(AddIn.Mail("1", "Ann", "Lunch", "At noon."));

			string said = AddIn.Output(() => AddIn.Button(explorer.CommandBars, "Start").Execute());

			Assert.Equal("SPEAK: Sender. Ann.  Subject.  Lunch.     Message.  At noon.", said.Trim());
		}

		[Fact]
		public void StopPurgesTheVoice()
		{
			Assert.Equal("SPEAK STOP", AddIn.Output(() => AddIn.Button(explorer.CommandBars, "Stop").Execute()).Trim());
		}

		[Fact]
		public void TestSpeaksTheTestSentence()
		{
			string said = AddIn.Output(() => AddIn.Button(explorer.CommandBars, "Test").Execute());

			Assert.StartsWith("SPEAK: This is a test, so you can see if the text to speech functionality is working", said);
		}

		[Fact]
		public void OptionsKeepWhatIsTickedOnOkAndAreSavedToTheSettingsFile()
		{
			Speak2MeSettings.SPEAK_ON_MOVE = true;
			Speak2MeSettings.SPEAK_MAIL_INFO = true;

			// Registered before Execute, because Execute shows the dialog modally and returns only
			// after it closes; the timer checks for the dialog every 50 ms.
			AddIn.WhenDialogOpens<OptionsForm>(form =>
			{
				foreach (Forms.CheckBox box in form.Controls.OfType<Forms.CheckBox>())
					box.Checked = false;
				((Forms.Button)form.AcceptButton).PerformClick();
			});
			AddIn.Button(explorer.CommandBars, "Options").Execute();

			Assert.False(Speak2MeSettings.SPEAK_ON_MOVE);
			Assert.False(Speak2MeSettings.SPEAK_MAIL_INFO);
			// The file is read back with a default of true, so false shows that the value was
			// written.
			SettingsFile file = new SettingsFile("Speak2MeSettings.Xml");
			Assert.False(file.getBooleanSetting("SpeakOnMove", true));
			Assert.False(file.getBooleanSetting("SpeakMailInfo", true));

			AddIn.WhenDialogOpens<OptionsForm>(form =>
			{
				foreach (Forms.CheckBox box in form.Controls.OfType<Forms.CheckBox>())
					box.Checked = true;
				// Closing without OK makes the dialog return the values it opened with, so the
				// ticks set above are ignored.
				form.Close();
			});
			AddIn.Button(explorer.CommandBars, "Options").Execute();

			Assert.False(Speak2MeSettings.SPEAK_ON_MOVE);
			Assert.False(Speak2MeSettings.SPEAK_MAIL_INFO);
		}

		[Fact]
		public void AboutShowsTheVersion()
		{
			string shown = null;
			AddIn.WhenDialogOpens<AboutForm>(form =>
			{
				// The label texts are joined with "|", so one Contains check covers all of them.
				shown = string.Join("|", form.Controls.OfType<Forms.Label>().Select(aLabel => aLabel.Text));
				form.Close();
			});
			AddIn.Button(explorer.CommandBars, "About").Execute();

			Assert.Contains(Strings.APP_NAME + " " + Strings.VERSION_STRING, shown);
		}

		[Fact]
		public void RegisterWithoutACodeOpensTheRegisterDialogWhoseSendEmailMailsTheHelpAddress()
		{
			explorer.Select(AddIn.Mail("1", "Ann", "Lunch", "No code here."));
			AddIn.WhenDialogOpens<RegisterForm>(form => ((Forms.Button)form.Controls["SendEmailButton"]).PerformClick());

			string output = AddIn.Output(() => AddIn.Button(explorer.CommandBars, "&Register").Execute());

			// MailItem.Send prints the recipient and subject in this form. The toolbar check that
			// follows shows that registering left the buttons as they were.
			Assert.Contains("SENT: to=" + Strings.EMAIL_ADDRESS + " subject=" + Strings.REQUEST_REG_CODE, output);
			Assert.Equal(AddIn.Entries, AddIn.ToolbarCaptions(explorer.CommandBars));
		}
	}
}
