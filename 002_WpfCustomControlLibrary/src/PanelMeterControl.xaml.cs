/*
 * Moves a needle line across a panel meter to follow the NeedleValue dependency property. Each
 * value set is first checked to be a double, then clamped to 0 to 100, and only then does the
 * change callback move both x ends of the Needle line to the value plus a fixed offset.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WpfCustomControlLibrary
{
    public partial class PanelMeterControl : UserControl
    {
        public static readonly DependencyProperty NeedleValueProperty = 
            DependencyProperty.Register("NeedleValue", typeof(Double), typeof(PanelMeterControl), new FrameworkPropertyMetadata(0.0, 
                OnNeedleValuePropertyChanged, OnCoerceNeedleValueProperty), OnValidateNeedleValueProperty);        

        public double NeedleValue
        {
            get { return (double)GetValue(NeedleValueProperty); }
            set { SetValue(NeedleValueProperty, value); }
        }

        public PanelMeterControl()
        {
            InitializeComponent();
        }

        static private void OnNeedleValuePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            PanelMeterControl pmc = source as PanelMeterControl;

            // At exactly 100 the offset is 16 instead of 14, so the needle sits at x = 116 rather
            // than 114; a value of 50 gives x = 64.
            if (pmc.NeedleValue == 100)
            {
                pmc.Needle.X1 = 16 + pmc.NeedleValue;
                pmc.Needle.X2 = 16 + pmc.NeedleValue;
            }
            else
            {
                pmc.Needle.X1 = 14 + pmc.NeedleValue;
                pmc.Needle.X2 = 14 + pmc.NeedleValue;
            }
        }

        /// <summary>
        /// Runs before the value is stored, so the change callback only ever sees 0 to 100; -5
        /// becomes 0.0 and 250 becomes 100.0.
        /// </summary>
        static private object OnCoerceNeedleValueProperty(DependencyObject sender, object data)
        {
            if ((double)data > 100)
            {
                data = 100.0;
            }
            else if ((double)data < 0)
            {
                data = 0.0;
            }

            return data;
        }

        static private bool OnValidateNeedleValueProperty(object data)
        {
            return data is double;
        }
    }
}
