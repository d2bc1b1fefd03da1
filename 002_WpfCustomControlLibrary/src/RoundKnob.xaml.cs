/*
 * Rotary knob that maps a value range onto a 270-degree sweep, from -135 degrees through 0
 * (straight up) to +135 degrees. stepChange holds degrees per unit and is recomputed whenever
 * MinimumValue or MaximumValue changes, and those callbacks also re-coerce KnobValue, because the
 * KnobValue coerce callback is what turns the shared KnobRotation transform on roundKnobEllipse.
 * User input runs the other way: the wheel and left-click handlers set the angle first, derive
 * KnobValue from it and raise ValueChanged. Tick marks are added to routeCanvas on Loaded, from
 * the range and the MajorTicks and MinorTicks counts.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;


namespace WpfCustomControlLibrary
{
    /// <summary>
    /// Interaction logic for RoundKnob.xaml
    /// </summary>
    public partial class RoundKnob : UserControl
    {
        /// <summary>
        /// Angle in degrees computed from the last left click, measured clockwise from straight up;
        /// only OnMouseLeftButtonDn writes it.
        /// </summary>
        private double phase;
        /// <summary>
        /// Degrees of rotation per unit of value, 270 / (MaximumValue - MinimumValue); with the
        /// defaults 0 and 100 it is 2.7.
        /// </summary>
        private double stepChange;

        /// <summary>
        /// One transform instance is shared by the coerce callback and both mouse handlers; each
        /// writes its Angle and then assigns it as the ellipse's RenderTransform.
        /// </summary>
        private RotateTransform KnobRotation = new RotateTransform();

        /// <summary>
        /// Raised only by the mouse handlers after they update KnobValue, not when KnobValue is set
        /// from code or binding.
        /// </summary>
        public event EventHandler ValueChanged;

        public RoundKnob()
        {
            InitializeComponent();
            // Set here from the default range because the property-changed callbacks only run on
            // later changes; 270.0 / (100 - 0) = 2.7.
            stepChange= 270.0/(MaximumValue - MinimumValue);
            // Ticks are drawn on load, once the range and tick counts set in markup are applied.
            Loaded += (s, e) => { DrawMajorTicks(); DrawMinorTicks(); };
        }

        /// <summary>
        /// Overridable raiser; it invokes ValueChanged with empty args only when a handler is
        /// attached.
        /// </summary>
        protected virtual void OnValueChanged()
        {
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        public static readonly DependencyProperty MinimumValueProperty =
        DependencyProperty.Register("MinimumValue", typeof(ushort), typeof(RoundKnob),
                                     new FrameworkPropertyMetadata((ushort)0,OnMinimumValuePropertyChanged));

        public ushort MinimumValue
        {
            get { return (ushort)GetValue(MinimumValueProperty); }
            set { SetValue(MinimumValueProperty, value); }
        }

        /// <summary>
        /// Recomputes degrees per unit, then re-runs KnobValue coercion so the rotation follows the
        /// new range while the stored value stays the same.
        /// </summary>
        static private void OnMinimumValuePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            RoundKnob _rk = source as RoundKnob;
            // The subtraction is done on ints, so Min 20 and Max 120 give 270.0 / 100 = 2.7; equal
            // bounds divide by zero in double arithmetic and yield infinity instead of throwing.
            _rk.stepChange = (double)270 / (_rk.MaximumValue - _rk.MinimumValue);
            _rk.CoerceValue(KnobValueProperty);
        }

        public static readonly DependencyProperty MaximumValueProperty =
        DependencyProperty.Register("MaximumValue", typeof(ushort), typeof(RoundKnob), new FrameworkPropertyMetadata((ushort)100, OnMaximumValuePropertyChanged));

        public ushort MaximumValue
        {
            get { return (ushort)GetValue(MaximumValueProperty); }
            set { SetValue(MaximumValueProperty, value); }
        }

        /// <summary>
        /// Works the same way as the MinimumValue callback: it rebuilds stepChange from both bounds
        /// and re-coerces KnobValue so the knob rotates to match.
        /// </summary>
        static private void OnMaximumValuePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            RoundKnob _rk = source as RoundKnob;
            _rk.stepChange = (double)270 / (_rk.MaximumValue - _rk.MinimumValue);
            _rk.CoerceValue(KnobValueProperty);
        }

        /// <summary>
        /// KnobValue defaults to 0.0, has a change callback that does nothing and a coerce callback
        /// that rotates the knob, and accepts only boxed doubles.
        /// </summary>
        public static readonly DependencyProperty KnobValueProperty = DependencyProperty.Register("KnobValue", typeof(double), typeof(RoundKnob), 
                                                                        new FrameworkPropertyMetadata(0.0,OnKnobValuePropertyChanged, OnCoerceKnobValueProperty),OnValidateKnobValueProperty);

        public double KnobValue
        {
            get { return (double)GetValue(KnobValueProperty); }
            set { SetValue(KnobValueProperty, value); }
        }

        static private void OnKnobValuePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
         
        }

        /// <summary>
        /// The coerce callback drives the visual. It maps the value to the angle (value -
        /// MinimumValue) * stepChange - 135, clamps that to ±135 and applies the rotation, but
        /// returns the value itself unchanged.
        /// </summary>
        static private object OnCoerceKnobValueProperty(DependencyObject d, object baseValue)
        {
            RoundKnob _rk = d as RoundKnob;

            // With Min 0 and stepChange 2.7, a value of 50 gives 50 * 2.7 - 135 = 0 (straight up),
            // a value of 100 gives 135, and a value of 150 gives 270, which the checks below cut
            // to 135.
            _rk.KnobRotation.Angle = ((double)baseValue - _rk.MinimumValue) * _rk.stepChange - 135;

            if (_rk.KnobRotation.Angle < -135)
                _rk.KnobRotation.Angle = -135;

            if (_rk.KnobRotation.Angle > 135)
                _rk.KnobRotation.Angle = 135;

            _rk.roundKnobEllipse.RenderTransform = _rk.KnobRotation;

            // Only the angle is clamped: KnobValue can hold 150 while the knob shows its
            // 135-degree stop.
            return baseValue;
        }

        /// <summary>
        /// Returning false makes WPF reject the value with an ArgumentException, so an int or other
        /// boxed type can't be stored even where it would convert.
        /// </summary>
        static private bool OnValidateKnobValueProperty(object value)
        {
            return (value is double);
        }

        /// <summary>
        /// Each wheel event turns the knob by exactly one degree whatever the size of Delta; a
        /// positive Delta turns it clockwise.
        /// </summary>
        private void OnMouseWheelChanged(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta > 0) //Turning in CW direction
            {
                // The Math.Min keeps a step that starts just below 135 from passing the stop; at
                // 135 itself the condition fails and the angle stays.
                if (KnobRotation.Angle >= -135 && KnobRotation.Angle < 135)  //Limits Knob to 270 rotation from -135 to 135
                    KnobRotation.Angle = Math.Min(KnobRotation.Angle + 1, 135);

                if (KnobRotation.Angle >= 225 && KnobRotation.Angle < 359)   // *If we need to remove limits the RHS is needed for 270 degree rotation.
                    KnobRotation.Angle += 1;
              
            }
            else                           // Turning CCW
            {
                // The mirror of the clockwise case: the angle stops at -135, and Math.Max keeps a
                // step from going past it.
                if (KnobRotation.Angle > -135 && KnobRotation.Angle <= 135)  //Limits Knob to 270 rotation from -135 to 135
                    KnobRotation.Angle = Math.Max(KnobRotation.Angle - 1, -135);

                if (KnobRotation.Angle >= 225 && KnobRotation.Angle < 359)   //*RHS
                    KnobRotation.Angle -= 1;
            }
            
            roundKnobEllipse.RenderTransform = KnobRotation;

            // Inverts the coerce mapping. With stepChange 2.7, an angle of 0 gives 135 / 2.7 + 0 =
            // 50, so one wheel step changes the value by about 0.37. Setting KnobValue re-runs
            // coercion, which works out the same angle again.
            KnobValue = (KnobRotation.Angle + 135) / stepChange + MinimumValue;

            // Raised even when the knob was already at a stop and the angle did not change.
            OnValueChanged();
        }

        /// <summary>
        /// Points the knob at the clicked spot. The angle is measured clockwise from straight up
        /// around the centre of routeCanvas's rendered size, and the knob is limited to its
        /// ±135-degree sweep.
        /// </summary>
        private void OnMouseLeftButtonDn(object sender, MouseButtonEventArgs e)
        {
            Point mousePos = new Point();
            Point centerOfControl = new Point();
            Size ctrlSize = new Size();

            ctrlSize.Height = routeCanvas.ActualHeight;
            ctrlSize.Width  = routeCanvas.ActualWidth;

            centerOfControl.X = ctrlSize.Width / 2;
            centerOfControl.Y = ctrlSize.Height / 2;

            mousePos = e.GetPosition(routeCanvas);

            double xdis = 0;
            double ydis = 0;

            // Upper-right quadrant: atan(x / y), converted to degrees, gives 0 to 90. A click 10
            // right of centre and 10 above it gives 45. A click level with the centre makes y
            // zero, so x / y is infinity and the result is 90.
            if (mousePos.X > centerOfControl.X && mousePos.Y <= centerOfControl.Y)     // First Quadrant +ve Angle
            {
                xdis = mousePos.X - centerOfControl.X;
                ydis = centerOfControl.Y - mousePos.Y;

                phase = (Math.Atan(xdis / ydis) * 360) / (2 * Math.PI);

                KnobRotation.Angle = phase;
            }

            // Lower-right quadrant: atan(y / x) + 90 covers 90 to 180 and is clamped to 135. A
            // click 10 right and 10 below gives exactly 135, and any click further down stays at
            // the stop.
            if (mousePos.X > centerOfControl.X && mousePos.Y > centerOfControl.Y)    // Second 
            {
                xdis = mousePos.X - centerOfControl.X;
                ydis = mousePos.Y - centerOfControl.Y;

                phase = (Math.Atan(ydis / xdis) * 360) / (2 * Math.PI) + 90;

                if (phase > 135)
                    phase = 135;

                KnobRotation.Angle = phase;
            }

            // Lower-left quadrant: -90 - atan(y / x) covers -90 to -180 and is clamped to -135. A
            // click straight below the centre makes x zero, which gives -180 and is then clamped.
            if (mousePos.X <= centerOfControl.X && mousePos.Y > centerOfControl.Y)   // Third
            {
                xdis = centerOfControl.X - mousePos.X;
                ydis = mousePos.Y - centerOfControl.Y;

                phase = -90 + ((Math.Atan(ydis / xdis) * 360) / (2 * Math.PI) * -1);

                if (phase < -135)
                    phase = -135;

                KnobRotation.Angle = phase;
            }

            // Upper-left quadrant: the negated Atan2(x, y) covers -90 to 0. Atan2 returns 0 for a
            // click exactly on the centre, which falls here. The four quadrant conditions exclude
            // each other and cover every point, so exactly one branch runs.
            if (mousePos.X <= centerOfControl.X && mousePos.Y <= centerOfControl.Y)  // Fourth
            {
                xdis = centerOfControl.X - mousePos.X;
                ydis = centerOfControl.Y - mousePos.Y;

                phase = (Math.Atan2(xdis, ydis) * 360) / (2 * Math.PI) * -1;

                KnobRotation.Angle = phase;
            }

            roundKnobEllipse.RenderTransform = KnobRotation;

            // Same inverse mapping as the wheel handler; a click 10 right and 10 above the centre
            // gives (45 + 135) / 2.7 = 66.7 with the default range.
            KnobValue = (KnobRotation.Angle + 135) / stepChange + MinimumValue;

            OnValueChanged();
        }

        /// <summary>
        /// Number of major divisions across the range. Only the tick drawing on load reads it.
        /// </summary>
        public static readonly DependencyProperty MajorTicksValueProperty =
        DependencyProperty.Register("MajorTicksValue", typeof(ushort), typeof(RoundKnob),
                                     new FrameworkPropertyMetadata((ushort)10,OnMajorTicksValuePropertyChanged));

        public ushort MajorTicks
        {
            get { return (ushort)GetValue(MajorTicksValueProperty); }
            set { SetValue(MajorTicksValueProperty, value); }
        }

        static private void OnMajorTicksValuePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
        }

        public static readonly DependencyProperty MinorTicksValueProperty =
        DependencyProperty.Register("MinorTicksValue", typeof(ushort), typeof(RoundKnob), 
                                     new FrameworkPropertyMetadata((ushort)5,OnMinorTicksValuePropertyChanged));

        /// <summary>
        /// Number of minor divisions inside each major division, default 5; only DrawMinorTicks
        /// reads it.
        /// </summary>
        public ushort MinorTicks
        {
            get { return (ushort)GetValue(MinorTicksValueProperty); }
            set { SetValue(MinorTicksValueProperty, value); }
        }

        static private void OnMinorTicksValuePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Adds white tick lines radiating from the centre of routeCanvas at each major angle,
        /// starting at -135 and going up to 135.
        /// </summary>
        private void DrawMajorTicks()
        {
            Point startPoint = new Point();
            Point endPoint = new Point();

            //Calculates the step change between the ticks
            double stepChangeMajor = ((MaximumValue - MinimumValue) / MajorTicks);
            // stepChangeMajor comes from int division, so it is truncated before it becomes a
            // double: a range of 100 with 10 majors gives 10 units, or 10 * 2.7 = 27 degrees
            // between ticks. With 3 majors it gives 33 units, or 89.1 degrees, so ticks land at
            // -135, -45.9, 43.2 and 132.3.
            double stepChangeMajorAngle = stepChangeMajor * stepChange;

            // Ticks run from 2 to 12 px outside the ellipse's radius. They use the declared Height
            // and Width rather than the actual size, so those must be set in markup; unset they
            // are NaN.
            double startDrawingMajorAt = roundKnobEllipse.Height / 2 + 2;
            double stopDrawingMajorAt = roundKnobEllipse.Height / 2 + 12;

            for (double angle = -135; angle <= 135; angle += stepChangeMajorAngle)
            {
                double angleInRadians = angle * Math.PI / 180;

                // All four quadrant branches apply the same formula, x = cx + r sin(angle) and y =
                // cy - r cos(angle), so 0 points up and 90 points right, matching the clockwise
                // RotateTransform of the knob.
                if (angle >= 0 && angle < 90)
                {

                    startPoint.X = routeCanvas.Width / 2 + startDrawingMajorAt * Math.Sin(angleInRadians);
                    startPoint.Y = routeCanvas.Height / 2 - startDrawingMajorAt * Math.Cos(angleInRadians);

                    endPoint.X = routeCanvas.Width / 2 + stopDrawingMajorAt * Math.Sin(angleInRadians);
                    endPoint.Y = routeCanvas.Height / 2 - stopDrawingMajorAt * Math.Cos(angleInRadians);
                }

                if (angle >= 90 && angle < 180)
                {
                    startPoint.X = routeCanvas.Width / 2 + startDrawingMajorAt * Math.Sin(angleInRadians);
                    startPoint.Y = routeCanvas.Height / 2 - startDrawingMajorAt * Math.Cos(angleInRadians);

                    endPoint.X = routeCanvas.Width / 2 + stopDrawingMajorAt * Math.Sin(angleInRadians);
                    endPoint.Y = routeCanvas.Height / 2 - stopDrawingMajorAt * Math.Cos(angleInRadians);
                }

                if (angle >= -180 && angle < -90)
                {
                    startPoint.X = routeCanvas.Width / 2 + startDrawingMajorAt * Math.Sin(angleInRadians);
                    startPoint.Y = routeCanvas.Height / 2 - startDrawingMajorAt * Math.Cos(angleInRadians);

                    endPoint.X = routeCanvas.Width / 2 + stopDrawingMajorAt * Math.Sin(angleInRadians);
                    endPoint.Y = routeCanvas.Height / 2 - stopDrawingMajorAt * Math.Cos(angleInRadians);
                }

                if (angle >= -90 && angle < 0)
                {
                    startPoint.X = routeCanvas.Width / 2 + startDrawingMajorAt * Math.Sin(angleInRadians);
                    startPoint.Y = routeCanvas.Height / 2 - startDrawingMajorAt * Math.Cos(angleInRadians);

                    endPoint.X = routeCanvas.Width / 2 + stopDrawingMajorAt * Math.Sin(angleInRadians);
                    endPoint.Y = routeCanvas.Height / 2 - stopDrawingMajorAt * Math.Cos(angleInRadians);
                }

                // Lines are only ever added to routeCanvas, never removed, so each call appends a
                // complete new set.
                Line myLine = new Line();

                myLine.Stroke = Brushes.White;

                myLine.StrokeThickness = 1;
                myLine.X1 = startPoint.X;
                myLine.Y1 = startPoint.Y;
                myLine.X2 = endPoint.X;
                myLine.Y2 = endPoint.Y;

                routeCanvas.Children.Add(myLine);
            }
        }

        /// <summary>
        /// Draws the shorter minor ticks the same way, stepping by a fraction of a major division.
        /// </summary>
        private void DrawMinorTicks()
        {
            Point startPoint = new Point();
            Point endPoint = new Point();

            //Calculates the step change between the ticks
            double stepChangeMinor = ((MaximumValue - MinimumValue) / MajorTicks) / (double)MinorTicks;
            // The major step is still truncated by int division, then split in double arithmetic:
            // (100 / 10) / 5.0 = 2 units, which gives 2 * 2.7 = 5.4 degrees.
            double stepChangeMinorAngle = stepChangeMinor * stepChange;

            double startDrawingMinorAt = roundKnobEllipse.Height / 2 + 2;
            // Minor ticks end 7 px outside the ellipse, 5 px short of the major ticks; they are
            // drawn over the major positions too.
            double stopDrawingMinorAt = roundKnobEllipse.Height / 2 + 7;

            for (double angle = -135; angle <= 135; angle += stepChangeMinorAngle)
            {
                double angleInRadians = angle * Math.PI / 180;

                if (angle >= 0 && angle < 90)
                {
                    startPoint.X = routeCanvas.Width / 2 + startDrawingMinorAt * Math.Sin(angleInRadians);
                    startPoint.Y = routeCanvas.Height / 2 - startDrawingMinorAt * Math.Cos(angleInRadians);

                    endPoint.X = routeCanvas.Width / 2 + stopDrawingMinorAt * Math.Sin(angleInRadians);
                    endPoint.Y = routeCanvas.Height / 2 - stopDrawingMinorAt * Math.Cos(angleInRadians);
                }

                if (angle >= 90 && angle < 180)
                {
                    startPoint.X = routeCanvas.Width / 2 + startDrawingMinorAt * Math.Sin(angleInRadians);
                    startPoint.Y = routeCanvas.Height / 2 - startDrawingMinorAt * Math.Cos(angleInRadians);

                    endPoint.X = routeCanvas.Width / 2 + stopDrawingMinorAt * Math.Sin(angleInRadians);
                    endPoint.Y = routeCanvas.Height / 2 - stopDrawingMinorAt * Math.Cos(angleInRadians);
                }

                if (angle >= -180 && angle < -90)
                {
                    startPoint.X = routeCanvas.Width / 2 + startDrawingMinorAt * Math.Sin(angleInRadians);
                    startPoint.Y = routeCanvas.Height / 2 - startDrawingMinorAt * Math.Cos(angleInRadians);

                    endPoint.X = routeCanvas.Width / 2 + stopDrawingMinorAt * Math.Sin(angleInRadians);
                    endPoint.Y = routeCanvas.Height / 2 - stopDrawingMinorAt * Math.Cos(angleInRadians);
                }

                if (angle >= -90 && angle < 0)
                {
                    startPoint.X = routeCanvas.Width / 2 + startDrawingMinorAt * Math.Sin(angleInRadians);
                    startPoint.Y = routeCanvas.Height / 2 - startDrawingMinorAt * Math.Cos(angleInRadians);

                    endPoint.X = routeCanvas.Width / 2 + stopDrawingMinorAt * Math.Sin(angleInRadians);
                    endPoint.Y = routeCanvas.Height / 2 - stopDrawingMinorAt * Math.Cos(angleInRadians);
                }

                Line myLine = new Line();

                myLine.Stroke = Brushes.White;

                myLine.StrokeThickness = 1;
                myLine.X1 = startPoint.X;
                myLine.Y1 = startPoint.Y;
                myLine.X2 = endPoint.X;
                myLine.Y2 = endPoint.Y;

                routeCanvas.Children.Add(myLine);
            }
        }
    }
}
