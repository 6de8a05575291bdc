/*
 * Feeds a 16-point cosine of amplitude 1000 at bin 3 through airthm.dft and airthm.amplitude. Its
 * energy lands in bin 3 and in the mirror bin 16−3=13, each near 1000·16/2=8000. Every other bin
 * must stay below 5, which allows for the rounding to short.
 */
using System;
using CommonLib.math;
using Xunit;

namespace DataCollectionSystem.Tests
{
    public class MathTests
    {
        [Fact]
        public void DftAndAmplitudeFindTheToneOfACosine()
        {
            const int n = 16;
            short[] signal = new short[n];
            for (int k = 0; k < n; k++)
                signal[k] = (short)Math.Round(1000 * Math.Cos(2 * Math.PI * 3 * k / n));

            double[] amp = airthm.amplitude(airthm.dft(signal, n), n);

            Assert.InRange(amp[3], 7990, 8010);
            Assert.InRange(amp[13], 7990, 8010);
            for (int i = 0; i < n; i++)
                if (i != 3 && i != 13) Assert.True(amp[i] < 5, $"bin {i} = {amp[i]}");
        }
    }
}
