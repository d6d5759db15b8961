// Stand-in for Office's command bars (Microsoft.Office.Core), which need an Office host. Plain
// classes with only the members that the add-in, the example host and the tests call: bars hold
// controls, Delete removes a bar or control from its parent, and Execute raises a button's Click.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
	public enum MsoButtonStyle { msoButtonCaption }

	public enum MsoControlType { msoControlButton = 1, msoControlPopup = 10 }

	public enum MsoBarPosition { msoBarTop }

	public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

	public class CommandBars : IEnumerable
	{
		internal readonly List<CommandBar> all = new List<CommandBar>();

		public CommandBars()
		{
			ActiveMenuBar = Add("Menu Bar", MsoBarPosition.msoBarTop, true, false);
		}

		public CommandBar ActiveMenuBar { get; }

		/// <summary>The bar with that name; throws for a name it does not hold.</summary>
		public CommandBar this[object Index]
		{
			get { return all.Find(aBar => aBar.Name == (string)Index) ?? throw new ArgumentException("No command bar " + Index); }
		}

		public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
		{
			CommandBar aBar = new CommandBar(this) { Name = (string)Name };
			all.Add(aBar);
			return aBar;
		}

		public IEnumerator GetEnumerator()
		{
			return all.GetEnumerator();
		}
	}

	public class CommandBar
	{
		private readonly CommandBars parent;

		internal CommandBar(CommandBars aParent)
		{
			parent = aParent;
		}

		public string Name { get; set; }
		public bool Visible { get; set; }
		public CommandBarControls Controls { get; } = new CommandBarControls();

		public void Delete()
		{
			parent?.all.Remove(this);
		}
	}

	public class CommandBarControls : IEnumerable
	{
		internal readonly List<CommandBarControl> all = new List<CommandBarControl>();

		public int Count { get { return all.Count; } }

		/// <summary>The control with that caption; throws for a caption it does not hold.</summary>
		public CommandBarControl this[object Index]
		{
			get { return all.Find(aControl => aControl.Caption == (string)Index) ?? throw new ArgumentException("No control " + Index); }
		}

		/// <summary>msoControlButton adds a button, msoControlPopup a popup menu.</summary>
		public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
		{
			CommandBarControl aControl;
			if (Convert.ToInt32(Type) == (int)MsoControlType.msoControlPopup)
				aControl = new CommandBarPopup();
			else
				aControl = new CommandBarButton();
			aControl.parent = this;
			all.Add(aControl);
			return aControl;
		}

		public IEnumerator GetEnumerator()
		{
			return all.GetEnumerator();
		}
	}

	public class CommandBarControl
	{
		internal CommandBarControls parent;

		public string Caption { get; set; }
		public string Tag { get; set; }
		public string OnAction { get; set; }
		public bool Visible { get; set; }

		public void Delete(object Temporary)
		{
			parent.all.Remove(this);
		}
	}

	public class CommandBarButton : CommandBarControl
	{
		public MsoButtonStyle Style { get; set; }
		public int FaceId { get; set; }
		public event _CommandBarButtonEvents_ClickEventHandler Click;

		/// <summary>What a user's click does: raises Click.</summary>
		public void Execute()
		{
			bool cancel = false;
			Click?.Invoke(this, ref cancel);
		}
	}

	public class CommandBarPopup : CommandBarControl
	{
		public CommandBar CommandBar { get; } = new CommandBar(null);

		public CommandBarControls Controls { get { return CommandBar.Controls; } }
	}
}
