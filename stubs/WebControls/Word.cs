// Plain stand-in for the outside Microsoft Office Word automation library (the pages import it as
// the namespace Word, and some as Microsoft.Office.Interop.Word), with only what the print-template
// pages of CALDETEC call. Word is not rebuilt: documents open, copy, replace, save, print and close
// without doing anything, so the code around them runs.
using System;

namespace Word
{
	public enum WdSaveFormat { wdFormatDocument = 0, wdFormatHTML = 8 }

	public enum WdReplace { wdReplaceNone = 0, wdReplaceOne = 1, wdReplaceAll = 2 }

	public enum WdBreakType { wdPageBreak = 7 }

	public enum WdPrintOutRange { wdPrintAllDocument = 0 }

	public enum WdPrintOutItem { wdPrintDocumentContent = 0 }

	public enum WdPrintOutPages { wdPrintAllPages = 0 }

	public interface Application
	{
		Documents Documents { get; }
		Selection Selection { get; }
		Template NormalTemplate { get; }
		Application Application { get; }
		void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument);
	}

	public class ApplicationClass : Application
	{
		private readonly Documents documents = new Documents();
		private readonly Selection selection = new Selection();
		private readonly Template normalTemplate = new Template();

		public Documents Documents
		{
			get { return documents; }
		}

		public Selection Selection
		{
			get { return selection; }
		}

		public Template NormalTemplate
		{
			get { return normalTemplate; }
		}

		public Application Application
		{
			get { return this; }
		}

		public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument)
		{
		}
	}

	public class Template
	{
		public bool Saved { get; set; }
	}

	public class Documents
	{
		public Document Add(ref object template, ref object newTemplate, ref object documentType, ref object visible)
		{
			return new DocumentClass();
		}

		public Document Open(ref object fileName, ref object confirmConversions, ref object readOnly,
			ref object addToRecentFiles, ref object passwordDocument, ref object passwordTemplate,
			ref object revert, ref object writePasswordDocument, ref object writePasswordTemplate,
			ref object format, ref object encoding, ref object visible, ref object openAndRepair,
			ref object documentDirection, ref object noEncodingDialog)
		{
			// Reads no file and returns an empty document whatever the arguments, unlike Word,
			// which opens the named file and fails when it cannot.
			return new DocumentClass();
		}
	}

	public class Range
	{
		public int Start { get; set; }

		public int End { get; set; }

		public void Select()
		{
		}
	}

	public class Find
	{
		public bool Execute(ref object findText, ref object matchCase, ref object matchWholeWord,
			ref object matchWildcards, ref object matchSoundsLike, ref object matchAllWordForms,
			ref object forward, ref object wrap, ref object format, ref object replaceWith,
			ref object replace, ref object matchKashida, ref object matchDiacritics,
			ref object matchAlefHamza, ref object matchControl)
		{
			// Always returns false and replaces nothing, while Word returns true when the text is
			// found and then replaces it as asked.
			return false;
		}
	}

	public class Selection
	{
		private readonly Find find = new Find();

		public Find Find
		{
			get { return find; }
		}

		public void Copy()
		{
		}

		public void Paste()
		{
		}

		public void InsertBreak(ref object type)
		{
		}
	}

	public class Document
	{
		private readonly Range content = new Range();

		public Range Content
		{
			get { return content; }
		}

		public Range Range(ref object start, ref object end)
		{
			// Ignores start and end and returns a range from 0 to 0, unlike Word, which returns
			// the range between those positions.
			return new Range();
		}

		public void Select()
		{
		}

		public void Activate()
		{
		}

		/// <summary>
		/// Writes no file, unlike Word.
		/// </summary>
		public void SaveAs(ref object fileName, ref object fileFormat, ref object lockComments,
			ref object password, ref object addToRecentFiles, ref object writePassword,
			ref object readOnlyRecommended, ref object embedTrueTypeFonts, ref object saveNativePictureFormat,
			ref object saveFormsData, ref object saveAsAOCELetter, ref object encoding,
			ref object insertLineBreaks, ref object allowSubstitutions, ref object lineEnding,
			ref object addBiDiMarks)
		{
		}

		public void Close(ref object saveChanges, ref object originalFormat, ref object routeDocument)
		{
		}

		public void PrintOut(ref object background, ref object append, ref object range,
			ref object outputFileName, ref object from, ref object to, ref object item, ref object copies,
			ref object pages, ref object pageType, ref object printToFile, ref object collate,
			ref object activePrinterMacGX, ref object manualDuplexPrint, ref object printZoomColumn,
			ref object printZoomRow, ref object printZoomPaperWidth, ref object printZoomPaperHeight)
		{
		}
	}

	public class DocumentClass : Document
	{
	}
}

namespace Microsoft.Office.Interop.Word
{
	// Some pages import the library under this name and use nothing of it; this keeps the
	// namespace present (the types are in the namespace Word above).
	internal static class NamespaceMarker
	{
	}
}
