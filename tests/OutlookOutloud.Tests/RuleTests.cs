/*
 * Exercises the add-in's rules: the spoken mail header, rejection of bad registration mails,
 * persistence of boolean settings, hotkey wording for controls, the trial countdown read from the
 * registry, and the date code round trip. Several tests change shared state (the static
 * SPEAK_MAIL_INFO flag, the VoiceOutlook registry key and the static regAccess field), and the
 * registry test restores what it changed.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;
using Forms = System.Windows.Forms;
using MailItem = Microsoft.Office.Interop.Outlook.MailItem;

namespace OutlookOutloud.Tests
{
	/// <summary>
	/// Tests in one xUnit collection never run in parallel with each other, so their changes to
	/// shared static and registry state do not overlap.
	/// </summary>
	[Collection("Add-in")]
	public class RuleTests
	{
		[Fact]
		public void HeaderNamesTheSenderOfASentMailAndTheRecipientsOfAnUnsentOne()
		{
			MailItemProcessor processor = new MailItemProcessor(null);
			// The header is spoken only while this flag is set. The last assertion turns it off
			// and gets the body alone, and the test leaves it off.
			Speak2MeSettings.SPEAK_MAIL_INFO = true;

			Assert.Equal("Sender. Ann.  Subject.  Lunch.  \n\n\nMessage.  Body",
				processor.getMailItemSpeakText(AddIn.Mail("1", "Ann", "Lunch", "Body")));

			MailItem unsent = new MailItem { Subject = "", Body = "Body" };
			Assert.Equal("There are no recipients.  \n\n\nMessage.  Body", processor.getMailItemSpeakText(unsent));

			unsent.Recipients.Add("Bob");
			unsent.Attachments.Add("a.txt");
			// One recipient and one attachment give singular wording, and the empty subject is
			// left out. The next case, with two of each and a subject, gives plural wording and
			// the count.
			Assert.Equal("Recipient.  Bob .  .  There is an attachment.  \n\n\nMessage.  Body", processor.getMailItemSpeakText(unsent));

			unsent.Recipients.Add("Cy");
			unsent.Attachments.Add("b.txt");
			unsent.Subject = "Plans";
			Assert.Equal("Recipients.  Bob, Cy .  .  Subject.  Plans.  There are 2 attachments.  \n\n\nMessage.  Body",
				processor.getMailItemSpeakText(unsent));

			Speak2MeSettings.SPEAK_MAIL_INFO = false;
			Assert.Equal("Body", processor.getMailItemSpeakText(unsent));
		}

		[Fact]
		public void RegistrationRefusesAMailWithoutAValidCode()
		{
			MailItemProcessor processor = new MailItemProcessor(null);

			// Covers a null mail, no brackets, empty brackets, reversed brackets and a wrong code.
			// The final check confirms none of them recorded a registration.
			Assert.False(processor.attemptRegistration(null));
			Assert.False(processor.attemptRegistration(AddIn.Mail("1", "Ann", "Code", "There is no code here.")));
			Assert.False(processor.attemptRegistration(AddIn.Mail("2", "Ann", "Code", "Your code is [].")));
			Assert.False(processor.attemptRegistration(AddIn.Mail("3", "Ann", "Code", "Your code is ]ABCDEF[.")));
			Assert.False(processor.attemptRegistration(AddIn.Mail("4", "Ann", "Code", "Your code is [WRONG-CODE].")));
			Assert.False(RegistryAccess.hasbeenRegistered());
		}

		[Fact]
		public void SettingsFileKeepsBooleansAcrossLoadsAndIgnoresOtherText()
		{
			// A fresh GUID name keeps runs from sharing a file, and the finally block removes it.
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
			try
			{
				SettingsFile file = new SettingsFile(path);
				Assert.True(file.getBooleanSetting("A", true));
				file.setBooleanSetting("A", false);
				file.setBooleanSetting("B", true);

				// A new instance reads from disk, so these checks prove the earlier sets were
				// written out.
				SettingsFile reloaded = new SettingsFile(path);
				Assert.False(reloaded.getBooleanSetting("A", true));
				Assert.True(reloaded.getBooleanSetting("B", false));

				// "yes" is not read as a boolean, so the caller's default comes back either way.
				File.WriteAllText(path, "<Root><Setting Name=\"A\" Value=\"yes\" /></Root>");
				reloaded = new SettingsFile(path);
				Assert.True(reloaded.getBooleanSetting("A", true));
				Assert.False(reloaded.getBooleanSetting("A", false));

				// Even from unparseable XML, a set still produces a file that a fresh instance
				// reads back.
				File.WriteAllText(path, "<Root>");
				reloaded = new SettingsFile(path);
				reloaded.setBooleanSetting("B", false);
				Assert.False(new SettingsFile(path).getBooleanSetting("B", true));
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void SpokenControlsNameTheirHotkey()
		{
			// A single ampersand marks the hotkey letter and "&&" is a literal ampersand, so the
			// second button's hotkey is C. A trailing "&" gives no hotkey.
			Assert.Equal("&StartButton.  .  Hot key is Alt S.  ", FormTools.makePlayStringButton(new Forms.Button { Text = "&Start" }));
			Assert.Equal("Save && &CloseButton.  .  Hot key is Alt C.  ", FormTools.makePlayStringButton(new Forms.Button { Text = "Save && &Close" }));
			Assert.Equal("Go&Button.  .  ", FormTools.makePlayStringButton(new Forms.Button { Text = "Go&" }));
			Assert.Equal("Checkbox Selected: Save & Close.  ",
				FormTools.makePlayStringCheckbox(new Forms.CheckBox { Text = "Save && &Close", Checked = true }));
		}

		[Fact]
		public void TrialLastsThirtyDaysFromTheFirstRunAndExpiresTwoDaysLater()
		{
			// The private static instance is swapped for one built by the non-public constructor,
			// so it rereads FirstRun. The finally block puts the saved instance back.
			FieldInfo current = typeof(RegistryAccess).GetField("regAccess", BindingFlags.NonPublic | BindingFlags.Static);
			object saved = current.GetValue(null);
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\VoiceOutlook"))
			{
				object old = key.GetValue("FirstRun");
				try
				{
					// Expected results are 4 days left and not expired at 25 days back, and -3 and
					// expired at 33 days back.
					key.SetValue("FirstRun", DateTime.Now.AddDays(-25).ToString("MMddyyyy"));
					current.SetValue(null, Activator.CreateInstance(typeof(RegistryAccess), true));
					Assert.Equal(4, RegistryAccess.getDays2Unregistered());
					Assert.False(RegistryAccess.hasRegistrationExpired());

					key.SetValue("FirstRun", DateTime.Now.AddDays(-33).ToString("MMddyyyy"));
					current.SetValue(null, Activator.CreateInstance(typeof(RegistryAccess), true));
					Assert.Equal(-3, RegistryAccess.getDays2Unregistered());
					Assert.True(RegistryAccess.hasRegistrationExpired());
				}
				finally
				{
					if (old == null)
						key.DeleteValue("FirstRun");
					else
						key.SetValue("FirstRun", old);
					current.SetValue(null, saved);
				}
			}
		}

		[Fact]
		public void ADateComesBackFromItsCode()
		{
			RegistrationCode code = new RegistrationCode();
			for (int month = 1; month <= 12; month++)
			{
				// Days 17 to 28 exist in every month. Only the date part must survive the round
				// trip, so 15:30 is dropped.
				DateTime date = new DateTime(2026, month, month + 16, 15, 30, 0);
				Assert.Equal(date.Date, code.unscrambleDate(code.ScrambleDate(date)));
			}
			// An unreadable code yields DateTime.MinValue.
			Assert.Equal(DateTime.MinValue, code.unscrambleDate("notacode"));
		}
	}
}
