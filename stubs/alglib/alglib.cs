// Stand-in for the ALGLIB library, which no package registry serves: only the real FFT that
// DAQCard calls, handed to MathNet.Numerics (any length, forward sign, no scaling, as ALGLIB).
using MathNet.Numerics.IntegralTransforms;

public static class alglib
{
    public struct complex { public double x, y; }

    public static void fftr1d(double[] a, out complex[] f)
    {
        double[] re = (double[])a.Clone(), im = new double[a.Length];
        Fourier.Forward(re, im, FourierOptions.Matlab);
        f = new complex[a.Length];
        for (int i = 0; i < a.Length; i++) { f[i].x = re[i]; f[i].y = im[i]; }
    }
}
