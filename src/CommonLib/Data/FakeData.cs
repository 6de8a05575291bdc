/*
 * Reads a replay signal from a text file, one invariant-culture number per line, into an array of
 * doubles.
 */
using System;
using System.Globalization;
using System.IO;

namespace DataCollectionSystem.CommonLib.Data
{
    /// <summary>
    /// 回放用的采样数据: one value per line.
    /// </summary>
    public static class FakeData
    {
        public static double[] LoadDataFromTxt(string path)
        {
            // A blank or non-numeric line makes double.Parse throw FormatException.
            return Array.ConvertAll(File.ReadAllLines(path), s => double.Parse(s, CultureInfo.InvariantCulture));
        }
    }
}
