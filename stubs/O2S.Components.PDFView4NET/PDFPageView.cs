// Stand-in for O2S.Components.PDFView4NET (a PDF viewer control, not served). The viewer is a
// renderer, so this is a plain control: it keeps the settings the form gives it and draws no page.
// PDFDocument keeps the path of the file it was given, so the form can tell which attachment is
// loaded; it reads nothing from the file.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace O2S.Components.PDFView4NET
{
    public enum PDFPageLayout { SinglePage }

    public enum PDFPageMode { DocumentOnly }

    public enum PDFPageDisplayLayout { ContinuousFacing }

    public enum UserInteractiveWorkMode { Viewer }

    /// <summary>
    /// A document handle: Load remembers the file, Close forgets it.
    /// </summary>
    public class PDFDocument : Component
    {
        public PDFDocument() { }

        public PDFDocument(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        public string SerialNumber { get; set; }
        public object Metadata { get; set; }
        public PDFPageLayout PageLayout { get; set; }
        public PDFPageMode PageMode { get; set; }
        public string FilePath { get; private set; }

        public void Load(string fileName)
        {
            FilePath = fileName;
        }

        public void Close()
        {
            FilePath = null;
        }
    }

    /// <summary>
    /// The page view: a plain panel showing no page.
    /// </summary>
    public class PDFPageView : Panel
    {
        public PDFDocument Document { get; set; }
        public double DefaultEllipseAnnotationBorderWidth { get; set; }
        public double DefaultInkAnnotationWidth { get; set; }
        public double DefaultRectangleAnnotationBorderWidth { get; set; }
        public bool DownscaleLargeImages { get; set; }
        public bool EnableRepeatedKeys { get; set; }
        public PDFPageDisplayLayout PageDisplayLayout { get; set; }
        public int PageNumber { get; set; }
        public Color RenderingProgressColor { get; set; }
        public Color RequiredFormFieldHighlightColor { get; set; }
        public Point ScrollPosition { get; set; }
        public object SubstituteFonts { get; set; }
        public int VerticalPageSpacing { get; set; }
        public UserInteractiveWorkMode WorkMode { get; set; }
        public double Zoom { get; set; }
    }
}
