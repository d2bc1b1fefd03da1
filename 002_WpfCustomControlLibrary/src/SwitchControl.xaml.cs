/*
 * Presents a two-state switch whose on/off condition is held only by the visual state group, with
 * no field of its own. The constructor puts the control in the off state, and a left click on the
 * ellipse or the text block flips the state, then raises the matching event. The label comes from
 * a dependency property whose change callback pushes the value into the named text block.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WpfCustomControlLibrary
{
    /// <summary>
    /// Interaction logic for SwitchControl.xaml
    /// </summary>
    public partial class SwitchControl : UserControl
    {
        /// <summary>
        /// The default label is "Switch", but WPF does not run the change callback for a default
        /// value, so the text block keeps its XAML text until SwitchText is set.
        /// </summary>
        public static readonly DependencyProperty SwitchTextProperty = DependencyProperty.Register(
            "SwitchText",
            typeof (string),
            typeof (SwitchControl),
            new FrameworkPropertyMetadata("Switch", OnSwitchTextPropertyChanged)
            );

        public event EventHandler ClickedOn;
        public event EventHandler ClickedOff;


        public SwitchControl()
        {
            InitializeComponent();

            // This runs after InitializeComponent, so the state group exists. Without it
            // CurrentState starts null, and the first click would take the else branch and raise
            // ClickedOff.
            VisualStateManager.GoToState(this, "SwitchOffState", true);
        }

        public string SwitchText
        {
            get
            {
                return (string) this.GetValue(SwitchTextProperty);
            }

            set
            {
                this.SetValue(SwitchTextProperty, value);
            }
        }

        private static void OnSwitchTextPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            SwitchControl SwitchCntrl = source as SwitchControl;
            // Reads the value back through the CLR wrapper and copies it into the text block.
            SwitchCntrl.tbText.Text = SwitchCntrl.SwitchText;
        }

        /// <summary>
        /// Called after the visual state has changed, so handlers see the switch already on.
        /// </summary>
        public virtual void OnClickedOn()
        {
            //make sure that there is at least one handler
            if (ClickedOn != null)
                ClickedOn(this, EventArgs.Empty); //call all métodos subscritos
        }

        public virtual void OnClickedOff()
        {
            //make sure that there is at least one handler
            if (ClickedOff != null)
                ClickedOff(this, EventArgs.Empty); //call all métodos subscritos
        }

        private void OnEllipseLeftBtnDown(object sender, MouseButtonEventArgs e)
        {
            // Compares state objects, so any state other than the off state, including none,
            // counts as on.
            if (SwitchVisualStateGroup.CurrentState == SwitchOffState)
            {
                VisualStateManager.GoToState(this, "SwitchOnState", true);
                OnClickedOn();
            }
            else         
            {
                VisualStateManager.GoToState(this, "SwitchOffState", true);
                OnClickedOff();
            }
        }

        private void OnTextBlockLeftMousebtnDown(object sender, MouseButtonEventArgs e)
        {
            // The label runs the same toggle as the ellipse, so a click on either one switches the
            // control.
            if (SwitchVisualStateGroup.CurrentState == SwitchOffState)
            {
                VisualStateManager.GoToState(this, "SwitchOnState", true);
                OnClickedOn();
            }
            else
            {
                VisualStateManager.GoToState(this, "SwitchOffState", true);
                OnClickedOff();
            }
        }
    }

}
