/*
 * Merges PDF files into one output file. The two-file overload copies both documents with
 * iTextSharp. The list overload hands every path, in list order, to CombineDocuments, which
 * appends each page with PDFsharp, and can then delete the input files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Data;

using AlneNix;

using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Inventory {
    public class PdfMerger {

	public void Merge(string f1name, string f2name, string OutFName) {

		using (PdfReader reader1 = new PdfReader(f1name),
					reader2 = new PdfReader(f2name)) {

			//Merged PDF destination
			using (FileStream outputStream = new FileStream(OutFName, FileMode.Create)) {
				PdfCopyFields copy = new PdfCopyFields(outputStream);

				copy.AddDocument(reader1);
				copy.AddDocument(reader2);
				copy.Close();
			}

		}

	}

	public void Merge(List<object> FNameList, string OutFName, bool DoDelete = true) {

        // An empty list returns here, so no output file is written and nothing is deleted.
        if (FNameList.Count <= 0) {

			return;
		}

 

		CombineDocuments(OutFName, FNameList.Cast<string>().ToArray());

		// Deletion runs whenever control comes back from CombineDocuments, whatever it returned.
		if (DoDelete) {
			foreach (string cFName in FNameList) {
				File.Delete(cFName);
			}
		}

	}

	internal static bool CombineDocuments(string OutFPath, string[] InFPaths) {
		try {
			using (PdfSharp.Pdf.PdfDocument outPdf = new PdfSharp.Pdf.PdfDocument()) {
				foreach (string cName in InFPaths) {
					using (PdfSharp.Pdf.PdfDocument inPdf = PdfSharp.Pdf.IO.PdfReader.Open(cName, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import)) {
						foreach (PdfSharp.Pdf.PdfPage page in inPdf.Pages) {
							outPdf.AddPage(page);
						}

						inPdf.Close();
					}

				}

				outPdf.Save(OutFPath);
				outPdf.Close();
			}
			return true;
		} catch (Exception) {

			// Any failure while opening, copying or saving ends here, and false is returned only
			// if Exit returns.
			AppGlobals.Err.Exit(MessageTranslator.TransMsg(54056));
		}

		return false;
	}

    }

}
