// Stand-in for the maker's TELTATRO.AppKit library, which can't be had here.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TELTATRO.AppKit
{
	public abstract class Command
	{
		public abstract string MenuTitle { get; }

		public abstract string ToolTipText { get; }

		public abstract Image Image { get; }

		public virtual ToolStripItemDisplayStyle DisplayStyle
		{
			get { return ToolStripItemDisplayStyle.Image; }
		}

		public virtual Keys ShortcutKeys
		{
			get { return Keys.None; }
		}

		protected Image LoadImage( Type type, string name )
		{
			return Image.FromStream( type.Assembly.GetManifestResourceStream( type, name ) );
		}
	}

	[AttributeUsage( AttributeTargets.Class )]
	public class ViewCommandGroupAttribute : Attribute
	{
	}

	public class Editor
	{
	}
}
