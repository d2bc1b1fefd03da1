/*
 * A user control exposes four dependency properties and mirrors each one into a TextBlock of its
 * XAML through a static change callback. Frequency and sample rate get " Hz" appended, sweep time
 * gets " s", and the mode text is copied as is. WPF calls these callbacks only when a value
 * changes, so the registered default never passes through them and the initial read-out comes from
 * the XAML text.
 */
using System.Windows;
using System.Windows.Controls;

namespace WpfCustomControlLibrary
{
    /// <summary>
    /// LCD read-out of the generator: frequency, mode, sample rate and sweep time. Each value
    /// writes its TextBlock when it changes; the defaults match the text in the XAML.
    /// </summary>
    public partial class LCDControl : UserControl
    {
        /// <summary>
        /// The default is cast to ushort because WPF rejects a default whose type differs from the
        /// registered property type. The registered name must stay equal to the wrapper property's
        /// name for XAML and bindings to find it.
        /// </summary>
        public static readonly DependencyProperty FrequencyValueProperty = DependencyProperty.Register(
            "FrequencyValue", typeof(ushort), typeof(LCDControl),
            new FrameworkPropertyMetadata((ushort)1000, OnFrequencyValuePropertyChanged));

        public static readonly DependencyProperty ModeValueProperty = DependencyProperty.Register(
            "ModeValue", typeof(string), typeof(LCDControl),
            new FrameworkPropertyMetadata("Sine", OnModeValuePropertyChanged));

        public static readonly DependencyProperty SampleRateValueProperty = DependencyProperty.Register(
            "SampleRateValue", typeof(uint), typeof(LCDControl),
            new FrameworkPropertyMetadata((uint)44100, OnSampleRateValuePropertyChanged));

        public static readonly DependencyProperty SweepRateValueProperty = DependencyProperty.Register(
            "SweepRateValue", typeof(ushort), typeof(LCDControl),
            new FrameworkPropertyMetadata((ushort)1, OnSweepRateValuePropertyChanged));

        public LCDControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Bindings and XAML set the value through SetValue directly and skip this wrapper, so the
        /// display update lives in the change callback rather than here.
        /// </summary>
        public ushort FrequencyValue
        {
            get { return (ushort)GetValue(FrequencyValueProperty); }
            set { SetValue(FrequencyValueProperty, value); }
        }

        public string ModeValue
        {
            get { return (string)GetValue(ModeValueProperty); }
            set { SetValue(ModeValueProperty, value); }
        }

        public uint SampleRateValue
        {
            get { return (uint)GetValue(SampleRateValueProperty); }
            set { SetValue(SampleRateValueProperty, value); }
        }

        public ushort SweepRateValue
        {
            get { return (ushort)GetValue(SweepRateValueProperty); }
            set { SetValue(SweepRateValueProperty, value); }
        }

        private static void OnFrequencyValuePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            LCDControl lcd = source as LCDControl;
            // Reads the value already stored, so setting 440 shows "440 Hz". The TextBlock fields
            // exist once InitializeComponent has run in the constructor.
            lcd.tbFrequency.Text = lcd.FrequencyValue + " Hz";
        }

        private static void OnModeValuePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            LCDControl lcd = source as LCDControl;
            lcd.tbMode.Text = lcd.ModeValue;
        }

        private static void OnSampleRateValuePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            LCDControl lcd = source as LCDControl;
            lcd.tbSampleRate.Text = lcd.SampleRateValue + " Hz";
        }

        private static void OnSweepRateValuePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            LCDControl lcd = source as LCDControl;
            // A sweep time of 2 shows as "2 s".
            lcd.tbSweepRate.Text = lcd.SweepRateValue + " s";
        }
    }
}
