// Stand-in for the Xceed WPF toolkit: SplitButton as a plain button. A click on its content runs
// Command; a click on the arrow at its right opens DropDownContent below it, and a button clicked
// inside the drop-down closes it again.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Xceed.Wpf.Toolkit
{
    public class SplitButton : Button
    {
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register("DropDownContent", typeof(object), typeof(SplitButton),
            new PropertyMetadata(null, OnDropDownContentChanged));

        private readonly Popup _popup;

        private TextBlock _pfeil;

        public SplitButton()
        {
            _popup = new Popup { PlacementTarget = this, Placement = PlacementMode.Bottom, StaysOpen = false };
            _popup.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((s, e) => _popup.IsOpen = false));
        }

        public object DropDownContent
        {
            get { return GetValue(DropDownContentProperty); }
            set { SetValue(DropDownContentProperty, value); }
        }

        private static void OnDropDownContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = (SplitButton)d;
            button._popup.Child = new Border
            {
                Background = SystemColors.MenuBrush,
                BorderBrush = SystemColors.ActiveBorderBrush,
                BorderThickness = new Thickness(1),
                Child = new ContentPresenter { Content = e.NewValue }
            };
        }

        // Der Inhalt aus dem XAML bekommt rechts den Pfeil, der die Auswahl öffnet
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            _pfeil = new TextBlock { Text = "▾", Margin = new Thickness(6, 0, 0, 0) };
            var leiste = new DockPanel();
            DockPanel.SetDock(_pfeil, Dock.Right);
            leiste.Children.Add(_pfeil);
            leiste.Children.Add(new ContentPresenter { Content = Content });
            Content = leiste;
        }

        protected override void OnClick()
        {
            if (_pfeil != null && _pfeil.IsMouseOver)
            {
                _popup.IsOpen = !_popup.IsOpen;
                return;
            }
            base.OnClick();
        }
    }
}
