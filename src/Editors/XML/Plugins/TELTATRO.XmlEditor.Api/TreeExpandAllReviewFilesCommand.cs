/*
 * Supplies a command's title and tooltip from string ids 9 and 10, and loads its image by name
 * against the Resources type rather than Editor.
 */
using System.Windows.Forms;
using System.Drawing;

using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.XmlEditorApi
{
	public class TreeExpandAllReviewFilesCommand : Command
	{
		public override string MenuTitle
		{ 
			get { return StringResources.Get(9, "Expand Review Files"); }
		}

		public override string ToolTipText
		{
			get { return StringResources.Get(10, "Expand all the review file nodes."); }
		}
		
		public override Image Image
		{ 
			get {  return LoadImage(typeof(Resources), "TreeExpandAllReviewFilesCommand.Image"); }
		}
	}
}
