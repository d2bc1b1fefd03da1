/*
 * Builds a mono 16-bit PCM WAV image in memory for one of seven wave shapes and starts it looping
 * through a SoundPlayer. The three header classes only hold chunk fields and their defaults.
 * PlaySignal sets the rate and sizes, writes the fields in RIFF order, appends the samples and
 * rewinds the stream before handing it to the player, which the caller must stop.
 */
namespace Signal_Generator
{
    using System;
    using System.IO;
    using System.Media;

    class WaveHeader
    {
        public uint dwGroupID;            // 4
        public uint dwFileLength;         // 4
        public uint dwRiffType;           // 4

        public WaveHeader()
        {
            dwFileLength = 0;
            dwGroupID = 0x46464952; // "RIFF"
            dwRiffType = 0x45564157; // "WAVE"
        }
    }

    /// <summary>
    /// Defaults give format tag 1 (uncompressed PCM), mono, 16 bits, so the frame size is 1 * (16 /
    /// 8) = 2 bytes and the byte rate 44100 * 2 = 88200; PlaySignal replaces both rates but keeps
    /// the frame size.
    /// </summary>
    class WaveFormatChunk
    {
        public uint dwGroupID;        // 4
        public uint dwFormatChunkSize;   // 4
        public ushort wFormat;          // 2
        public ushort wNumberChannels;  // 2
        public uint dwSamplesPerSecond;  // 4
        public uint dwBytesPerSecond;    // 4
        public ushort wFrameSize;        // 2
        public ushort wBitsPerSample;    // 2

        public WaveFormatChunk()
        {
            dwGroupID = 0x20746d66;    // "fmt "
            dwFormatChunkSize = 16;
            wFormat = 1;
            wNumberChannels = 1;
            dwSamplesPerSecond = 44100;
            wBitsPerSample = 16;
            wFrameSize = (ushort)(wNumberChannels * (wBitsPerSample / 8));
            dwBytesPerSecond = dwSamplesPerSecond * wFrameSize;
        }
    }

    class WaveDataChunk
    {
        public uint dwGroupID;        // 4
        public uint dwChunkSize;         // 4

        public WaveDataChunk()
        {
            dwGroupID = 0x61746164;    // "data"
            dwChunkSize = 0;
        }
    }

    class Generator
    {
        public Generator()
        {
        }

        /// <summary>
        /// Shapes 0–3 are periodic at frequency, 4 and 5 are noise and ignore it, and 6 is a sweep
        /// of sweepTime seconds that ignores it too.
        /// </summary>
        public static SoundPlayer PlaySignal( ushort frequency, ushort sweepTime, uint sampleRate, byte waveShape, ushort volume = 0x3FFF)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);

            Random random = new Random();

            WaveHeader header = new WaveHeader();
            WaveFormatChunk format = new WaveFormatChunk();
            WaveDataChunk dataChunk = new WaveDataChunk();
            int waveHeaderSize = 4;
            int chunkSize = 8;
            ushort duration = 0;

            // A sweep buffer lasts sweepTime seconds; every other shape gets a 10 s buffer, which
            // the player then loops.
            if (waveShape == 6)
            {
                duration = (ushort)(sweepTime * 1000);
            }
            else
            {
                duration = 1000 * 10;
            }

            const double TAU = 2 * Math.PI;

            format.dwSamplesPerSecond = sampleRate;
            format.dwBytesPerSecond = sampleRate * format.wFrameSize;

            // duration / 1000 is integer division, giving whole seconds. Example: 44100 Hz for a 3
            // s sweep gives 132300 samples and 264600 data bytes.
            uint sampleCount = format.dwSamplesPerSecond * (uint)(duration / 1000);

            dataChunk.dwChunkSize = sampleCount * format.wFrameSize;

            // The RIFF length leaves out its own first 8 bytes: 4 for the WAVE tag, 8 + 16 for the
            // format chunk and 8 for the data header, so 36 + 264600 = 264636 in the example.
            header.dwFileLength = (uint)(waveHeaderSize + chunkSize + format.dwFormatChunkSize + chunkSize + dataChunk.dwChunkSize);
            // Order and widths must follow the WAV layout; BinaryWriter emits each uint as 4 and
            // each ushort as 2 little-endian bytes.
            writer.Write(header.dwGroupID);
            writer.Write(header.dwFileLength);
            writer.Write(header.dwRiffType);
            writer.Write(format.dwGroupID);
            writer.Write(format.dwFormatChunkSize);
            writer.Write(format.wFormat);
            writer.Write(format.wNumberChannels);
            writer.Write(format.dwSamplesPerSecond);
            writer.Write(format.dwBytesPerSecond);
            writer.Write(format.wFrameSize);
            writer.Write(format.wBitsPerSample);
            writer.Write(dataChunk.dwGroupID);
            writer.Write(dataChunk.dwChunkSize);

