/*
 * Formatting toolbar for a WPF RichTextBox held in Target. Its combo boxes and color picker apply
 * font family, size and color to the current selection. Its alignment and list toggle buttons act
 * as groups with at most one checked button each. SetToolbar copies the selection's formatting
 * back into those controls. Sizes appear in points but are stored in the document as pixels, so
 * they are multiplied by 96/72 on the way in and divided by it on the way out. No handler changes
 * the text while Target is null, and most hand focus back to the RichTextBox afterwards.
 */
using WelleNex.Einstellungen;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using Xceed.Wpf.Toolkit;
using System.ComponentModel;

namespace WelleNex.Extensions
{
    using Settings = WelleNex.Einstellungen.Settings;

    public partial class KingBillRichTextBoxFormatBar : UserControl, IRichTextBoxFormatBar
    {
        #region Fields
        //Save the current selected button
        private static ToggleButton  _selectedAlignmentButton;
        /// <summary>
        /// Static, so the last clicked alignment and list buttons are shared by all format bar
        /// instances rather than kept per toolbar.
        /// </summary>
        private static ToggleButton  _selectedListButton;
        #endregion

        #region Dependency Properties
        /// <summary>
        /// The background color of the formatting toolbar.
        /// </summary>
        public static readonly DependencyProperty ToolbarBackgroundProperty = DependencyProperty.Register("ToolbarBackground", typeof(Brush), typeof(KingBillRichTextBoxFormatBar));

        /// <summary>
        /// DefaultValue only informs designers; the registration gives no default, so an unset
        /// ToolbarBackground reads as null. The same holds for the other two toolbar properties.
        /// </summary>
        [Category("Brushes"), Browsable(true), DefaultValue("Gainsboro"), Description("The background color of the formatting toolbar on the control.")]
        public Brush ToolbarBackground
        {
            get
            {
                return (Brush)this.GetValue(ToolbarBackgroundProperty);
            }
            set
            {
                this.SetValue(ToolbarBackgroundProperty, value);
            }
        }

        /// <summary>
        /// The color of the border of the formatting toolbar.
        /// </summary>
        public static readonly DependencyProperty ToolbarBorderBrushProperty = DependencyProperty.Register("ToolbarBorderBrush", typeof(Brush), typeof(KingBillRichTextBoxFormatBar));

        [Category("Brushes"), Browsable(true), DefaultValue("Gray"), Description("The color of the formatting toolbar border.")]
        public Brush ToolbarBorderBrush
        {
            get
            {
                return (Brush)this.GetValue(ToolbarBorderBrushProperty);
            }
            set
            {
                this.SetValue(ToolbarBorderBrushProperty, value);
            }
        }

        /// <summary>
        /// The thickness of the border of the formatting toolbar.
        /// </summary>
        public static readonly DependencyProperty ToolbarBorderThicknessProperty = DependencyProperty.Register("ToolbarBorderThickness", typeof(Thickness), typeof(KingBillRichTextBoxFormatBar));

