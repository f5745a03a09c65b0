// Stand-in for the maker's TELTATRO.CoreKit library, which can't be had here.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml;

namespace TELTATRO.CoreKit
{
	public class StringManager
	{
		public static string Get( Type type, int id, string s )
		{
			return s;
		}

		public static string Get( StringList langs, Type type, int id, string s )
		{
			return s;
		}

		public static string GetSL( Type type, int id, string s )
		{
			return s;
		}
	}

	public class StringList : List<string>
	{
		public void AddUnique( string s )
		{
			if ( !Contains( s ) )
			{
				Add( s );
			}
		}

		public void AddUnique( StringList list )
		{
			foreach ( string s in list )
			{
				AddUnique( s );
			}
		}

		public string ToString( char separator )
		{
			return string.Join( separator.ToString(), ToArray() );
		}
	}

	public static class FileExtensions
	{
		public static string Union( params string[] extensions )
		{
			return string.Join( ";", extensions );
		}
	}

	public enum UrlParseOptions
	{
		None
	}

	public interface IUrl
	{
		string ToFileSystemPath();

		bool HasExtensionIn( string extensions );
	}

	public class Url : IUrl
	{
		string mText;

		public Url( string text, UrlParseOptions options, UriKind kind )
		{
			mText = text;
		}

		public bool IsEmpty { get { return mText.Length == 0; } }

		public string ToFileSystemPath()
		{
			return mText;
		}

		public bool HasExtensionIn( string extensions )
		{
			return Array.IndexOf( extensions.Split( ';' ), Path.GetExtension( mText ).TrimStart( '.' ) ) >= 0;
		}

		public override string ToString()
		{
			return mText;
		}

		public override bool Equals( object obj )
		{
			Url url = obj as Url;
			return url != null && url.mText == mText;
		}

		public override int GetHashCode()
		{
			return mText.GetHashCode();
		}
	}

	public class UrlList : List<IUrl>
	{
		public void AppendUnique( UrlList list )
		{
			foreach ( IUrl url in list )
			{
				if ( !Contains( url ) )
				{
					Add( url );
				}
			}
		}

		public Url FindFileWithExtensionIn( string extensions )
		{
			foreach ( IUrl url in this )
			{
				if ( url.HasExtensionIn( extensions ) )
				{
					return url as Url;
				}
			}
			return null;
		}
	}

	public interface IFilePackageInfoDocument
	{
		UrlList BaggageFiles { get; }
	}

	public class FilePackageInfoDocument : IFilePackageInfoDocument
	{
		UrlList mBaggageFiles = new UrlList();

		public UrlList BaggageFiles { get { return mBaggageFiles; } }
	}

	public interface IFilePackage
	{
		IUrl SourceUrl { get; }

		IFilePackageInfoDocument GetInfoDocument();

		Stream GetStream( IUrl file );

		bool DoesFileExist( IUrl file );

		long GetByteSize( IUrl file );

		DateTime GetLastWriteTime( IUrl file );

		void BeginWriteMode();

		void AddFile( IUrl file, Stream stream );

		void EndWriteMode();
	}

	public class ZipFilePackage : IFilePackage
	{
		Url mSourceUrl;
		ZipArchive mArchive;

		public ZipFilePackage( string path )
		{
			mSourceUrl = new Url( path, UrlParseOptions.None, UriKind.RelativeOrAbsolute );
			mArchive = ZipFile.OpenRead( path );
		}

		public IUrl SourceUrl { get { return mSourceUrl; } }

		public IFilePackageInfoDocument GetInfoDocument()
		{
			FilePackageInfoDocument infoDocument = new FilePackageInfoDocument();
			XmlDocument xmlDocument = new XmlDocument();

			using ( Stream stream = GetStream( new Url( "PackageInfo.xml", UrlParseOptions.None, UriKind.Relative ) ) )
			{
				xmlDocument.Load( stream );
			}

			foreach ( XmlElement baggageFile in xmlDocument.SelectNodes( "/PackageInfo/BaggageFile" ) )
			{
				infoDocument.BaggageFiles.Add( new Url( baggageFile.GetAttribute( "Url" ), UrlParseOptions.None, UriKind.Relative ) );
			}
			return infoDocument;
		}

		public Stream GetStream( IUrl file )
		{
			MemoryStream memoryStream = new MemoryStream();

			using ( Stream stream = mArchive.GetEntry( file.ToString() ).Open() )
			{
				stream.CopyTo( memoryStream );
			}
			memoryStream.Position = 0;
			return memoryStream;
		}

		public bool DoesFileExist( IUrl file )
		{
			return mArchive.GetEntry( file.ToString() ) != null;
		}

		public long GetByteSize( IUrl file )
		{
			return mArchive.GetEntry( file.ToString() ).Length;
		}

		public DateTime GetLastWriteTime( IUrl file )
		{
			return mArchive.GetEntry( file.ToString() ).LastWriteTime.DateTime;
		}

		public void BeginWriteMode()
		{
			mArchive.Dispose();
			mArchive = ZipFile.Open( mSourceUrl.ToString(), ZipArchiveMode.Update );
		}

		public void AddFile( IUrl file, Stream stream )
		{
			ZipArchiveEntry entry = mArchive.GetEntry( file.ToString() );

			if ( entry != null )
			{
				entry.Delete();
			}

			using ( Stream entryStream = mArchive.CreateEntry( file.ToString() ).Open() )
			{
				stream.CopyTo( entryStream );
			}
		}

		public void EndWriteMode()
		{
			mArchive.Dispose();
			mArchive = ZipFile.OpenRead( mSourceUrl.ToString() );
		}
	}
}
