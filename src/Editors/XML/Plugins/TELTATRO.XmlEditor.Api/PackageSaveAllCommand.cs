/*
 * Describes a menu and toolbar command: its title and tooltip come from string ids 5 and 6, and
 * its image is looked up by name against the Editor type.
 */
using System.Drawing;
using System.Windows.Forms;

using TELTATRO.AppKit;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlEditorApi
{
	public class PackageSaveAllCommand : Command
	{
		public override Image Image
		{
			get { return LoadImage(typeof(Editor), "FileSaveAllCommand.Image"); }
		}

		public override string MenuTitle
		{ 
			get { return StringResources.Get(5, "Save All"); }
		}

		public override string ToolTipText
		{ 
			get { return StringResources.Get(6, "Save All Packages"); }
		}

		public override Keys ShortcutKeys
		{
			// Ctrl+Shift+S; PackageSaveCommand uses the same key without Shift, which keeps the
			// two shortcuts apart.
			get { return Keys.S | Keys.Shift | Keys.Control; }
		}
	}
}
