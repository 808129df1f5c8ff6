using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Xceed.Wpf.Toolkit;

namespace WelleNex.Extensions
{
    /// <summary>
    /// Editor für formatierten Text: oben die Formatleiste, darunter das Textfeld. Text ist der
    /// Inhalt als RTF, so wie er in den Einstellungen gespeichert wird.
    /// </summary>
    public class RichTextBox : UserControl
    {
        private readonly Xceed.Wpf.Toolkit.RichTextBox _textBox;

        public RichTextBox()
        {
            _textBox = new Xceed.Wpf.Toolkit.RichTextBox
            {
                TextFormatter = new RtfFormatter(),
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto
            };
            var formatBar = new KingBillRichTextBoxFormatBar { Target = _textBox };
            // Die Knöpfe der Leiste binden ihr CommandTarget an Target, das beim Aufbau der Leiste
            // noch leer war und keine Änderung meldet: sie lesen es hier neu
            foreach (var knopf in new ButtonBase[] { formatBar.BoldButton, formatBar.ItalicButton, formatBar.UnderlineButton, formatBar.LeftButton,
                                                     formatBar.CenterButton, formatBar.RightButton, formatBar.JustifyButton, formatBar.BulletsButton, formatBar.NumberingButton })
            {
                var bindung = BindingOperations.GetBindingExpression(knopf, ButtonBase.CommandTargetProperty);
                if (bindung != null)
                {
                    bindung.UpdateTarget();
                }
            }
            // Die Leiste zeigt immer die Formatierung der aktuellen Auswahl
            _textBox.SelectionChanged += (sender, e) => formatBar.SetToolbar();

            var panel = new DockPanel();
            DockPanel.SetDock(formatBar, Dock.Top);
            panel.Children.Add(formatBar);
            panel.Children.Add(_textBox);
            Content = panel;
        }

        public string Text
        {
            get { return _textBox.Text; }
            set { _textBox.Text = value; }
        }
    }
}
