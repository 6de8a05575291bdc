/*
 * Computes a direct discrete Fourier transform of 16-bit samples and the magnitude of each result.
 * omega(n) gives cos and sin of -2π/n. dft builds its powers, then for every output index
 * accumulates each sample times a power, taking n² inner steps. signal must hold at least n
 * values.
 */
namespace CommonLib.math
{
    /*functions about arithmetic*/
    public class airthm
    {
        public static complex omega(int n)
        {
            complex temp;

            // For n = 4 the angle is -π/2, giving a near 0 and b = -1.
            temp.a = System.Math.Cos((-2 * System.Math.PI) / n);
            temp.b = System.Math.Sin((-2 * System.Math.PI) / n);
            return (temp);
        }



        /*DFT*/
        /* only N is preferred equal to 2^k,N=2^k,k>1*/
        public static complex[] dft(short[] signal,int n)
        {
     
            complex[] _omega = new complex[n];
            int i,k;

            complex c = omega(n);

            i = 0;
            while (i < n)
            {
                _omega[i] = complex.powcc(c, i);
                i++;
            }

            complex[] result = new complex[n];
            i = 0;
            while(i < n)
            {
                result[i].a = 0;
                result[i].b = 0;
                k = 0;
                while (k < n)
                {
                    // Raises the i-th base value to the k-th power for each sample index k.
                    complex _x = complex.powcc(_omega[i], k);
                    complex temp = complex.commul(signal[k], _x);
                    result[i] = complex.comsum(result[i], temp);
                    k++;
                }
                i++;
            }
            return (result);
        }



        /*amplitude of complex*/
        public static double[] amplitude(complex[] x,int n)
        {
            int i;
            double z;
            double[] f = new double[n];
            i = 0;
            while (i < n)
            {
                // Squared modulus; for a = 3 and b = 4, z is 25 and f[i] becomes 5.
                z = x[i].a * x[i].a + x[i].b * x[i].b;
                f[i] = System.Math.Sqrt(z); 
                i++;
            }
            return (f);
        }
    }
}
