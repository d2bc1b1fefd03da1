/*
 * Front panel of the generator: knob, arrow-button and radio-button handlers keep the wave shape,
 * sample rate, sweep time and frequency in fields, show them on the LCD, and restart playback when
 * a setting changes while output is on. Generation runs on a worker thread through
 * SignalGenThread, which reads those fields and stores the returned player in signal; a non-null
 * signal is what tells the handlers that output is active. The level knob does not touch the
 * samples but sets the wave-out volume through winmm. The 10 kHz range offers all seven shapes,
 * with square, triangular and sawtooth capped at 5000 Hz, while the 20 kHz range adds 10000 Hz to
 * the coarse frequency and cycles only sine, the two noises and sweep.
 */
namespace WpfAudioSignalGenerator
{
    using Signal_Generator;
    using System;
    using System.Runtime.InteropServices;      // needed to use Import
    using System.Media;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        // 32-bit volume control
        [DllImport("winmm.dll")]
        private static extern int waveOutGetVolume(IntPtr hwo, out uint dwVolume);

        [DllImport("winmm.dll")]
        private static extern int waveOutSetVolume(IntPtr hwo, uint dwVolume);

        /// <summary>
        /// Wave shape index passed to PlaySignal, as labelled on the LCD: 0 Sine, 1 Square, 2
        /// Triangular, 3 Sawtooth, 4 Pink Noise, 5 White Noise, 6 Sweep.
        /// </summary>
        byte bWaveShape = 0;
        /// <summary>
        /// Index into the arrow handlers' sample-rate table, from 0 (8000 Hz) to 10 (192000 Hz); 5
        /// is 44100 Hz, matching dwsampleRate's start value and forced for pink noise and sweep.
        /// </summary>
        byte bSampleRate = 5;
        /// <summary>
        /// Index 0 to 4, giving a sweep time of 1 to 5 seconds.
        /// </summary>
        byte bSweepRate = 0;
        /// <summary>
        /// Fine offset in Hz; the knob and range handlers recompute wfrequency as wcourseFrequency
        /// plus this offset.
        /// </summary>
        ushort wfineFrequency;

        uint dwsampleRate = 44100;

        ushort wfrequency = 1000;
        /// <summary>
        /// Coarse frequency in Hz: coarse knob value * 100, plus 10000 in the 20 kHz range.
        /// </summary>
        ushort wcourseFrequency = 10;
        ushort wSweepTime = 1;
        /// <summary>
        /// Passed as the volume argument; PlaySignal shifts it right by one, giving 65535 &gt;&gt;
        /// 1 = 32767, the largest 16-bit sample.
        /// </summary>
        ushort wamplitude = UInt16.MaxValue;
        /// <summary>
        /// Worker that runs SignalGenThread; a new one replaces it on each restart.
        /// </summary>
        private Thread generatorThread;
        /// <summary>
        /// Player from the last generation; null while output is off, which makes the handlers skip
        /// restarting.
        /// </summary>
        private SoundPlayer signal;

        /// <summary>
        /// Handlers are attached before the knobs get their start values, and the starting level is
        /// sent to the device with the same formula that LevelKnob_ValueChanged uses.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            ShowInTaskbar = true;
            selectionControl.LeftBtnClicked += OnLeftBtnClicked;
            selectionControl.RightBtnClicked += OnRightBtnClicked;

            courseFreqKnob.ValueChanged += CourseFreqKnob_ValueChanged;
            fineFreqKnob.ValueChanged += FineFreqKnob_ValueChanged;
            levelKnob.ValueChanged += LevelKnob_ValueChanged;
            btnOutput.ClickedOff += OnClickedOff;
            btnOutput.ClickedOn += OnClickedOn;

            courseFreqKnob.KnobValue = 10;
            fineFreqKnob.KnobValue = 0;
            lcdDisplay.FrequencyValue = this.wfrequency;
            levelKnob.KnobValue = 10;

            // Division comes first: 65535 / 100 = 655, so knob 10 gives 6550 and knob 100 gives
            // 65500 rather than 65535.
            int level = 0x0FFFF / 100 * (ushort)levelKnob.KnobValue;   // calculate the internal volume register

            // set the volume b left and right
            UInt32 newVolume = ((uint)level & 0xFFFF) | ((uint)level << 16);

            // set the volume
            waveOutSetVolume(IntPtr.Zero, newVolume);

