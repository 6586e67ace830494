/*
 * Combines PDF files into one output file. The two-file Merge copies both documents through
 * iTextSharp's PdfCopyFields, while the list Merge calls MergeFiles, which adds every page of each
 * input, in list order, to a new PdfSharp document and saves it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using AlneNix;

namespace OrderEntry
{
    public class PdfMerger
    {
        public void Merge(String f1name, String f2name, String OutFName)
        {
            iTextSharp.text.pdf.PdfReader ins = new iTextSharp.text.pdf.PdfReader(f1name);
            iTextSharp.text.pdf.PdfReader inp = new iTextSharp.text.pdf.PdfReader(f2name);
            using (FileStream outs = new FileStream(OutFName, System.IO.FileMode.Create))
            {
                var fields = new iTextSharp.text.pdf.PdfCopyFields(outs);
                fields.AddDocument(ins);
                fields.AddDocument(inp);

                fields.Close();
            }
            // The readers are closed only after the output stream has been closed.
            ins.Close();
            inp.Close();
        }
        public void Merge(List<Object> FNameList, string OutFName, bool DoDelete = true)
        {
            // An empty list returns without creating the output file.
            if (FNameList.Count <= 0) return;
            // Cast<String> throws if any list element is not a string.
            MergeFiles(OutFName, FNameList.Cast<String>().ToArray());

            // Deletion does not depend on the boolean MergeFiles returns.
            if (DoDelete)
            {
                foreach (Object fn in FNameList)
                {
                    File.Delete((string)fn);
                }
            }
        }
        internal static Boolean MergeFiles(string targetPath, string[] pdfPathArray)
        {
            try
            {
                using (PdfSharp.Pdf.PdfDocument doc = new PdfSharp.Pdf.PdfDocument())
                {
                    foreach (var item in pdfPathArray)
                    {
                        // Import mode is what lets the source's pages be added to another
                        // document.
                        using (PdfSharp.Pdf.PdfDocument src = PdfSharp.Pdf.IO.PdfReader.Open(item, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
                        {
                            foreach (PdfSharp.Pdf.PdfPage pdfPage in src.Pages)
                            {
                                doc.AddPage(pdfPage);
                            }
                            src.Close();
                        }
                    }
                    doc.Save(targetPath);
                    doc.Close();
                }
                return true;
            }
            catch (Exception)
            {
                // Any failure while opening, copying or saving is reported via Err.Exit with
                // message 54056; false is returned only if Exit returns.
                AppStartup.Err.Exit(MessageTranslator.TransMsg(54056));
            }
            return false;
        }
    }
}
