// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), which needs Outlook
// itself. Plain classes with only the members that the add-in, the example host and the tests
// call; the host raises Outlook's events through Add, Select and Close.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Outlook
{
	public enum OlItemType { olMailItem }

	public enum OlPane { olPreview }

	public delegate void ExplorersEvents_NewExplorerEventHandler(Explorer Explorer);
	public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);
	public delegate void ExplorerEvents_10_SelectionChangeEventHandler();
	public delegate void ExplorerEvents_10_CloseEventHandler();
	public delegate void InspectorEvents_10_CloseEventHandler();

	public interface ExplorerEvents_10_Event
	{
		event ExplorerEvents_10_CloseEventHandler Close;
	}

	public interface InspectorEvents_10_Event
	{
		event InspectorEvents_10_CloseEventHandler Close;
	}

	public class Application
	{
		public Explorers Explorers { get; } = new Explorers();
		public Inspectors Inspectors { get; } = new Inspectors();

		/// <summary>The newest explorer still open, or null when there is none.</summary>
		public Explorer ActiveExplorer()
		{
			return Explorers.open.Count == 0 ? null : Explorers.open[Explorers.open.Count - 1];
		}

		public object CreateItem(OlItemType ItemType)
		{
			return new MailItem();
		}
	}

	public class Explorers
	{
		internal readonly List<Explorer> open = new List<Explorer>();

		public event ExplorersEvents_NewExplorerEventHandler NewExplorer;

		/// <summary>Opens a new explorer window and raises NewExplorer.</summary>
		public Explorer Add()
		{
			Explorer anExplorer = new Explorer();
			open.Add(anExplorer);
			NewExplorer?.Invoke(anExplorer);
			return anExplorer;
		}
	}

	public class Inspectors
	{
		public event InspectorsEvents_NewInspectorEventHandler NewInspector;

		/// <summary>Opens the item in a new inspector window and raises NewInspector.</summary>
		public Inspector Add(object Item)
		{
			Inspector anInspector = new Inspector(Item);
			NewInspector?.Invoke(anInspector);
			return anInspector;
		}
	}

	public class Selection
	{
		private readonly object[] items;

		public Selection(params object[] someItems)
		{
			items = someItems;
		}

		/// <summary>One-based, as in Outlook.</summary>
		public object this[object Index] { get { return items[Convert.ToInt32(Index) - 1]; } }
	}

	public class Explorer : ExplorerEvents_10_Event
	{
		private ExplorerEvents_10_CloseEventHandler close;

		public CommandBars CommandBars { get; } = new CommandBars();
		public Selection Selection { get; private set; } = new Selection();
		public event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;

		event ExplorerEvents_10_CloseEventHandler ExplorerEvents_10_Event.Close
		{
			add { close += value; }
			remove { close -= value; }
		}

		/// <summary>What a click in the item list does: the items become the selection.</summary>
		public void Select(params object[] someItems)
		{
			Selection = new Selection(someItems);
			SelectionChange?.Invoke();
		}

		public bool IsPaneVisible(OlPane Pane)
		{
			return true;
		}
	}

	public class Inspector : InspectorEvents_10_Event
	{
		private InspectorEvents_10_CloseEventHandler close;

		internal Inspector(object anItem)
		{
			CurrentItem = anItem;
		}

		public object CurrentItem { get; }
		public CommandBars CommandBars { get; } = new CommandBars();

		event InspectorEvents_10_CloseEventHandler InspectorEvents_10_Event.Close
		{
			add { close += value; }
			remove { close -= value; }
		}

		public void Close()
		{
			close?.Invoke();
		}
	}

	public class Recipient
	{
		public string Name { get; set; }
	}

	public class Recipients : IEnumerable
	{
		private readonly List<Recipient> all = new List<Recipient>();

		public int Count { get { return all.Count; } }

		public Recipient Add(string Name)
		{
			Recipient aRecipient = new Recipient { Name = Name };
			all.Add(aRecipient);
			return aRecipient;
		}

		public IEnumerator GetEnumerator()
		{
			return all.GetEnumerator();
		}
	}

	public class Attachments
	{
		private readonly List<object> all = new List<object>();

		public int Count { get { return all.Count; } }

		public void Add(object Source)
		{
			all.Add(Source);
		}
	}

	public class MailItem
	{
		public string EntryID { get; set; }
		public string To { get; set; }
		public string Subject { get; set; }
		public string Body { get; set; }
		public string SenderName { get; set; }
		public string SenderEmailAddress { get; set; }
		/// <summary>Outlook gives an unsent item the date 4501-01-01.</summary>
		public DateTime SentOn { get; set; } = new DateTime(4501, 1, 1);
		public Recipients Recipients { get; } = new Recipients();
		public Attachments Attachments { get; } = new Attachments();

		/// <summary>Sends nothing: writes one line, "SENT: to=... subject=..." and the body.</summary>
		public void Send()
		{
			Console.WriteLine("SENT: to=" + To + " subject=" + Subject + " " + Body);
		}
	}
}
