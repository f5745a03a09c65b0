/*
 * Reads a review package named on the command line and prints what it holds. First it prints the
 * UI settings of five editor commands, which need no package. Then it loads the zip and prints the
 * package details, the root of its table of contents, and each tag type, tag set and tag with its
 * comment. When a file is named, its tags and language are written first, so the file details
 * printed last show those values.
 */
using System;
using System.IO;
using System.Xml;

using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlEditorApi;

namespace Example
{
	class Program
	{
		static void Main( string[] args )
		{
			// With no arguments, the usage text is printed and nothing is opened, so args[0] can
			// be relied on below.
			if ( args.Length == 0 )
			{
				Console.WriteLine( "usage: Example.exe <package.zip> [<file> [<tags> [<language>]]]" );
				return;
			}

			Command[] commands = { new ViewOpenChaptersPaneCommand(), new PackageSaveCommand(), new PackageSaveAllCommand(), new PackageReturnToSenderCommand(), new TreeExpandAllReviewFilesCommand() };

			foreach ( Command command in commands )
			{
				Console.WriteLine( "Command: " + command.GetType().Name );
				Console.WriteLine( "  MenuTitle: " + command.MenuTitle );
				Console.WriteLine( "  ToolTipText: " + command.ToolTipText );
				Console.WriteLine( "  ShortcutKeys: " + command.ShortcutKeys );
				Console.WriteLine( "  DisplayStyle: " + command.DisplayStyle );
				Console.WriteLine( "  ImageSize: " + command.Image.Size );
				// With inherit set to false, only an attribute placed on the command's own class
				// counts, not one on a base class.
				Console.WriteLine( "  ViewCommandGroup: " + command.GetType().IsDefined( typeof( ViewCommandGroupAttribute ), false ) );
			}

			ReviewPackage package = new ReviewPackage( new Editor() );
			package.Load( new ZipFilePackage( Path.GetFullPath( args[0] ) ) );

			XmlElement toc = package.GetTocDocument().DocumentElement;
			Console.WriteLine( "Package: " + package.Url );
			Console.WriteLine( "  CreationDate: " + package.GetCreationDate() );
			Console.WriteLine( "  IsTocInPackage: " + package.IsTocInPackage );
			// DocumentElement is null for a document without a root element, so an empty name is
			// printed instead.
			Console.WriteLine( "  TocRoot: " + ( toc != null ? toc.Name : "" ) );

			foreach ( string tagType in package.GetFileTagTypes() )
			{
				Console.WriteLine( "TagType: " + tagType );

				foreach ( IUrl tagSet in package.CollectFileTagSets( tagType ) )
				{
					Console.WriteLine( "  TagSet: " + tagSet );

					// The set name is the tag set's URL reduced to its file name without
					// extension, e.g. "Project/Advanced/Review.flfts" gives "Review".
					foreach ( string name in package.CollectFileTagNames( tagType, Path.GetFileNameWithoutExtension( tagSet.ToString() ) ) )
					{
						Console.WriteLine( "    Tag: " + name + " (" + package.LookupFileTagComment( tagSet, name ) + ")" );
					}
				}
			}

			if ( args.Length > 1 )
			{
				// The file is named by a path relative to the package root, e.g.
				// "Content/Topic1.htm".
				Url file = new Url( args[1], UrlParseOptions.None, UriKind.Relative );

				if ( args.Length > 2 )
				{
					StringList tags = new StringList();
					// Split keeps spaces and empty parts, so "Draft, Final" gives "Draft" and "
					// Final", and "a,,b" gives three tags, one of them empty.
					tags.AddRange( args[2].Split( ',' ) );
					package.SetFileTagsForFile( file, tags );
				}

				if ( args.Length > 3 )
				{
					package.SetLanguageTag( file, args[3] );
				}

				Console.WriteLine( "File: " + file );
				Console.WriteLine( "  Tags: " + package.GetFileTagsForFile( file ).ToString( ',' ) );
				Console.WriteLine( "  Language: " + package.GetLanguageTag( file ) );
				Console.WriteLine( "  ByteSize: " + package.GetByteSize( file ) );
				Console.WriteLine( "  LastWriteDate: " + package.GetLastWriteDate( file ) );
			}
		}
	}
}
