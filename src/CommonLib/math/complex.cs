/*
 * Complex arithmetic on a struct with public real and imaginary parts: products, sums and
 * non-negative integer powers.
 */
namespace CommonLib.math
{
    /// <summary>
    /// A complex number a + b·i.
    /// </summary>
    public struct complex
    {
        public double a;
        public double b;

        /// <summary>
        /// c raised to the power n (n ≥ 0).
        /// </summary>
        public static complex powcc(complex c, int n)
        {
            complex result;
            result.a = 1;
            result.b = 0;
            // Makes n multiplications starting from 1 + 0i, so n = 0 and any negative n both give
            // 1. For example, i squared is (0 + 1i)(0 + 1i) = -1 + 0i.
            while (n-- > 0)
            {
                result = commul(result, c);
            }
            return result;
        }

        public static complex commul(complex x, complex y)
        {
            complex result;
            // (a + bi)(c + di) = (ac − bd) + (ad + bc)i.
            result.a = x.a * y.a - x.b * y.b;
            result.b = x.a * y.b + x.b * y.a;
            return result;
        }

        /// <summary>
        /// Scales both parts of y by the short x.
        /// </summary>
        public static complex commul(short x, complex y)
        {
            complex result;
            result.a = x * y.a;
            result.b = x * y.b;
            return result;
        }

        public static complex comsum(complex x, complex y)
        {
            complex result;
            result.a = x.a + y.a;
            result.b = x.b + y.b;
            return result;
        }
    }
}
