// Stand-in for List & Label 20's preview control: a read-only text box showing the preview
// file that Print wrote.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace combit.ListLabel20
{
    public class ListLabelPreviewControl : TextBox
    {
        private readonly float _baseFontSize;
        private string _previewFile;
        private int _pageCount;

        public ListLabelPreviewControl()
        {
            Multiline = true;
            ReadOnly = true;
            ScrollBars = ScrollBars.Both;
            WordWrap = false;
            Font = new Font(FontFamily.GenericMonospace, 9f);
            _baseFontSize = Font.Size;
            ToolbarButtons = new PreviewToolbarButtons();
        }

        public PreviewToolbarButtons ToolbarButtons { get; }

        /// <summary>Pages of the shown preview (separated by form feeds).</summary>
        public int PageCount
        {
            get { return _pageCount; }
        }

        /// <summary>Shows the preview file that Print wrote.</summary>
        public void ShowPreviewFile(string previewFile)
        {
            _previewFile = previewFile;
            string[] pages = Pages.Split(File.ReadAllText(previewFile));
            _pageCount = pages.Length;
            Text = string.Join(Environment.NewLine, pages).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
        }

        /// <summary>Prints every page of the shown preview to the default printer's spool.</summary>
        public void PrintAllPages(bool showPrintDialog)
        {
            if (_previewFile != null)
            {
                Spool.Write(null, File.ReadAllText(_previewFile), 1);
            }
        }

        /// <summary>The zoom as a factor of the normal size.</summary>
        public double GetZoom(LlZoomMode mode)
        {
            return Math.Round(Font.Size / _baseFontSize, 2);
        }

        public void SetZoom(LlZoomMode mode, double zoom)
        {
            if (zoom > 0)
            {
                Font = new Font(Font.FontFamily, (float)(_baseFontSize * zoom));
            }
        }
    }

    public class PreviewToolbarButtons
    {
        public LlButtonState Exit { get; set; }
        public LlButtonState NextFile { get; set; }
        public LlButtonState PreviousFile { get; set; }
        public LlButtonState PrintAllPages { get; set; }
        public LlButtonState PrintCurrentPage { get; set; }
        public LlButtonState PrintToFax { get; set; }
        public LlButtonState SaveAs { get; set; }
        public LlButtonState SearchNext { get; set; }
        public LlButtonState SearchOptions { get; set; }
        public LlButtonState SearchStart { get; set; }
        public LlButtonState SearchText { get; set; }
        public LlButtonState SendTo { get; set; }
        public LlButtonState SlideshowMode { get; set; }
    }
}
