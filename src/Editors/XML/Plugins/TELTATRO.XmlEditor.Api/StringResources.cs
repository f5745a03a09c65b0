/*
 * Hides StringManager's lookups with static versions that pass typeof(StringResources) as the
 * owning type, so the ids 1 through 10 that the commands here use are resolved against this type.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.XmlEditorApi
{
	internal abstract class StringResources : StringManager
	{
		public static new string Get( int id, string s )
		{
			return StringManager.Get( typeof(StringResources), id, s );
		}

		public static new string Get( StringList langs, int id, string s )
		{
			return StringManager.Get( langs, typeof(StringResources), id, s );
		}

		public static new string GetSL( int id, string s )
		{
			return StringManager.GetSL( typeof(StringResources), id, s );
		}

	}
}
