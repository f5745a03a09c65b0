// Stand-in for the maker's TELTATRO.XmlKit library, which can't be had here.
using System;
using System.IO;
using System.Xml;

using TELTATRO.CoreKit;

namespace TELTATRO.XmlKit
{
	public static class XmlDocumentWrapper
	{
		public static void Load( XmlDocument xmlDocument, IUrl url, Stream stream )
		{
			xmlDocument.Load( stream );
		}

		public static MemoryStream SaveToMemory( XmlDocument xmlDocument )
		{
			MemoryStream memoryStream = new MemoryStream();
			xmlDocument.Save( memoryStream );
			memoryStream.Position = 0;
			return memoryStream;
		}
	}

	public static class XmlNodeWrapper
	{
		static readonly string smTorbeTraNamespace = "urn:TELTATRO:TorbeTra";

		public static StringList GetTorbeTraAttributeStringList( XmlNode node, string name, char separator )
		{
			StringList list = new StringList();
			XmlAttribute attribute = node.Attributes[name, smTorbeTraNamespace];

			if ( attribute != null )
			{
				list.AddRange( attribute.Value.Split( new char[] { separator }, StringSplitOptions.RemoveEmptyEntries ) );
			}
			return list;
		}

		public static void SetTorbeTraAttributeString( XmlNode node, string name, string value )
		{
			XmlAttribute attribute = node.OwnerDocument.CreateAttribute( "TorbeTra", name, smTorbeTraNamespace );
			attribute.Value = value;
			node.Attributes.SetNamedItem( attribute );
		}

		public static string GetAttributeString( XmlNode node, string name, string defaultValue )
		{
			XmlAttribute attribute = node.Attributes[name];
			return attribute != null ? attribute.Value : defaultValue;
		}

		public static void SetAttributeString( XmlNode node, string name, string value )
		{
			( (XmlElement)node ).SetAttribute( name, value );
		}
	}

	public interface IFileTagProvider
	{
		UrlList CollectFileTagSets( string tagType );

		StringList CollectFileTagNames( string tagType, string setName );

		StringList GetFileTagTypes();

		string LookupFileTagComment( IUrl tagSet, string tagName );
	}

	public class FileTagSetFile : IFileTagProvider
	{
		IUrl mSourceUrl;
		IUrl mRootPath;
		XmlDocument mDocument = new XmlDocument();

		public IUrl SourceUrl
		{
			get { return mSourceUrl; }
			set { mSourceUrl = value; }
		}

		public IUrl RootPath
		{
			get { return mRootPath; }
			set { mRootPath = value; }
		}

		XmlNodeList FileTags { get { return mDocument.SelectNodes( "/FileTagSet/FileTag" ); } }

		public void Load( Stream stream )
		{
			mDocument.Load( stream );
		}

		public StringList CollectFileTagNames( string tagType )
		{
			StringList names = new StringList();

			foreach ( XmlElement fileTag in FileTags )
			{
				if ( fileTag.GetAttribute( "Type" ) == tagType )
				{
					names.AddUnique( fileTag.GetAttribute( "Name" ) );
				}
			}
			return names;
		}

		public StringList CollectFileTagNames( string tagType, string setName )
		{
			if ( setName != Path.GetFileNameWithoutExtension( mSourceUrl.ToString() ) )
			{
				return new StringList();
			}
			return CollectFileTagNames( tagType );
		}

		public UrlList CollectFileTagSets( string tagType )
		{
			UrlList urlList = new UrlList();

			if ( CollectFileTagNames( tagType ).Count > 0 )
			{
				urlList.Add( mSourceUrl );
			}
			return urlList;
		}

		public StringList GetFileTagTypes()
		{
			StringList tagTypes = new StringList();

			foreach ( XmlElement fileTag in FileTags )
			{
				tagTypes.AddUnique( fileTag.GetAttribute( "Type" ) );
			}
			return tagTypes;
		}

		public string LookupFileTagComment( IUrl tagSet, string tagName )
		{
			foreach ( XmlElement fileTag in FileTags )
			{
				if ( fileTag.GetAttribute( "Name" ) == tagName )
				{
					return fileTag.GetAttribute( "Comment" );
				}
			}
			return null;
		}
	}
}
