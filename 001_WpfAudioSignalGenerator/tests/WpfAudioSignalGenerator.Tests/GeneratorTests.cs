/*
 * Each test plays a signal through Generator.PlaySignal at full UInt16 amplitude, takes the WAV
 * bytes the player holds, and checks them. The first test reads the 44-byte RIFF header field by
 * field and compares spaced samples of a 1000 Hz sine with the same formula computed here. The
 * second test checks the late samples of a two-second sweep against a phase that grows with the
 * square of the sample index.
 */
namespace WpfAudioSignalGenerator.Tests
{
    using System;
    using System.IO;
    using System.Media;
    using Signal_Generator;
    using Xunit;

    public class GeneratorTests
    {
        // Plays the signal as MainWindow.SignalGenThread does, then reads the WAV back and stops it.
        // The player may still be loading its stream on another thread, so the stream must stay open.
        private static byte[] Play(ushort frequency, ushort sweepTime, uint sampleRate, byte waveShape)
        {
            SoundPlayer player = Generator.PlaySignal(frequency, sweepTime, sampleRate, waveShape, UInt16.MaxValue);
            Assert.True(player.Stream.CanRead);
            byte[] wav = ((MemoryStream)player.Stream).ToArray();
            player.Stop();
            return wav;
        }

        private static short Sample(byte[] wav, int n)
        {
            // Samples are little-endian 16-bit values after the 44-byte header, so sample 3 starts
            // at byte 50.
            return BitConverter.ToInt16(wav, 44 + 2 * n);
        }

        [Fact]
        public void SineIsATenSecondMono16BitPcmWav()
        {
            byte[] wav = Play(1000, 1, 8000, 0);

            Assert.Equal(0x46464952u, BitConverter.ToUInt32(wav, 0));    // "RIFF"
            // The RIFF size counts everything after its own 8 bytes of tag and length.
            Assert.Equal((uint)wav.Length - 8, BitConverter.ToUInt32(wav, 4));
            Assert.Equal(0x45564157u, BitConverter.ToUInt32(wav, 8));    // "WAVE"
            Assert.Equal(0x20746d66u, BitConverter.ToUInt32(wav, 12));   // "fmt "
            Assert.Equal(16u, BitConverter.ToUInt32(wav, 16));
            Assert.Equal(1, BitConverter.ToUInt16(wav, 20));             // PCM
            Assert.Equal(1, BitConverter.ToUInt16(wav, 22));             // mono
            Assert.Equal(8000u, BitConverter.ToUInt32(wav, 24));
            Assert.Equal(8000u * 2, BitConverter.ToUInt32(wav, 28));   // byte rate
            Assert.Equal(2, BitConverter.ToUInt16(wav, 32));             // frame size
            Assert.Equal(16, BitConverter.ToUInt16(wav, 34));
            Assert.Equal(0x61746164u, BitConverter.ToUInt32(wav, 36));   // "data"
            // 80000 mono samples of 2 bytes each give 160000 data bytes.
            Assert.Equal(80000u * 2, BitConverter.ToUInt32(wav, 40));
            Assert.Equal(44 + 80000 * 2, wav.Length);

            // UInt16.MaxValue >> 1 is 32767, the largest positive short; the tolerance of 1
            // absorbs rounding of each sample.
            double amp = UInt16.MaxValue >> 1;
            for (int n = 0; n < 80000; n += 997)
            {
                Assert.Equal((short)(amp * Math.Sin(2 * Math.PI * 1000 * n / 8000)), Sample(wav, n), 1.0);
            }
        }

        [Fact]
        public void SweepLongerThanOneAndAHalfSecondsKeepsItsPhase()
        {
            byte[] wav = Play(1000, 2, 44100, 6);

            Assert.Equal(44 + 88200 * 2, wav.Length);
            double amp = UInt16.MaxValue >> 1;
            // Checks start at sample 65530, about 1.49 s at 44100 Hz, and step by 101 up to the
            // last of the 88200 samples.
            for (int n = 65530; n < 88200; n += 101)
            {
                double square = (n + 1.0) * (n + 1.0);
                Assert.Equal((short)(amp * Math.Sin(1.413716694115407 / 44100 * (square / 2 - 1))), Sample(wav, n), 1.0);
            }
        }
    }
}
