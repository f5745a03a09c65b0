/*
 * An empty class whose type two commands here pass to LoadImage when loading their images.
 */
using TELTATRO.AppKit;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlEditorApi
{
	public class Resources
	{
		public Resources()
		{
		}
	}
}
