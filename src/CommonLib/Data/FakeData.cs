namespace DataCollectionSystem.CommonLib.Data
{
    public static class FakeData
    {
        public static double[] LoadDataFromTxt(string path) { throw new System.NotImplementedException(); }
    }
}
