using System.Windows;
using System.Windows.Controls;

namespace WpfCustomControlLibrary
{
    /// <summary>
    /// Simple LED Control - can be a bit final with no events for the time being but can be enhanced over a period of time
    /// </summary>
    public partial class LEDControl : UserControl
    {
        #region "Dependency Properties"
        //Dependency Property for LED Colour
        public static readonly DependencyProperty LedColourProperty = DependencyProperty.Register("LedColour", typeof(string), typeof(LEDControl),  new FrameworkPropertyMetadata("Green"));
        //Dependency Property for LED On / Off State
        public static readonly DependencyProperty LedOnStateProperty = DependencyProperty.Register("LedOnState", typeof(bool), typeof(LEDControl), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnLedOnStatePropertyChanged)));

        //Accessor for the LedColour dependency property, LED colour can be red, green or blue
        public string LedColour
        {
            // LedColour defaults to "Green" and is compared as an exact, case-sensitive string.
            get { return (string)GetValue(LedColourProperty); }
            set { SetValue(LedColourProperty, value); }
        }

        //Accessor for the LedOnState dependency property
        public bool LedOnState
        {
            // LedOnState defaults to false, so setting false on a new control raises no change
            // callback.
            get { return (bool)GetValue(LedOnStateProperty); }
            set { SetValue(LedOnStateProperty, value); }
        }
        #endregion

        //Default Constructor
        public LEDControl()
        {
            // Until LedOnState first changes, the ellipse keeps the DarkGreen fill set in the
            // XAML.
            InitializeComponent();
            VisualStateManager.GoToState(this, "LedOff", true);
        }

        //Function called on LedOnState dependency property changed event handler, this toggles the internal VisualState
        static private void OnLedOnStatePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // This runs only when LedOnState changes. LedColour has no callback, so a new colour
            // is shown only at the next on/off change.
            LEDControl ledControl = source as LEDControl;

            // A LedColour other than "Red", "Green" or "Blue" matches no branch and leaves the
            // current visual state as it is.
            if (ledControl.LedOnState)
            {
                // The storyboards have zero duration, so the colour switches at once even with
                // transitions on.
                if (ledControl.LedColour == "Red")
                    VisualStateManager.GoToState(ledControl, "LedRedOn", true);
                
                if (ledControl.LedColour == "Green")
                    VisualStateManager.GoToState(ledControl, "LedGreenOn", true);
                
                if (ledControl.LedColour == "Blue")
                    VisualStateManager.GoToState(ledControl, "LedBlueOn", true);
            }
            else
            {
                if (ledControl.LedColour == "Red")
                    VisualStateManager.GoToState(ledControl, "LedRedOff", true);
                
                if (ledControl.LedColour == "Green")
                    VisualStateManager.GoToState(ledControl, "LedGreenOff", true);
                
                if (ledControl.LedColour == "Blue")
                    VisualStateManager.GoToState(ledControl, "LedBlueOff", true);
            }
        }
    }
}
