// Stand-in for the Telerik controls that the XAML names (Telerik.Windows.Controls). Nothing is drawn.
using System;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class ValueChangedEventArgs<T> : EventArgs
    {
        public ValueChangedEventArgs(T newValue)
        {
            NewValue = newValue;
        }

        public T NewValue { get; }
    }

    /// <summary>
    /// Keeps Value within MinValue..MaxValue whenever any of the three is set, and raises
    /// ValueChanged when Value changes, in code as by hand.
    /// </summary>
    public class RadNumericUpDown : Control
    {
        double value;
        double minValue = double.MinValue;
        double maxValue = double.MaxValue;

        public event EventHandler<ValueChangedEventArgs<double>> ValueChanged;

        public double Value
        {
            get => value;
            set => Coerce(value);
        }

        public double MinValue
        {
            get => minValue;
            set { minValue = value; Coerce(this.value); }
        }

        public double MaxValue
        {
            get => maxValue;
            set { maxValue = value; Coerce(this.value); }
        }

        void Coerce(double requested)
        {
            double old = value;
            value = Math.Max(minValue, Math.Min(maxValue, requested));
            if (value != old) ValueChanged?.Invoke(this, new ValueChangedEventArgs<double>(value));
        }
    }

    /// <summary>A tap opens or closes the popup; its PopupContent is on screen only while open.</summary>
    public class RadPickerBox : ContentControl
    {
        public object PopupContent { get; set; }
        public bool IsPopupOpen { get; set; }
    }

    public class RadDatePicker : Control
    {
        public DateTime? Value { get; set; }
    }
}
