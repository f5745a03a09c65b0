/*
 * Wraps an opened file package for review. Load stores the package, reads its info document and
 * builds a cache of the tag set files found among the package's baggage files. The class is itself
 * an IFileTagProvider that merges the answers of every cached tag set, so callers can query tag
 * types, names and comments across all sets at once. Per-file methods load an XML entry from the
 * package stream and get or set its fileTags or xml:lang attribute, and the setters write the
 * entry back inside write mode. Most methods use mPackage without a null check, so Load with a
 * real package must come first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using TELTATRO.CoreKit;
using TELTATRO.AppKit;
using TELTATRO.XmlKit;

namespace TELTATRO.XmlEditorApi
{
	public class ReviewPackage : IFileTagProvider
	{
		public static readonly int smLowestCompatibleFlareVersion = 6;

		public static readonly int smLowestCompatibleXEditVersion = 2;


		Editor mEditor;
		IFilePackage mPackage;
		IFilePackageInfoDocument mInfoDocument;
		/// <summary>
		/// Built in the constructor from fltoc and flbrs; IsTocInPackage and GetTocDocument both
		/// search the baggage files with it.
		/// </summary>
		string mTOCExtensions;

		public Editor Editor
		{
			get { return mEditor; }
			set { mEditor = value; }
		}

		public IFilePackage Package
		{
			get { return mPackage; }
		}

		public IUrl Url
		{
			// Null until Load has been given a non-null package.
			get { return mPackage != null ? mPackage.SourceUrl : null; }
		}


		public IFilePackageInfoDocument InfoDocument
		{
			get { return mInfoDocument; }
			set { mInfoDocument = value; }
		}


		private Dictionary<IUrl, IFileTagProvider> mFileTagSetCache = new Dictionary<IUrl,IFileTagProvider>(); // key is tag set url, value is tag set


		/// <summary>
		/// Returns the cache field itself rather than a copy, so callers see and can change what
		/// BuildFileTagSetCache filled.
		/// </summary>
		public Dictionary<IUrl, IFileTagProvider> FileTagSets { get { return mFileTagSetCache; } }


		public bool IsTocInPackage
		{
			get
			{
				// Before any info document is set, this reports false rather than throwing.
				if ( mInfoDocument == null )
				{
					return false;
				}

				Url tocUrl = mInfoDocument.BaggageFiles.FindFileWithExtensionIn( mTOCExtensions );

				// A TOC URL that is found but empty also counts as absent.
				return tocUrl != null && !tocUrl.IsEmpty;
			}
		}

		public IUrl FileTagSetFolder
		{
			// Always null for this package-backed provider.
			get { return null; }
		}

		public ReviewPackage( Editor editor)
		{
			mEditor = editor;
			mTOCExtensions = FileExtensions.Union( "fltoc", "flbrs" );
		}

		public void Load( IFilePackage package)
		{
			mPackage = package;
			// A null package leaves the info document and the tag set cache as an earlier load
			// left them.
			if ( mPackage != null )
			{
				mInfoDocument = mPackage.GetInfoDocument();
				// Reads mInfoDocument, so it must run after GetInfoDocument.
				BuildFileTagSetCache();
			}
		}


		public StringList GetFileTagsForFile( IUrl file )
		{
			StringList fileTags = null;

			using ( Stream stream = mPackage.GetStream( file ) )
			{
				XmlDocument xmlDocument = new XmlDocument();
				XmlDocumentWrapper.Load( xmlDocument, file, stream );
				// Reads the second top-level node, which is the root element when the file starts
				// with an XML declaration, and splits its fileTags attribute on commas, so "a,b"
				// gives a and b.
				fileTags = XmlNodeWrapper.GetTorbeTraAttributeStringList( xmlDocument.FirstChild.NextSibling, "fileTags", ',' );
			}
			return fileTags;
		}

		// add file tags to a file and re-zip the file
		public void SetFileTagsForFile( IUrl file, StringList fileTags )
		{

			// Write mode is opened before the entry is read and closed only after AddFile has
			// written the edited copy.
			mPackage.BeginWriteMode();

			using ( Stream stream = mPackage.GetStream( file ) )
			{
				XmlDocument xmlDocument = new XmlDocument();
				XmlDocumentWrapper.Load( xmlDocument, file, stream );

				// Joins the tags with the same comma that GetFileTagsForFile splits on, so a round
				// trip keeps the list.
				XmlNodeWrapper.SetTorbeTraAttributeString( xmlDocument.FirstChild.NextSibling, "fileTags", fileTags.ToString( ',' ) );

				// The edited document is serialized to memory and added back to the package under
				// the same URL.
				using ( MemoryStream memoryStream = XmlDocumentWrapper.SaveToMemory( xmlDocument ) )
				{
					mPackage.AddFile( file, memoryStream );
				}
			}

			mPackage.EndWriteMode();
		}

		public long GetByteSize( IUrl file )
		{
			return mPackage.GetByteSize( file );
		}

		public DateTime GetLastWriteDate( IUrl file )
		{
			return mPackage.GetLastWriteTime( file );
		}

		public DateTime GetCreationDate()
		{
			// Takes the file system creation time of the package file itself, not of an entry, and
			// needs a loaded package for Url to be non-null.
			return System.IO.File.GetCreationTime( this.Url.ToFileSystemPath() );
		}

		public string GetLanguageTag( IUrl file )
		{
			string lang = null;

			using ( Stream stream = mPackage.GetStream( file ) )
			{
				XmlDocument xmlDocument = new XmlDocument();
				XmlDocumentWrapper.Load( xmlDocument, file, stream );

				lang = XmlNodeWrapper.GetAttributeString( xmlDocument.DocumentElement, "xml:lang", string.Empty );
			}

			return lang;
		}

		public void SetLanguageTag( IUrl file, string lang )
		{

			// Uses the same write-mode bracket as SetFileTagsForFile, but sets xml:lang on the
			// document element rather than on the second top-level node.
			mPackage.BeginWriteMode();

			using ( Stream stream = mPackage.GetStream( file ) )
			{
				XmlDocument xmlDocument = new XmlDocument();
				XmlDocumentWrapper.Load( xmlDocument, file, stream );

				XmlNodeWrapper.SetAttributeString( xmlDocument.DocumentElement, "xml:lang", lang );

				using ( MemoryStream memoryStream = XmlDocumentWrapper.SaveToMemory( xmlDocument ) )
				{
					mPackage.AddFile( file, memoryStream );
				}
			}

			mPackage.EndWriteMode();
		}

		void BuildFileTagSetCache()
		{
			// Cleared first so that a later Load drops the tag sets of the previous package.
			mFileTagSetCache.Clear();

			// Keep track of the filenames, the fts might actually be in a different location then project\advanced\tagsets.
			foreach ( IUrl tagSetUrl in mInfoDocument.BaggageFiles )
			{
				// Only baggage files with the flfts extension are treated as tag sets, and listed
				// ones the package lacks are skipped.
				if ( tagSetUrl.HasExtensionIn( "flfts" ) )
				{
					if ( mPackage.DoesFileExist( tagSetUrl ) )
					{
						using ( Stream stream = mPackage.GetStream( tagSetUrl ) )
						{
							FileTagSetFile tagSet = new FileTagSetFile();

							tagSet.SourceUrl = tagSetUrl;
							// Every tag set gets the same relative root, whatever folder its own
							// file sits in.
							tagSet.RootPath = new Url( "Project/Advanced" , UrlParseOptions.None, System.UriKind.RelativeOrAbsolute);

							tagSet.Load( stream );

							StringList biggerList = new StringList();

							foreach ( string tagType in tagSet.GetFileTagTypes() )
							{
								biggerList.AddUnique( tagSet.CollectFileTagNames( tagType ) );
							}

							biggerList.Sort();

							// Keyed by source URL; Dictionary.Add throws if two baggage entries
							// yield equal keys.
							mFileTagSetCache.Add( tagSet.SourceUrl, tagSet );
						}
					}
				}
			}
		}

		public UrlList CollectFileTagSets( string tagType )
		{
			UrlList urlList = new UrlList();

			foreach ( IFileTagProvider fileTags in mFileTagSetCache.Values )
			{
				// Merges the answer of each cached tag set into one list.
				urlList.AppendUnique( fileTags.CollectFileTagSets( tagType ) );
			}

			return urlList;
		}

		public StringList CollectFileTagNames( string tagType, string setName )
		{
			StringList nameList = new StringList();

			foreach ( IFileTagProvider provider in mFileTagSetCache.Values )
			{
				// Names are gathered set by set in cache order and are not sorted; AddUnique keeps
				// a name given by several sets only once.
				foreach ( string name in provider.CollectFileTagNames( tagType, setName ) )
				{
					nameList.AddUnique( name );
				}
			}
			return nameList;
		}

		public StringList GetFileTagTypes()
		{
			StringList tagTypes = new StringList();

			foreach ( IFileTagProvider provider in mFileTagSetCache.Values )
			{
				foreach ( string type in provider.GetFileTagTypes() )
				{
					tagTypes.AddUnique( type );
				}
			}
			return tagTypes;
		}

		public string LookupFileTagComment( IUrl tagSet, string tagName )
		{
			IFileTagProvider provider;

			// Only the set whose URL matches the key answers, and an unknown set URL gives null
			// without searching the other sets.
			if ( mFileTagSetCache.TryGetValue( tagSet, out provider ) )
			{
				return provider.LookupFileTagComment( tagSet, tagName );
			}

			return null;
		}

		public XmlDocument GetTocDocument()
		{
			XmlDocument xmlDocument = new XmlDocument();

			// A missing info document or TOC file yields an empty XmlDocument rather than null.
			if ( InfoDocument == null )
			{
				return xmlDocument;
			}

			Url tocUrl = InfoDocument.BaggageFiles.FindFileWithExtensionIn( mTOCExtensions );

			if ( tocUrl == null || tocUrl.IsEmpty )
			{
				return xmlDocument;
			}

			using ( Stream stream = mPackage.GetStream( tocUrl ) )
			{
				XmlDocumentWrapper.Load( xmlDocument, tocUrl, stream );
			}

			return xmlDocument;
		}
	}
}
