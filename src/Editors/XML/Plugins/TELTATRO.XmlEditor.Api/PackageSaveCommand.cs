/*
 * Describes a menu and toolbar command: its title comes from string id 7 and its tooltip from id
 * 8, and its image is looked up by name against the Editor type.
 */
using System.Drawing;
using System.Windows.Forms;

using TELTATRO.AppKit;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlEditorApi
{
	public class PackageSaveCommand : Command
	{
		public override string MenuTitle
		{
			get { return StringResources.Get(7, "&Save"); }
		}

		public override Image Image
		{
			get { return LoadImage(typeof(Editor), "FileSaveCommand.Image"); }
		}

		public override string ToolTipText
		{ 
			get { return StringResources.Get(8, "Save Package"); }
		}


		public override Keys ShortcutKeys
		{
			// Ctrl+S; PackageSaveAllCommand adds Shift to the same key.
			get { return Keys.S | Keys.Control; }
		}
	}
}
