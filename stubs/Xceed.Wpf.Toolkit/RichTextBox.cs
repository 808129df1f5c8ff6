// Stand-in for the Xceed WPF toolkit: the rich text box whose Text is read and written through a
// text formatter (here RTF), and the interface of a formatting bar that works on such a box.
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Documents;

namespace Xceed.Wpf.Toolkit
{
    public interface IRichTextBoxFormatBar
    {
        System.Windows.Controls.RichTextBox Target { get; set; }

        bool PreventDisplayFadeOut { get; }

        void Update();
    }

    public interface ITextFormatter
    {
        string GetText(FlowDocument document);

        void SetText(FlowDocument document, string text);
    }

    public class RtfFormatter : ITextFormatter
    {
        public string GetText(FlowDocument document)
        {
            using (var stream = new MemoryStream())
            {
                new TextRange(document.ContentStart, document.ContentEnd).Save(stream, DataFormats.Rtf);
                return Encoding.Default.GetString(stream.ToArray());
            }
        }

        public void SetText(FlowDocument document, string text)
        {
            var bereich = new TextRange(document.ContentStart, document.ContentEnd);
            if (string.IsNullOrEmpty(text))
            {
                bereich.Text = "";
                return;
            }
            using (var stream = new MemoryStream(Encoding.Default.GetBytes(text)))
            {
                bereich.Load(stream, DataFormats.Rtf);
            }
        }
    }

    public class RichTextBox : System.Windows.Controls.RichTextBox
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(RichTextBox),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTextPropertyChanged));

        // Verhindert, dass ein Setzen von Text das Dokument beim Zurückschreiben neu lädt
        private bool _abgleich;

        private ITextFormatter _textFormatter = new RtfFormatter();

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public ITextFormatter TextFormatter
        {
            get { return _textFormatter; }
            set
            {
                _textFormatter = value;
                _textFormatter.SetText(Document, Text);
            }
        }

        private static void OnTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (RichTextBox)d;
            if (box._abgleich) return;
            box._abgleich = true;
            box.TextFormatter.SetText(box.Document, (string)e.NewValue);
            box._abgleich = false;
        }

        protected override void OnTextChanged(System.Windows.Controls.TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (_abgleich) return;
            _abgleich = true;
            Text = TextFormatter.GetText(Document);
            _abgleich = false;
        }
    }
}
