// Stand-in for the Xceed WPF toolkit: the up-down boxes (IntegerUpDown, DecimalUpDown) and the
// DateTimePicker as plain text boxes. Text and Value follow each other (parsed and formatted with
// CultureInfo, by default the current culture), the arrow keys step the value, and ValueChanged
// reports each change.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit
{
    public abstract class UpDownBase<T> : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(T), typeof(UpDownBase<T>),
            new FrameworkPropertyMetadata(default(T), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<object>), typeof(UpDownBase<T>));

        public static readonly DependencyProperty CultureInfoProperty = DependencyProperty.Register("CultureInfo", typeof(CultureInfo), typeof(UpDownBase<T>),
            new PropertyMetadata(null));

        // Verhindert, dass Text und Value sich gegenseitig endlos neu setzen
        private bool _abgleich;

        public T Value
        {
            get { return (T)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>Die Kultur für Text und Wert; ohne Angabe die aktuelle des Programms.</summary>
        public CultureInfo CultureInfo
        {
            get { return (CultureInfo)GetValue(CultureInfoProperty) ?? CultureInfo.CurrentCulture; }
            set { SetValue(CultureInfoProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        /// <summary>Liest den Text; false, wenn er kein gültiger Wert ist.</summary>
        protected abstract bool TryParse(string text, out T value);

        protected abstract string Format(T value);

        /// <summary>Der Wert eine Stufe weiter (richtung +1) oder zurück (-1).</summary>
        protected abstract T Step(T value, int richtung);

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (UpDownBase<T>)d;
            if (!box._abgleich)
            {
                box._abgleich = true;
                box.Text = e.NewValue == null ? "" : box.Format((T)e.NewValue);
                box._abgleich = false;
            }
            box.RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent));
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (_abgleich) return;

            T wert;
            if (string.IsNullOrWhiteSpace(Text))
            {
                wert = default(T);
            }
            else if (!TryParse(Text.Trim(), out wert))
            {
                // Unvollständige Eingabe: der letzte gültige Wert bleibt, bis der Text wieder passt
                return;
            }
            _abgleich = true;
            Value = wert;
            _abgleich = false;
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            _abgleich = true;
            Text = Value == null ? "" : Format(Value);
            _abgleich = false;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                Value = Step(Value, e.Key == Key.Up ? 1 : -1);
                e.Handled = true;
                return;
            }
            base.OnPreviewKeyDown(e);
        }
    }

    public class IntegerUpDown : UpDownBase<int?>
    {
        protected override bool TryParse(string text, out int? value)
        {
            int zahl;
            var ok = int.TryParse(text, NumberStyles.Integer, CultureInfo, out zahl);
            value = zahl;
            return ok;
        }

        protected override string Format(int? value)
        {
            return value.Value.ToString(CultureInfo);
        }

        protected override int? Step(int? value, int richtung)
        {
            return (value ?? 0) + richtung;
        }
    }

    public class DecimalUpDown : UpDownBase<decimal?>
    {
        protected override bool TryParse(string text, out decimal? value)
        {
            decimal zahl;
            var ok = decimal.TryParse(text, NumberStyles.Number, CultureInfo, out zahl);
            value = zahl;
            return ok;
        }

        protected override string Format(decimal? value)
        {
            return value.Value.ToString(CultureInfo);
        }

        protected override decimal? Step(decimal? value, int richtung)
        {
            return (value ?? 0m) + richtung;
        }
    }

    /// <summary>Datum mit Uhrzeit als Text; die Pfeiltasten gehen einen Tag weiter oder zurück.</summary>
    public class DateTimePicker : UpDownBase<DateTime?>
    {
        protected override bool TryParse(string text, out DateTime? value)
        {
            DateTime datum;
            var ok = DateTime.TryParse(text, CultureInfo, DateTimeStyles.None, out datum);
            value = datum;
            return ok;
        }

        protected override string Format(DateTime? value)
        {
            return value.Value.TimeOfDay == TimeSpan.Zero
                ? value.Value.ToString("d", CultureInfo)
                : value.Value.ToString("g", CultureInfo);
        }

        protected override DateTime? Step(DateTime? value, int richtung)
        {
            return (value ?? DateTime.Today).AddDays(richtung);
        }
    }
}
