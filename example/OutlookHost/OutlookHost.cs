// Does Outlook's part for the add-in, with the stand-ins from stubs/: opens one explorer on the
// mail files named as arguments, loads Connect as Outlook does at start-up, then runs the
// commands read from standard input, one a line (see the README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace OutlookOutloud.Example
{
	/// <summary>
	/// Mails are numbered by argument position: the first path becomes mail "1" with EntryID "1",
	/// and "select 2" or "open 2" uses mails[1].
	/// </summary>
	static class OutlookHost
	{
		[STAThread]
		static void Main(string[] args)
		{
			List<MailItem> mails = args.Select((path, index) => ReadMail(path, (index + 1).ToString())).ToList();
			// The explorer is added before the add-in connects, so its NewExplorer event is raised
			// while no handler can be attached yet; it still sits in the open list that
			// Application.ActiveExplorer reads.
			Application application = new Application();
			Explorer explorer = application.Explorers.Add();
			// Open mail windows as a stack: the newest one receives toolbar and menu commands, and
			// "close" closes it.
			List<Inspector> inspectors = new List<Inspector>();

			IDTExtensibility2 addIn = new Connect();
			// The same empty array goes by reference through connection and shutdown, in Outlook's
			// start-up order, which is then reversed at the end.
			Array custom = new object[0];
			addIn.OnConnection(application, ext_ConnectMode.ext_cm_Startup, null, ref custom);
			addIn.OnStartupComplete(ref custom);

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				// The command is echoed first, so each command appears above the lines it causes.
				Console.WriteLine("> " + line);
				string command = line.Split(' ')[0];
				// "click Start" gives the command "click" and the argument "Start"; a one-word
				// line gives an empty argument.
				string argument = line.Substring(command.Length).Trim();
				// Chosen before the command runs: the newest inspector's bars while any mail
				// window is open, otherwise the explorer's.
				CommandBars bars = inspectors.Count > 0 ? inspectors.Last().CommandBars : explorer.CommandBars;
				// A non-numeric or empty argument leaves the number at 0, which the range check
				// below rejects; "open 3" with two mails is rejected too.
				int.TryParse(argument, out int number);
				if (command == "quit")
					break;
				else if ((command == "select" || command == "open") && (number < 1 || number > mails.Count))
					Console.WriteLine("There is no mail " + argument);
				else if (command == "select")
					explorer.Select(mails[number - 1]);
				else if (command == "open")
					inspectors.Add(application.Inspectors.Add(mails[number - 1]));
				else if (command == "close" && inspectors.Count > 0)
				{
					Inspector inspector = inspectors.Last();
					// It is removed before Close, so the commands that follow fall back to the
					// previous window or the explorer.
					inspectors.Remove(inspector);
					inspector.Close();
					Console.WriteLine("Closed the mail window; the add-in's controls left in it: "
						+ Controls(inspector.CommandBars, false).Concat(Controls(inspector.CommandBars, true)).Count());
				}
				else if (command == "click" || command == "menu")
				{
					// Ampersands are dropped before comparing, so "click Register" finds
					// "&Register"; the first matching button wins.
					CommandBarButton button = Controls(bars, command == "menu").OfType<CommandBarButton>()
						.FirstOrDefault(aButton => aButton.Caption.Replace("&", "") == argument);
					if (button == null)
						Console.WriteLine("There is no " + (command == "menu" ? "menu entry " : "button ") + argument);
					else
						button.Execute();
				}
				else if (command == "bars")
				{
					// Every bar other than the menu bar is listed as a toolbar, and each popup on
					// the menu bar as a menu.
					foreach (CommandBar bar in bars.Cast<CommandBar>().Where(aBar => aBar != bars.ActiveMenuBar))
						Console.WriteLine("toolbar " + bar.Name + ": " + Captions(bar.Controls));
					foreach (CommandBarPopup popup in bars.ActiveMenuBar.Controls.OfType<CommandBarPopup>())
						Console.WriteLine("menu " + popup.Caption + ": " + Captions(popup.Controls));
				}
				else if (line.Length > 0)
					Console.WriteLine("Unknown command: " + line);
			}

			// Reached on "quit" or at the end of input.
			addIn.OnBeginShutdown(ref custom);
			addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
		}

		/// <summary>The controls of the add-in's toolbar, or of its menu.</summary>
		static IEnumerable<CommandBarControl> Controls(CommandBars someBars, bool aMenu)
		{
			// Menu: the controls inside every popup on the menu bar, one level deep. Toolbar: the
			// controls of every other bar.
			if (aMenu)
				return someBars.ActiveMenuBar.Controls.OfType<CommandBarPopup>().SelectMany(aPopup => aPopup.Controls.Cast<CommandBarControl>());
			return someBars.Cast<CommandBar>().Where(aBar => aBar != someBars.ActiveMenuBar).SelectMany(aBar => aBar.Controls.Cast<CommandBarControl>());
		}

		static string Captions(CommandBarControls someControls)
		{
			return string.Join(", ", someControls.Cast<CommandBarControl>().Select(aControl => aControl.Caption));
		}

		/// <summary>Header lines (From, To, Subject, Sent, Attachments), a blank line, then the body.</summary>
		static MailItem ReadMail(string aPath, string anEntryId)
		{
			string[] lines = File.ReadAllLines(aPath);
			MailItem mail = new MailItem { EntryID = anEntryId };
			int i = 0;
			// Headers end at the first blank or whitespace-only line; i is then left on that line,
			// so the body starts at i + 1, and a file without one gets an empty body.
			for (; i < lines.Length && lines[i].Trim().Length > 0; i++)
			{
				int colon = lines[i].IndexOf(':');
				string value = lines[i].Substring(colon + 1).Trim();
				// The name is the text before the first colon: "Subject: Re: tea" gives Subject
				// with the value "Re: tea". Unknown names are ignored.
				switch (lines[i].Substring(0, colon).Trim())
				{
					case "From":
						// "Ann <x>" gives the name "Ann" and the address "x"; without '<' both get
						// the whole value.
						int bracket = value.IndexOf('<');
						mail.SenderName = bracket < 0 ? value : value.Substring(0, bracket).Trim();
						mail.SenderEmailAddress = bracket < 0 ? value : value.Substring(bracket + 1).TrimEnd('>');
						break;
					case "To":
						mail.To = value;
						// To keeps the raw text, and Recipients gets each trimmed, non-empty name:
						// "Ann, , Bob" adds two.
						foreach (string name in value.Split(',').Select(aName => aName.Trim()).Where(aName => aName.Length > 0))
							mail.Recipients.Add(name);
						break;
					case "Subject":
						mail.Subject = value;
						break;
					case "Sent":
						// The value must match yyyy-MM-dd HH:mm exactly, or ParseExact throws a
						// FormatException.
						mail.SentOn = DateTime.ParseExact(value, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
						break;
					case "Attachments":
						// The value is a count: 2 adds "attachment 2", then "attachment 1"; 0 or a
						// negative count adds none.
						for (int count = int.Parse(value); count > 0; count--)
							mail.Attachments.Add("attachment " + count);
						break;
				}
			}
			mail.Body = string.Join("\n", lines.Skip(i + 1));
			return mail;
		}
	}
}
