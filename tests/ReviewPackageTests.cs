/*
 * Tests ReviewPackage against Sample.zip, whose entries fix the expected sizes, tag names and
 * comments. Tests that only read open the sample directly. Tests that write work on a temp copy,
 * so the sample stays unchanged. They then open that copy a second time and check the value there,
 * so a test passes only if the change reached the zip file. The last test writes a PackageInfo.xml
 * with an empty root into a copy to get a package without a table of contents.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlEditorApi;
using Xunit;

namespace Tests
{
	public class ReviewPackageTests
	{
		/// <summary>
		/// Sample.zip is looked for next to the test assembly, so it has to be copied to the output
		/// directory.
		/// </summary>
		static readonly string smSample = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "Sample.zip" );
		static readonly Url smTopic1 = NewUrl( "Content/Topic1.htm" );
		static readonly Url smTopic2 = NewUrl( "Content/Topic2.htm" );
		/// <summary>
		/// This tag set's file name without extension, "Review", is the set name the tests pass to
		/// CollectFileTagNames.
		/// </summary>
		static readonly Url smTagSet = NewUrl( "Project/Advanced/Review.flfts" );

		static Url NewUrl( string text )
		{
			return new Url( text, UrlParseOptions.None, UriKind.Relative );
		}

		/// <summary>
		/// GetTempFileName creates an empty file, and Copy with overwrite set to true replaces it
		/// with the sample.
		/// </summary>
		static string CopySample()
		{
			string path = Path.GetTempFileName();
			File.Copy( smSample, path, true );
			return path;
		}

		/// <summary>
		/// Each call builds a new ReviewPackage over a new ZipFilePackage, so opening the same path
		/// twice reads what an earlier instance wrote.
		/// </summary>
		static ReviewPackage Open( string path )
		{
			ReviewPackage package = new ReviewPackage( new Editor() );
			package.Load( new ZipFilePackage( path ) );
			return package;
		}

		[Fact]
		public void CommandsGiveTheEditorTheirEntries()
		{
			// The assertions below index into this array, so the order of the commands has to stay
			// as it is.
			Command[] commands = { new ViewOpenChaptersPaneCommand(), new PackageSaveCommand(), new PackageSaveAllCommand(), new PackageReturnToSenderCommand(), new TreeExpandAllReviewFilesCommand() };

			Assert.Equal( "Chapters Window", commands[0].MenuTitle );
			Assert.Equal( Keys.C | Keys.Shift | Keys.Control, commands[0].ShortcutKeys );
			Assert.True( commands[0].GetType().IsDefined( typeof( ViewCommandGroupAttribute ), false ) );
			Assert.Equal( Keys.S | Keys.Control, commands[1].ShortcutKeys );
			Assert.Equal( Keys.S | Keys.Shift | Keys.Control, commands[2].ShortcutKeys );
			Assert.Equal( ToolStripItemDisplayStyle.ImageAndText, commands[3].DisplayStyle );
			Assert.Equal( ToolStripItemDisplayStyle.Image, commands[4].DisplayStyle );

			foreach ( Command command in commands )
			{
				Assert.Equal( new Size( 16, 16 ), command.Image.Size );
			}
		}

		[Fact]
		public void LoadSkipsAListedTagSetThatIsNotInThePackage()
		{
			// Only Review.flfts is expected among the loaded tag set keys, in this order.
			Assert.Equal( new IUrl[] { smTagSet }, Open( smSample ).FileTagSets.Keys );
		}

		[Fact]
		public void FileTagsAreWrittenIntoThePackage()
		{
			string path = CopySample();
			StringList tags = new StringList();
			tags.AddRange( new string[] { "Final", "Anna" } );

			Open( path ).SetFileTagsForFile( smTopic2, tags );

			// Assert.Equal compares the lists element by element, so the stored tags must come
			// back in the order "Final", "Anna".
			Assert.Equal( tags, Open( path ).GetFileTagsForFile( smTopic2 ) );
		}

		[Fact]
		public void LanguageIsWrittenIntoThePackage()
		{
			string path = CopySample();

			Open( path ).SetLanguageTag( smTopic1, "fr-fr" );

			Assert.Equal( "fr-fr", Open( path ).GetLanguageTag( smTopic1 ) );
		}

		[Fact]
		public void AFileWithoutTagsOrLanguageGivesEmptyValues()
		{
			ReviewPackage package = Open( smSample );

			Assert.Empty( package.GetFileTagsForFile( smTopic2 ) );
			// A file without a language gives an empty string, not null.
			Assert.Equal( string.Empty, package.GetLanguageTag( smTopic2 ) );
		}

		[Fact]
		public void FileDetailsComeFromThePackage()
		{
			ReviewPackage package = Open( smSample );

			Assert.Equal( 177, package.GetByteSize( smTopic1 ) );
			Assert.Equal( new DateTime( 2026, 12, 1, 9, 30, 0 ), package.GetLastWriteDate( smTopic1 ) );
			// The creation date is expected to match the zip file's creation time on disk, not a
			// date stored inside the package.
			Assert.Equal( File.GetCreationTime( smSample ), package.GetCreationDate() );
		}

		[Fact]
		public void TagSetsAreCollectedAcrossThePackage()
		{
			ReviewPackage package = Open( smSample );

			// These sequences are compared in order, so the order of the tag types and names is
			// checked too.
			Assert.Equal( new string[] { "Status", "Reviewer" }, package.GetFileTagTypes() );
			Assert.Equal( new IUrl[] { smTagSet }, package.CollectFileTagSets( "Reviewer" ) );
			Assert.Equal( new string[] { "Draft", "Final" }, package.CollectFileTagNames( "Status", "Review" ) );
			Assert.Equal( "Ready to publish", package.LookupFileTagComment( smTagSet, "Final" ) );
		}

		[Fact]
		public void AnUnknownTagSetGivesNull()
		{
			// The comment is null for a tag set URL the package doesn't have, even though a tag
			// named "Draft" exists in the Review set.
			Assert.Null( Open( smSample ).LookupFileTagComment( NewUrl( "Project/Advanced/Missing.flfts" ), "Draft" ) );
		}

		[Fact]
		public void TheTocIsReadFromThePackage()
		{
			ReviewPackage package = Open( smSample );

			Assert.True( package.IsTocInPackage );
			Assert.Equal( "Toc", package.GetTocDocument().DocumentElement.Name );
		}

		[Fact]
		public void NoTocOrNothingLoadedGivesFalseAndAnEmptyDocument()
		{
			string path = CopySample();
			IFilePackage zip = new ZipFilePackage( path );
			// The write is wrapped in BeginWriteMode and EndWriteMode, and it replaces
			// PackageInfo.xml with an empty root element.
			zip.BeginWriteMode();
			zip.AddFile( NewUrl( "PackageInfo.xml" ), new MemoryStream( Encoding.UTF8.GetBytes( "<PackageInfo />" ) ) );
			zip.EndWriteMode();

			// A package loaded from this copy and a package that was never loaded are both
			// expected to give false and a document without a root element, rather than a null
			// document.
			foreach ( ReviewPackage package in new ReviewPackage[] { Open( path ), new ReviewPackage( new Editor() ) } )
			{
				Assert.False( package.IsTocInPackage );
				Assert.Null( package.GetTocDocument().DocumentElement );
			}
		}
	}
}
