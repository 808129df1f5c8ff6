// Stand-in for the Xceed WPF toolkit: ColorPicker as a plain combo box over its colours
// (AvailableColors, then StandardColors), each shown as a swatch with its name.
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Xceed.Wpf.Toolkit
{
    public class ColorItem
    {
        public ColorItem(Color color, string name)
        {
            Color = color;
            Name = name;
        }

        public Color Color { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// Derives from ComboBox, so the colours appear as one plain list of swatches, unlike the Xceed
    /// ColorPicker, which derives from Control and opens its colours in its own drop-down palette.
    /// </summary>
    public class ColorPicker : ComboBox
    {
        public static readonly DependencyProperty AvailableColorsProperty = DependencyProperty.Register("AvailableColors", typeof(ObservableCollection<ColorItem>), typeof(ColorPicker),
            new PropertyMetadata(null, OnFarbenChanged));

        public static readonly DependencyProperty StandardColorsProperty = DependencyProperty.Register("StandardColors", typeof(ObservableCollection<ColorItem>), typeof(ColorPicker),
            new PropertyMetadata(null, OnFarbenChanged));

        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color), typeof(ColorPicker),
            new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColorChanged));

        public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent("SelectedColorChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<Color>), typeof(ColorPicker));

        private bool _abgleich;

        public ColorPicker()
        {
            var swatch = new FrameworkElementFactory(typeof(StackPanel));
            swatch.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            var rechteck = new FrameworkElementFactory(typeof(Rectangle));
            rechteck.SetValue(WidthProperty, 14.0);
            rechteck.SetValue(HeightProperty, 14.0);
            rechteck.SetValue(Shape.StrokeProperty, Brushes.Gray);
            rechteck.SetBinding(Shape.FillProperty, new System.Windows.Data.Binding("Color") { Converter = new FarbeZuPinsel() });
            var name = new FrameworkElementFactory(typeof(TextBlock));
            name.SetValue(MarginProperty, new Thickness(4, 0, 0, 0));
            name.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding("Name"));
            swatch.AppendChild(rechteck);
            swatch.AppendChild(name);
            ItemTemplate = new DataTemplate { VisualTree = swatch };
        }

        public ObservableCollection<ColorItem> AvailableColors
        {
            get { return (ObservableCollection<ColorItem>)GetValue(AvailableColorsProperty); }
            set { SetValue(AvailableColorsProperty, value); }
        }

        public ObservableCollection<ColorItem> StandardColors
        {
            get { return (ObservableCollection<ColorItem>)GetValue(StandardColorsProperty); }
            set { SetValue(StandardColorsProperty, value); }
        }

        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        /// <summary>Die gewählte Farbe als "#AARRGGBB", wie sie ein Pinsel-Konverter liest.</summary>
        public string SelectedColorText
        {
            get { return SelectedColor.ToString(); }
        }

        public event RoutedPropertyChangedEventHandler<Color> SelectedColorChanged
        {
            add { AddHandler(SelectedColorChangedEvent, value); }
            remove { RemoveHandler(SelectedColorChangedEvent, value); }
        }

        private static void OnFarbenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (ColorPicker)d;
            // Available and standard colours are put into one flat list here, with the available
            // ones first, while the Xceed picker shows them as separate sections and also keeps a
            // list of recent colours, which this stub lacks.
            picker.ItemsSource = (picker.AvailableColors ?? Enumerable.Empty<ColorItem>())
                .Concat(picker.StandardColors ?? Enumerable.Empty<ColorItem>()).ToList();
            picker.WaehleEintrag(picker.SelectedColor);
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (ColorPicker)d;
            if (!picker._abgleich)
            {
                picker.WaehleEintrag((Color)e.NewValue);
            }
            picker.RaiseEvent(new RoutedPropertyChangedEventArgs<Color>((Color)e.OldValue, (Color)e.NewValue, SelectedColorChangedEvent));
        }

        // Markiert den ersten Eintrag dieser Farbe; keiner, wenn die Farbe nicht in der Liste ist
        private void WaehleEintrag(Color farbe)
        {
            _abgleich = true;
            SelectedItem = Items.OfType<ColorItem>().FirstOrDefault(eintrag => eintrag.Color == farbe);
            _abgleich = false;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            var eintrag = SelectedItem as ColorItem;
            if (_abgleich || eintrag == null) return;
            _abgleich = true;
            SelectedColor = eintrag.Color;
            _abgleich = false;
        }

        private class FarbeZuPinsel : System.Windows.Data.IValueConverter
        {
            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return new SolidColorBrush((Color)value);
            }

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return ((SolidColorBrush)value).Color;
            }
        }
    }
}