        [Category("Other"), Browsable(true), DefaultValue("1,1,1,0"), Description("The thickness of the formatting toolbar border.")]
        public Thickness ToolbarBorderThickness
        {
            get
            {
                return (Thickness)this.GetValue(ToolbarBorderThicknessProperty);
            }
            set
            {
                this.SetValue(ToolbarBorderThicknessProperty, value);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// InitColours runs before InitializeComponent so the palette collections already exist
        /// while the XAML is built. Initialize and SetToolbar need the named controls that
        /// InitializeComponent creates. Target cannot be set yet, so SetToolbar changes nothing
        /// here.
        /// </summary>
        public KingBillRichTextBoxFormatBar()
        {
            InitColours();
            InitializeComponent();
            Initialize();
            SetToolbar();
        }

        #endregion //Constructor

        //Dieser Abschnitt codiert, welche Farben, die zusätzlich zu den 
        //Standardfarben im Kontextmenü angezeigt werden.
        // ObservableCollections werden benötigt um bei einer Änderung dies auch propagieren zu können.
        public ObservableCollection<ColorItem> ColorFontKingBill { get; set; }
        public ObservableCollection<ColorItem> ColorFontStandard { get; set; }

        #region IRichTextBoxFormatBar Members
        /// <summary>
        /// Assigned from outside after construction; every handler checks it for null before using
        /// it.
        /// </summary>
        public System.Windows.Controls.RichTextBox Target { get; set; }

        /// <summary>
        /// Never assigned in this class, so it stays false.
        /// </summary>
        public bool PreventDisplayFadeOut { get; private set; }
        #endregion

        #region Methods
        public void Update()
        {

        }
        public void InitColours()
        {
            // Each call replaces both collections. The class raises no change notification for
            // these properties, so a binding that already read an earlier collection keeps that
            // one.
            ColorFontKingBill = new ObservableCollection<ColorItem>()   {new ColorItem(Colors.White, "Weiß"),
                                                              new ColorItem(Colors.LightYellow, "Lichtgelb"),
                                                              new ColorItem(Colors.Orange, "Orange"),
                                                              new ColorItem(Colors.IndianRed, "IndianRot"),
                                                              new ColorItem(Colors.Violet, "Lila"),
                                                              new ColorItem(Colors.LightBlue,"Lichtblau"),
                                                              new ColorItem(Colors.LightGreen, "Hellgrün"),
                                                              new ColorItem(Colors.RosyBrown, "Rosybraun"),
                                                              new ColorItem(Colors.LightGray, "Hellgrau"),
                                                              new ColorItem(Colors.Black, "Schwarz"),
                                                              new ColorItem(Colors.Beige, "Beige"),
                                                              new ColorItem(Colors.Yellow, "Gelb"),
                                                              new ColorItem(Colors.DarkOrange,"Dunkelorange"),
                                                              new ColorItem(Colors.Red, "Rot"),
                                                              new ColorItem(Colors.Orchid, "Orchid"),
                                                              new ColorItem(Colors.Blue, "Blau"),
                                                              new ColorItem(Colors.Green, "Grün"),
                                                              new ColorItem(Colors.Brown, "Braun"),
                                                              new ColorItem(Colors.DarkGray,  "Dunkelgrau"),
                                                               new ColorItem(Colors.Black, "Schwarz"),
                                                              new ColorItem(Colors.AntiqueWhite, "Antiqueweiß"),
                                                              new ColorItem(Colors.Gold, "Gold"),
                                                              new ColorItem(Colors.OrangeRed, "OrangeRot"),
                                                              new ColorItem(Colors.DarkRed, "Dunkelrot"),
                                                              new ColorItem(Colors.DarkViolet, "Dunkellila"),
                                                              new ColorItem(Colors.Navy, "Navy"),
                                                              new ColorItem(Colors.Olive, "Olive"),
                                                              new ColorItem(Colors.SaddleBrown, "SaddleBrown"),
                                                              new ColorItem(Colors.Gray, "Grau"),
                                                              new ColorItem(Colors.Black, "Schwarz")
                                        };
            ColorFontStandard = new ObservableCollection<ColorItem>()
                                        {new ColorItem(Colors.DarkRed, "Dunkelrot"),
                                         new ColorItem(Colors.Red, "Rot"),
                                         new ColorItem(Colors.Orange, "Orange"),
                                         new ColorItem(Colors.LightGreen, "Hellgrün"),
                                         new ColorItem(Colors.Green, "Grün"),
                                         new ColorItem(Colors.LightBlue,"Hellblau"),
                                         new ColorItem(Colors.Blue, "Blau"),
                                         new ColorItem(Colors.DarkBlue, "Dunkelblau"),
                                         new ColorItem(Colors.Violet, "Lila"),
                                         new ColorItem(Colors.Black, "Schwarz")
                                        };

        }

        private void OnFontFamilyComboSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Target != null)
            {
                // Without a selected item nothing is applied and focus stays on the combo box.
                if (FontFamilyCombo.SelectedItem == null) return;

                // A FontFamily item turns into its family name, which ApplyPropertyValue converts
                // back into a FontFamily for the selected text.
                string selFontFamilyName = FontFamilyCombo.SelectedItem.ToString();
                TextRange textRange = new TextRange(Target.Selection.Start, Target.Selection.End);//textSelection
                textRange.ApplyPropertyValue(Inline.FontFamilyProperty, selFontFamilyName);

                // Focus goes back to the RichTextBox so the user keeps typing where the selection
                // was.
                Target.Focus();
            }
        }