            // set needle on panel meter
            panelMeter.NeedleValue = (ushort)levelKnob.KnobValue;

            // The arrow buttons start out stepping the mode, in the 10 kHz range.
            rbMode.IsChecked = true;
            rb10kHz.IsChecked = true;
        }

        /// <summary>
        /// Steps the settings chosen by the radio buttons back one position. Mode, sample rate and
        /// sweep time are tested separately, so one click can change more than one. Ends by
        /// restarting generation if output is on.
        /// </summary>
        public void OnLeftBtnClicked(Object source, EventArgs args)
        {
            if (rbMode.IsChecked == true && rb10kHz.IsChecked == true)
            {
                // Decrementing 0 wraps the byte to 255, which the range test resets to 0, so the
                // mode stops at Sine instead of wrapping round.
                bWaveShape = (byte)(bWaveShape - 1);
                if (bWaveShape > 6 || bWaveShape < 0)
                {
                    bWaveShape = 0;
                }
                switch (bWaveShape)
                {
                    case 0:
                        lcdDisplay.ModeValue = "Sine";
                        break;

                    case 1:
                        lcdDisplay.ModeValue = "Square";
                        // When the coarse setting is already at or above 5000 Hz, the frequency is
                        // set to exactly 5000 Hz and the knobs to coarse 50, fine 0.
                        if (this.wcourseFrequency >= 5000)
                        {
                            this.wfrequency = 5000;
                            lcdDisplay.FrequencyValue = this.wfrequency;
                            courseFreqKnob.KnobValue = 50;
                            fineFreqKnob.KnobValue = 0;
                        }
                        break;

                    case 2:
                        lcdDisplay.ModeValue = "Triangular";
                        if (this.wcourseFrequency >= 5000)
                        {
                            this.wfrequency = 5000;
                            lcdDisplay.FrequencyValue = this.wfrequency;
                            courseFreqKnob.KnobValue = 50;
                            fineFreqKnob.KnobValue = 0;
                        }
                        break;

                    case 3:
                        lcdDisplay.ModeValue = "Sawtooth";
                        if (this.wcourseFrequency >= 5000)
                        {
                            this.wfrequency = 5000;
                            lcdDisplay.FrequencyValue = this.wfrequency;
                            courseFreqKnob.KnobValue = 50;
                            fineFreqKnob.KnobValue = 0;
                        }
                        break;

                    case 4:
                        lcdDisplay.ModeValue = "Pink Noise";
                        // Pink noise and sweep always run at 44100 Hz, so the rate index and
                        // display are reset to 5.
                        bSampleRate = 5;
                        this.dwsampleRate = 44100;
                        lcdDisplay.SampleRateValue = 44100;
                        break;

                    case 5:
                        lcdDisplay.ModeValue = "White Noise";
                        break;

                    case 6:
                        lcdDisplay.ModeValue = "Sweep";
                        bSampleRate = 5;
                        this.dwsampleRate = 44100;
                        lcdDisplay.SampleRateValue = 44100;
                        break;

                    default:
                        lcdDisplay.ModeValue = "Sine";
                        break;
                }
            }
            else if (rbMode.IsChecked == true && rb20kHz.IsChecked == true)
            {
                // The 20 kHz range skips shapes 1–3 and steps 6 → 5 → 4 → 0; at 0 it stays on
                // Sine.
                switch (bWaveShape)
                {
                    case 6:
                        bWaveShape = 5;
                        lcdDisplay.ModeValue = "White Noise";
                        break;

                    case 5:
                        bWaveShape = 4;
                        lcdDisplay.ModeValue = "Pink Noise";
                        bSampleRate = 5;
                        this.dwsampleRate = 44100;
                        lcdDisplay.SampleRateValue = 44100;
                        break;

                    case 4:
                        bWaveShape = 0;
                        lcdDisplay.ModeValue = "Sine";
                        break;

                    default:
                        lcdDisplay.ModeValue = "Sine";
                        break;
                }
            }

            if (rbSampleRate.IsChecked == true)
            {
                bSampleRate = (byte)(bSampleRate - 1);
                // Stepping below 0 wraps the byte to 255, which this test resets to index 0.
                if (bSampleRate < 0 || bSampleRate > 10)
                    bSampleRate = 0;

                // For pink noise and sweep, any stepped rate is put back to index 5, 44100 Hz.
                if (bWaveShape == 4 || bWaveShape == 6)
                    bSampleRate = 5;

                // Index to rate: 0 8000, 1 11025, 2 16000, 3 22050, 4 32000, 5 44100, 6 48000, 7
                // 88200, 8 96000, 9 176400 and 10 192000 Hz; the field and the display are always
                // set together.
                switch (bSampleRate)
                {
                    case 0:
                        this.dwsampleRate = 8000;
                        lcdDisplay.SampleRateValue = 8000;
                        break;
                    case 1:
                        this.dwsampleRate = 11025;
                        lcdDisplay.SampleRateValue = 11025;
                        break;
                    case 2:
                        this.dwsampleRate = 16000;
                        lcdDisplay.SampleRateValue = 16000;
                        break;
                    case 3:
                        this.dwsampleRate = 22050;
                        lcdDisplay.SampleRateValue = 22050;
                        break;
                    case 4:
                        this.dwsampleRate = 32000;
                        lcdDisplay.SampleRateValue = 32000;
                        break;
                    case 5:
                        this.dwsampleRate = 44100;
                        lcdDisplay.SampleRateValue = 44100;
                        break;
                    case 6:
                        this.dwsampleRate = 48000;
                        lcdDisplay.SampleRateValue = 48000;
                        break;
                    case 7:
                        this.dwsampleRate = 88200;
                        lcdDisplay.SampleRateValue = 88200;
                        break;
                    case 8:
                        this.dwsampleRate = 96000;
                        lcdDisplay.SampleRateValue = 96000;
                        break;
                    case 9:
                        this.dwsampleRate = 176400;
                        lcdDisplay.SampleRateValue = 176400;
                        break;
                    case 10:
                        this.dwsampleRate = 192000;
                        lcdDisplay.SampleRateValue = 192000;
                        break;
                }
            }
            if (rbSweepRate.IsChecked == true)
            {
                // As with the rate, stepping below 0 wraps to 255 and resets to 0, so the shortest
                // sweep is 1 s.
                bSweepRate = (byte)(bSweepRate - 1);
                if (bSweepRate < 0 || bSweepRate > 4)
                    bSweepRate = 0;

                // Index n gives a sweep time of n + 1 seconds.
                switch (bSweepRate)
                {
                    case 0:
                        this.wSweepTime = 1;
                        lcdDisplay.SweepRateValue = 1;
                        break;

                    case 1:
                        this.wSweepTime = 2;
                        lcdDisplay.SweepRateValue = 2;
                        break;

                    case 2:
                        this.wSweepTime = 3;
                        lcdDisplay.SweepRateValue = 3;
                        break;

                    case 3:
                        this.wSweepTime = 4;
                        lcdDisplay.SweepRateValue = 4;
                        break;

                    case 4:
                        this.wSweepTime = 5;
                        lcdDisplay.SweepRateValue = 5;
                        break;
                }
            }
            // Restart: the running worker is aborted and a new one calls PlaySignal with the
            // updated fields, which replaces signal with a new looping player.
            if (signal != null)  // if there is a running wav it is stopped first
            {
                generatorThread.Abort();
                generatorThread = new System.Threading.Thread(this.SignalGenThread);
                generatorThread.Start();
            }
        }

        /// <summary>
        /// Mirror of OnLeftBtnClicked that steps each selected setting forward one position; at the
        /// top end each setting is held rather than wrapped.
        /// </summary>
        public void OnRightBtnClicked(Object source, EventArgs args)
        {
            if (rbMode.IsChecked == true && rb10kHz.IsChecked == true)
            {
                bWaveShape = (byte)(bWaveShape + 1);

                // Stepping past 6 holds the mode at Sweep.
                if (bWaveShape > 6 || bWaveShape < 0)
                    bWaveShape = 6;

                switch (bWaveShape)
                {
                    case 0:
                        lcdDisplay.ModeValue = "Sine";
                        break;

                    case 1:
                        lcdDisplay.ModeValue = "Square";
                        // Same 5000 Hz cap as in OnLeftBtnClicked: coarse settings at or above
                        // 5000 Hz pull the frequency down to 5000 and the knobs to 50 and 0.
                        if (this.wcourseFrequency >= 5000)
                        {
                            this.wfrequency = 5000;
                            lcdDisplay.FrequencyValue = this.wfrequency;
                            courseFreqKnob.KnobValue = 50;
                            fineFreqKnob.KnobValue = 0;
                        }
                        break;

                    case 2:
                        lcdDisplay.ModeValue = "Triangular";
                        if (this.wcourseFrequency >= 5000)
                        {
                            this.wfrequency = 5000;
                            lcdDisplay.FrequencyValue = this.wfrequency;
                            courseFreqKnob.KnobValue = 50;
                            fineFreqKnob.KnobValue = 0;
                        }
                        break;

                    case 3:
                        lcdDisplay.ModeValue = "Sawtooth";
                        if (this.wcourseFrequency >= 5000)
                        {
                            this.wfrequency = 5000;
                            lcdDisplay.FrequencyValue = this.wfrequency;
                            courseFreqKnob.KnobValue = 50;
                            fineFreqKnob.KnobValue = 0;
                        }
                        break;

                    case 4:
                        lcdDisplay.ModeValue = "Pink Noise";
                        bSampleRate = 5;
                        this.dwsampleRate = 44100;
                        lcdDisplay.SampleRateValue = 44100;
                        break;

                    case 5:
                        lcdDisplay.ModeValue = "White Noise";
                        break;

                    case 6:
                        lcdDisplay.ModeValue = "Sweep";
                        bSampleRate = 5;
                        this.dwsampleRate = 44100;
                        lcdDisplay.SampleRateValue = 44100;
                        break;

                    default:
                        lcdDisplay.ModeValue = "Sine";
                        break;
                }
            }
            else if (rbMode.IsChecked == true && rb20kHz.IsChecked == true)
            {
                // Forward order in the 20 kHz range is 0 → 4 → 5 → 6. The default case is reached
                // at 6, because the 20 kHz handler turns shapes 1–3 into sine; it keeps Sweep and
                // sets 44100 Hz again.
                switch (bWaveShape)
                {
                    case 0:
                        bWaveShape = 4;
                        lcdDisplay.ModeValue = "Pink Noise";
                        bSampleRate = 5;
                        this.dwsampleRate = 44100;
                        lcdDisplay.SampleRateValue = 44100;
                        break;

                    case 4:
                        bWaveShape = 5;
                        lcdDisplay.ModeValue = "White Noise";
                        break;

                    case 5:
                        bWaveShape = 6;
                        lcdDisplay.ModeValue = "Sweep";
                        bSampleRate = 5;
                        this.dwsampleRate = 44100;
                        lcdDisplay.SampleRateValue = 44100;
                        break;

                    default:
                        lcdDisplay.ModeValue = "Sweep";
                        bSampleRate = 5;
                        this.dwsampleRate = 44100;
                        lcdDisplay.SampleRateValue = 44100;
                        break;
                }
            }

            if (rbSampleRate.IsChecked == true)
            {
                bSampleRate = (byte)(bSampleRate + 1);
                // Stepping past 10, the last rate, is held at 10.
                if (bSampleRate < 0 || bSampleRate > 10)
                    bSampleRate = 10;

                // Pink noise and sweep again override the stepped rate with index 5.
                if (bWaveShape == 4 || bWaveShape == 6)
                    bSampleRate = 5;

                switch (bSampleRate)
                {
                    case 0:
                        this.dwsampleRate = 8000;
                        lcdDisplay.SampleRateValue = 8000;
                        break;

                    case 1:
                        this.dwsampleRate = 11025;
                        lcdDisplay.SampleRateValue = 11025;
                        break;

                    case 2:
                        this.dwsampleRate = 16000;
                        lcdDisplay.SampleRateValue = 16000;
                        break;

                    case 3:
                        this.dwsampleRate = 22050;
                        lcdDisplay.SampleRateValue = 22050;
                        break;

                    case 4:
                        this.dwsampleRate = 32000;
                        lcdDisplay.SampleRateValue = 32000;
                        break;

                    case 5:
                        this.dwsampleRate = 44100;
                        lcdDisplay.SampleRateValue = 44100;
                        break;

                    case 6:
                        this.dwsampleRate = 48000;
                        lcdDisplay.SampleRateValue = 48000;
                        break;

                    case 7:
                        this.dwsampleRate = 88200;
                        lcdDisplay.SampleRateValue = 88200;
                        break;

                    case 8:
                        this.dwsampleRate = 96000;
                        lcdDisplay.SampleRateValue = 96000;
                        break;

                    case 9:
                        this.dwsampleRate = 176400;
                        lcdDisplay.SampleRateValue = 176400;
                        break;

                    case 10:
                        this.dwsampleRate = 192000;
                        lcdDisplay.SampleRateValue = 192000;
                        break;
                }
            }
            if (rbSweepRate.IsChecked == true)
            {
                bSweepRate = (byte)(bSweepRate + 1);
                // Stepping past the end holds the index at 4, a 5 s sweep.
                if (bSweepRate < 0 || bSweepRate > 4)
                    bSweepRate = 4;

                switch (bSweepRate)
                {
                    case 0:
                        this.wSweepTime = 1;
                        lcdDisplay.SweepRateValue = 1;
                        break;
                    case 1:
                        this.wSweepTime = 2;
                        lcdDisplay.SweepRateValue = 2;
                        break;
                    case 2:
                        this.wSweepTime = 3;
                        lcdDisplay.SweepRateValue = 3;
                        break;
                    case 3:
                        this.wSweepTime = 4;
                        lcdDisplay.SweepRateValue = 4;
                        break;
                    case 4:
                        this.wSweepTime = 5;
                        lcdDisplay.SweepRateValue = 5;
                        break;
                }
            }

            if (signal != null)  // if there is a running wav it is stopped first
            {
                generatorThread.Abort();
                generatorThread = new System.Threading.Thread(this.SignalGenThread);
                generatorThread.Start();
            }
        }

        /// <summary>
        /// Sets the device volume, not the sample amplitude, so a level change needs no new buffer
        /// and no restart.
        /// </summary>
        private void LevelKnob_ValueChanged(object sender, EventArgs e)
        {
            // Example: knob 50 gives 655 * 50 = 32750 (0x7FEE). It is written into both the low
            // and high 16-bit halves as 0x7FEE7FEE, one half per channel.
            int level = 0x0FFFF / 100 * (ushort)levelKnob.KnobValue;   // calculate the internal volume register

            // set the volume to both left and right
            uint newVolume = ((uint)level & 0xFFFF) | ((uint)level << 16);

            // set the volume
            waveOutSetVolume(IntPtr.Zero, newVolume);

            // set needle on panel meter
            panelMeter.NeedleValue = (ushort)levelKnob.KnobValue;
        }

        /// <summary>
        /// In the 10 kHz range the frequency is knob * 100 plus the fine offset, so knob 25 with
        /// fine 40 gives 2540 Hz. In the 20 kHz range 10000 is added, so the same settings give
        /// 12540 Hz.
        /// </summary>
        private void CourseFreqKnob_ValueChanged(object sender, EventArgs e)
        {
            if (rb10kHz.IsChecked == true)
            {
                this.wcourseFrequency = (ushort)(Math.Round(courseFreqKnob.KnobValue) * 100);
                this.wfrequency = (ushort)(this.wcourseFrequency + this.wfineFrequency);

                // The 5000 Hz cap for square, triangular and sawtooth applies only here in the 10
                // kHz range; the 20 kHz range does not offer those shapes. Example: knob 62 with
                // square gives 6200, which is cut to 5000.
                if (bWaveShape > 0 && bWaveShape < 4 && wcourseFrequency >= 5000)
                {
                    wfrequency = 5000;
                    courseFreqKnob.KnobValue = 50;
                    fineFreqKnob.KnobValue = 0;
                }
                lcdDisplay.FrequencyValue = this.wfrequency;
            }
            if (rb20kHz.IsChecked == true)
            {
                this.wcourseFrequency = (ushort)(10000 + Math.Round(courseFreqKnob.KnobValue) * 100);
                this.wfrequency = (ushort)(this.wcourseFrequency + this.wfineFrequency);
                lcdDisplay.FrequencyValue = this.wfrequency;
            }
            // White noise does not use the frequency, so its playback is left running.
            if (bWaveShape != 5)
            {
                if (signal != null)  // if there is a running wav it is stopped first
                {
                    generatorThread.Abort();
                    generatorThread = new System.Threading.Thread(this.SignalGenThread);
                    generatorThread.Start();
                }
            }
        }

        private void FineFreqKnob_ValueChanged(object sender, EventArgs e)
        {
            // The fine value is added to the coarse value; for example coarse 1000 and fine 37
            // give 1037 Hz.
            this.wfineFrequency = (ushort)(Math.Round(fineFreqKnob.KnobValue));
            this.wfrequency = (ushort)(this.wcourseFrequency + this.wfineFrequency);

            // For white noise the frequency fields still change, but the cap, the display and
            // playback are left alone.
            if (bWaveShape != 5)
            {
                if (bWaveShape > 0 && bWaveShape < 4 && wcourseFrequency >= 5000)
                {
                    wfrequency = 5000;
                    courseFreqKnob.KnobValue = 50;
                    fineFreqKnob.KnobValue = 0;
                }
                lcdDisplay.FrequencyValue = this.wfrequency;

                if (signal != null)  // if there is a running wav it is stopped first
                {
                    generatorThread.Abort();
                    generatorThread = new System.Threading.Thread(this.SignalGenThread);
                    generatorThread.Start();
                }
            }
        }

        /// <summary>
        /// Switching to the 10 kHz range drops the 10000 Hz offset; knob 10 with fine 0 gives 1000
        /// Hz.
        /// </summary>
        private void tenkRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            this.wcourseFrequency = (ushort)(Math.Round(courseFreqKnob.KnobValue) * 100);
            this.wfrequency = (ushort)(this.wcourseFrequency + this.wfineFrequency);
            lcdDisplay.FrequencyValue = this.wfrequency;

            if (signal != null)  // if there is a running wav it is stopped first
            {
                generatorThread.Abort();
                generatorThread = new System.Threading.Thread(this.SignalGenThread);
                generatorThread.Start();
            }
        }

        /// <summary>
        /// Switching to the 20 kHz range adds 10000 Hz to the coarse value. It also turns square,
        /// triangular and sawtooth, which the 10 kHz handlers cap at 5000 Hz, into sine.
        /// </summary>
        private void twentyKRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            this.wcourseFrequency = (ushort)(10000 + Math.Round(courseFreqKnob.KnobValue) * 100);
            this.wfrequency = (ushort)(this.wcourseFrequency + this.wfineFrequency);

            if (bWaveShape >= 1 && bWaveShape <= 3)
            {
                bWaveShape = 0; //sine
                lcdDisplay.ModeValue = "Sine";
            }
            lcdDisplay.FrequencyValue = this.wfrequency;
            if (signal != null)  // if there is a running wav it is stopped first
            {
                generatorThread.Abort();
                generatorThread = new System.Threading.Thread(this.SignalGenThread);
                generatorThread.Start();
            }
        }

        private void OnClickedOff(Object source, EventArgs args)
        {
            // Clearing signal makes the other handlers stop regenerating until output is switched
            // on again. A generation still running is waited for, so its player is stopped too.
            generatorThread.Join();
            if (signal != null) // check if there is a wav playing
            {
                signal.Stop();
                signal = null;
                led.LedColour = "Green";
                led.LedOnState = false;
            }
        }

        /// <summary>
        /// signal stays null until PlaySignal returns on this worker; only from then on do the
        /// other handlers restart generation when a setting changes.
        /// </summary>
        private void OnClickedOn(Object source, EventArgs args)
        {
            generatorThread = new System.Threading.Thread(this.SignalGenThread);
            generatorThread.Start();
            led.LedColour = "Green";
            led.LedOnState = true;
        }

        /// <summary>
        /// Restarts generation with the current fields if output is on, the same way the handlers
        /// above do.
        /// </summary>
        private void selectSignal(byte bWaveShape)
        {
            if (signal != null)  // if there is a running wav it is stopped first
            {
                generatorThread.Abort();
                generatorThread = new System.Threading.Thread(this.SignalGenThread);
                generatorThread.Start();
            }
        }

        /// <summary>
        /// Runs on the worker thread and reads the shape, frequency, sweep time and rate fields as
        /// they are at that moment. signal is assigned only after the whole buffer has been built
        /// and looping has started.
        /// </summary>
        private void SignalGenThread()
        {
            signal = Generator.PlaySignal(wfrequency, wSweepTime, dwsampleRate, bWaveShape, wamplitude);
        }

        private void OnCloseClicked(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void OnMinimizedClicked(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        private void OnMouseDownMoveApp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Only the left button drags the borderless window: DragMove throws for any other.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }
    } // end class MainWindow
}
