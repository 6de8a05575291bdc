public static class alglib
{
    public struct complex { public double x, y; }
    public static void fftr1d(double[] a, out complex[] f) { throw new System.NotImplementedException(); }
}