        private void OnFontSizeComboSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Target != null)
            {
                if (FontSizeCombo.SelectedItem == null) return;

                // Converts the chosen point size to WPF pixels, unrounded. For example, 12 gives
                // 12*96/72 = 16 and 11 gives 14.67. The value is applied as a string, and the text
                // selection converts it.
                string fontSize = (Convert.ToDouble(FontSizeCombo.SelectedItem.ToString()) * 96 / 72).ToString(CultureInfo.InvariantCulture);
                Target.Selection.ApplyPropertyValue(TextBlock.FontSizeProperty, fontSize);


                Target.Focus();
            }
        }

        /// <summary>
        /// Keeps a group of toggle buttons to at most one checked. WPF has already flipped the
        /// clicked button's IsChecked when Click fires. A click on a different button therefore
        /// unchecks the whole group and checks that one. A repeat click on the remembered button
        /// either re-checks it (ignoreClickWhenSelected true) or leaves it unchecked.
        /// </summary>
        private void SetButtonGroupSelection(ToggleButton clickedButton, ToggleButton currentSelectedButton, IEnumerable<ToggleButton> buttonGroup, bool ignoreClickWhenSelected)
        {
            if (clickedButton == currentSelectedButton)
            {
                if (ignoreClickWhenSelected)
                {
                    clickedButton.IsChecked = true;
                }
                return;
            }

            // Clearing every button, the clicked one included, before checking the clicked one
            // ensures that only it stays checked.
            foreach (ToggleButton button in buttonGroup)
                button.IsChecked = false;

            clickedButton.IsChecked = true;
        }

        private void Initialize()
        {
            // Items are FontFamily objects, which lets SetToolbar select an entry by the
            // FontFamily value read from the text.
            FontFamilyCombo.ItemsSource = Fonts.SystemFontFamilies;
            FontSizeCombo.ItemsSource = Settings.Instance.GetAvailableFontSizes();
            //fontsizeSetting in Twips: Example font 12 => twipssetting=240; 10=200 :20 Twips = 1 font sizing 
            //f(fontsize)=20*fontsize|| scaledFontsize=fontsize*4/3 == fontsizeSetting = Convert.ToInt16(fontsize)*96/72 == Convert.ToInt16(scaledFontsize)
            //Kurzform: fontsize*96/72
            var fontsizeSetting = Convert.ToDouble(Convert.ToInt16(Settings.Instance.FontSizeSetting) * 96 / 72);
            // Initialize your RTB...
            if (Target != null && Settings.Instance.GetAvailableFontSizes().Contains(fontsizeSetting.ToString(CultureInfo.InvariantCulture)))
            {
                Target.FontSize = fontsizeSetting;
            }
        }

        private void OnAlignmentButtonClick(object sender, RoutedEventArgs e)
        {
            ToggleButton clickedButton = (ToggleButton)sender;

            ToggleButton[] buttonGroup = { LeftButton, CenterButton, RightButton, JustifyButton };
            // True keeps an alignment button checked when it is clicked again, so one alignment
            // stays selected.
            SetButtonGroupSelection(clickedButton, _selectedAlignmentButton, buttonGroup, true);

            // Stored only after SetButtonGroupSelection has compared against the previous button,
            // so the next click sees this one.
            _selectedAlignmentButton = clickedButton;
            if (Target != null)
            {
                Target.Focus();
            }
        }

        private void ColorPicker_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color> e)
        {
            // Transparent is what SetToolbar shows for text without a single foreground, so that
            // value applies nothing; any other color goes to the selection.
            if (e.NewValue != Brushes.Transparent.Color)
            {
                if (this.Target != null)
                {
                    // The picker's color text is passed as a string, and the selection converts it
                    // into a foreground brush.
                    Target.Selection.ApplyPropertyValue(TextBlock.ForegroundProperty, ButtonColorPicker.SelectedColorText);
                }
            }
            if (Target != null)
            {
                Target.Focus();
            }
        }

        private void OnListButtonClick(object sender, RoutedEventArgs e)
        {
            ToggleButton clickedButton = (ToggleButton)sender;

            ToggleButton[] buttonGroup = { BulletsButton, NumberingButton };
            // False lets a second click on the checked list button leave it unchecked, so bullets
            // or numbering can be switched off.
            SetButtonGroupSelection(clickedButton, _selectedListButton, buttonGroup, false);

            _selectedListButton = clickedButton;
            if (Target != null)
            {
               Target.Focus();
            }
        }

        /// <summary>
        /// Reads the formatting of the current selection back into the toolbar controls. It does
        /// nothing while Target is null, and nothing in this class calls it after construction, so
        /// the controls reflect the selection only when outside code calls it.
        /// </summary>
        public void SetToolbar()
        {
            if (Target != null)
            {
                // GetPropertyValue on this range returns DependencyProperty.UnsetValue when the
                // selected text mixes different values of a property. The branches below treat
                // that as no single value.
                TextRange textRange = new TextRange(Target.Selection.Start, Target.Selection.End);

                // font
                object font = textRange.GetPropertyValue(TextElement.FontFamilyProperty);
                FontFamilyCombo.SelectedItem = font;
            
                // font color
                object fontColor = textRange.GetPropertyValue(Block.ForegroundProperty);
                // Mixed or unset colors show as Transparent, which
                // ColorPicker_SelectedColorChanged then ignores.
                if (fontColor == DependencyProperty.UnsetValue)
                {
                    ButtonColorPicker.SelectedColor = Brushes.Transparent.Color;
                }
                else
                {
                    // For a SolidColorBrush, ToString gives its color as hex text such as
                    // "#FF000000", which ConvertFromString turns back into a Color.
                    var color = ColorConverter.ConvertFromString(fontColor.ToString());
                    if (color != null) ButtonColorPicker.SelectedColor = (System.Windows.Media.Color)color;
                }
                
                // font size
                var pixelFontSize = textRange.GetPropertyValue(TextBlock.FontSizeProperty);
                if (pixelFontSize == DependencyProperty.UnsetValue)
                {
                    try
                    {
                        // If clearing the selected value throws, the editable text is cleared
                        // instead.
                        FontSizeCombo.SelectedValue = null;
                    }
                    catch (Exception)
                    {
                        FontSizeCombo.Text = "";
                    }
                    
                }
                else
                {
                    // The reverse of the pixel scaling, rounded only to two decimals against the
                    // noise of the division. For example, 16 pixels gives 16/96*72 = 12. A size not
                    // in the list, such as 10.5, selects no item, so the selection handler applies
                    // nothing and the text keeps its size.
                    var fontsize = Math.Round(Convert.ToDouble(pixelFontSize.ToString()) / 96 * 72, 2).ToString(CultureInfo.InvariantCulture);
                    try
                    {
                        FontSizeCombo.SelectedValue = fontsize;
                    }
                    catch (Exception)
                    {
                        // If selecting by value throws, the size is written into the combo box
                        // text instead.
                        FontSizeCombo.Text = fontsize;
                    }
                    
                }

                // Bold, italic, underline
                if (!String.IsNullOrEmpty(textRange.Text))
                {
                    // Only a nonempty selection updates these buttons, so a bare caret leaves them
                    // as they were. A mixed value returns UnsetValue, whose Equals is false, so
                    // the button is unchecked. The alignment buttons below follow the same rule,
                    // so a selection with mixed alignment unchecks all four.
                    BoldButton.IsChecked = (textRange.GetPropertyValue(TextElement.FontWeightProperty)).Equals(FontWeights.Bold);
                    ItalicButton.IsChecked = (textRange.GetPropertyValue(TextElement.FontStyleProperty)).Equals(FontStyles.Italic);
                    UnderlineButton.IsChecked = (textRange.GetPropertyValue(Inline.TextDecorationsProperty)).Equals(TextDecorations.Underline);

                    // alignment
                    LeftButton.IsChecked = (textRange.GetPropertyValue(FlowDocument.TextAlignmentProperty)).Equals(TextAlignment.Left);
                    CenterButton.IsChecked = (textRange.GetPropertyValue(FlowDocument.TextAlignmentProperty)).Equals(TextAlignment.Center);
                    RightButton.IsChecked = (textRange.GetPropertyValue(FlowDocument.TextAlignmentProperty)).Equals(TextAlignment.Right);
                    JustifyButton.IsChecked = (textRange.GetPropertyValue(FlowDocument.TextAlignmentProperty)).Equals(TextAlignment.Justify);
                }
            }
        }
        #endregion
    }
}