            // Phase step in radians per sample: 1000 Hz at 44100 Hz gives about 0.1425, or about
            // 44.1 samples per cycle.
            double theta = TAU * frequency / format.dwSamplesPerSecond;

            // 'volume' is UInt16 with range 0 thru Uint16.MaxValue ( = 65 535)
            // we need 'amp' to have the range of 0 thru Int16.MaxValue ( = 32 767)
            double amp = volume >> 1; // so we simply set amp = volume / 2

            switch (waveShape)
            {
                case 0:
                    for (int step = 0; step < sampleCount; step++)
                    {
                        short s = (short)(amp * Math.Sin(theta * step));
                        writer.Write(s);
                    }
                    break;

                case 1:
                    for (int step = 0; step < sampleCount; step++)
                    {
                        // Math.Sign yields -1, 0 or 1, so samples are -amp, +amp, or 0 where the
                        // sine is exactly zero, as at step 0.
                        short sample = (short)(amp * Math.Sign(Math.Sin(theta * step)));
                        writer.Write(sample);
                    }
                    break;

                case 2:
                    for (int step = 0; step < sampleCount; step++)
                    {
                        short sample = (short)(amp * (0.6366197723675814 * Math.Asin(Math.Sin(1.0134169850289658 * (theta * step)))));
                        writer.Write(sample);
                    }
                    break;

                case 3:
                    for (int step = 0; step < sampleCount; step++)
                    {
                        // Ceiling minus value is a fraction in [0, 1), so within each period the
                        // sample rises linearly from just above -amp to +amp, then drops back.
                        short sample = (short)(amp * (1.0 - (2.0 * Math.Abs(Math.Ceiling((theta * step) * 0.16) - ((theta * step) * 0.16)))));
                        writer.Write(sample);
                    }
                    break;

                case 4:
                    // States kept across samples: the first six each decay by their own factor
                    // while fed the same random value; prevB6 is set only after the sum, so it
                    // adds the previous sample's value. The total is scaled by amp / 8.
                    double prevB0 = 0, prevB1 = 0, prevB2 = 0, prevB3 = 0, prevB4 = 0, prevB5 = 0, prevB6 = 0;
                    for (int step = 0; step < sampleCount; step++)
                    {
                        double val = random.NextDouble() * 2 - 1;
                        prevB0 = (0.99886 * prevB0) + (val * 0.0555179);
                        prevB1 = (0.99332 * prevB1) + (val * 0.0750759);
                        prevB2 = (0.96900 * prevB2) + (val * 0.1538520);
                        prevB3 = (0.86650 * prevB3) + (val * 0.3104856);
                        prevB4 = (0.55000 * prevB4) + (val * 0.5329522);
                        prevB5 = (-0.7616 * prevB5) - (val * 0.0168980);
                        double pink = prevB0 + prevB1 + prevB2 + prevB3 + prevB4 + prevB5 + prevB6 + (val * 0.5362);
                        prevB6 = val * 0.115926;
                        pink *= amp / 8;
                        short sample = (short)pink;
                        writer.Write(sample);
                    }
                    break;

                case 5:
                    for (int step = 0; step < sampleCount; step++)
                    {
                        double val = random.NextDouble() * 2 - 1;
                        val *= amp;
                        short sample = (short)val;
                        writer.Write(sample);
                    }
                    break;

                case 6:
                    // Phase grows with (step + 1) squared over sweepTime, so the phase advance per
                    // sample, and with it the pitch, rises linearly; a larger sweepTime makes the
                    // rise slower.
                    for (uint step = 0; step < sampleCount; step++)
                    {
                        // The square is taken in double: as a uint it would overflow from step
                        // 65535 on, which every sweep longer than 1.49 s reaches.
                        short sample = (short)(amp * Math.Sin((1.413716694115407 / sampleRate) * ((((step + 1.0) * (step + 1)) / sweepTime) - 1)));
                        writer.Write(sample);
                    }
                    break;
            }
            // Rewind so the player starts reading at the RIFF header.
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            // PlayLooping returns at once and repeats the whole image until Stop is called on the
            // returned player.
            System.Media.SoundPlayer player = new System.Media.SoundPlayer(stream);
            player.PlayLooping();
            // Flushed, not closed: the player may still be reading the stream.
            writer.Flush();
            return player;
        } // end PlaySignal()
    } // end class Generator
}
