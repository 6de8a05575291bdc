namespace DataCollectionSystem
{
    /// <summary>
    /// One block for the live charts: the waveform and its spectrum.
    /// </summary>
    public class DisplayPointArray
    {
        public double[] Line1Display;
        public double[] Line1FFTDisplay;
    }
}
