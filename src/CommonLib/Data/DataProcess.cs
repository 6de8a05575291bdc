namespace DataCollectionSystem.CommonLib.Data
{
    public class DataProcess
    {
        public double[] Mel1, Mel2, Time1, Time2, spectral1, spectral2;
        public void checkError(string MonitorKind, double[] voltages, out bool anomaly, out int count) { throw new System.NotImplementedException(); }
    }
}
