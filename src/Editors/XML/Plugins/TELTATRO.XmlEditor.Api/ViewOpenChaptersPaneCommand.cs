/*
 * Declares a command tagged with ViewCommandGroupAttribute, titled from string ids 1 and 2, whose
 * image is looked up against the Resources type and whose shortcut is Ctrl+Shift+C.
 */
using System.Drawing;
using System.Windows.Forms;

using TELTATRO.AppKit;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlEditorApi
{
	[ViewCommandGroupAttribute()]
	public class ViewOpenChaptersPaneCommand : Command
	{
		public override string MenuTitle
		{
			get { return StringResources.Get(1, "Chapters Window"); }
		}

		public override string ToolTipText
		{
			get { return StringResources.Get(2, "Open the Chapters Window"); }
		}
		
		public override Image Image
		{
			get { return LoadImage(typeof(Resources), "ViewOpenChaptersPaneCommand.Image"); }
		}

		public override Keys ShortcutKeys
		{
			get
			{ return Keys.C | Keys.Shift | Keys.Control;
			}
		}
	}
}
