/*
 * Supplies the display settings of a menu and toolbar command: it shows image and text together,
 * takes its title and tooltip from string ids 3 and 4, and asks LoadImage for a named image
 * against the Editor type.
 */
using System.Drawing;
using System.Media;

using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.XmlEditorApi
{
	public class PackageReturnToSenderCommand : Command
	{
		public override System.Windows.Forms.ToolStripItemDisplayStyle DisplayStyle
		{
			get { return System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText; }
		}

		public override string MenuTitle
		{ 
			get { return StringResources.Get(3, "Return to Sender..."); }
		}

		public override string ToolTipText
		{ 
			get { return StringResources.Get(4, "Email package back to sender"); }
		}

		public override Image Image
		{ 
			get { return LoadImage(typeof(Editor), "FileReturnToSenderCommand.Image"); }
		}
	}
}
