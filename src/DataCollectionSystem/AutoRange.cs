/*
 * Chooses one of two channels by keeping, for each, a sliding window of the last deepth voltage
 * arrays and their RMS values. After AddData feeds both channels, GetOutPutData picks channel 0
 * when every RMS in channel 0's full window exceeds threashold, picks channel 1 when every one is
 * at or below it, keeps the previous choice otherwise, and returns that channel's newest array.
 */
using System;
using System.Collections.Generic;
using CommonLib.DAQ;

namespace DataCollectionSystem
{
    public class AutoRange
    {
        private List<double[]>[] DataStacks = new List<double[]>[2] { new List<double[]>(),new List<double[]>() };
        private List<double>[] ListRMSs = new List<double>[2] { new List<double>(),new List<double>()}; 
        /// <summary>
        /// Must be at least 1: with 0, AddData calls RemoveAt(0) on an empty list and throws.
        /// </summary>
        private Int32 deepth = 0;
        public double threashold = 0.01f;

        public double[]  Gains { get; private set; } = new double[] { 0.2f, 100 };
        private int ChannelOutput = 1;
        private double VoltageRange = 0;
        /// <param name="deepth">检测</param>
        public AutoRange(int deepth)
        {
            DataStacks = new List<double[]>[2];
            for(int ii = 0; ii < 2; ii++)
            {
                DataStacks[ii] = new List<double[]>();
            }
            
            this.deepth = deepth;
        }
        private int GetOutputChanel()
        {
            int chanel = ChannelOutput;
            // 检查是否完整
            if (DataStacks[0].Count >= deepth)
            {
                int ii = 0;
                bool threashold_result1 = ListRMSs[0][ii] > threashold;
                // With deepth 3 and threashold 0.01, RMS values of 0.02, 0.03 and 0.05 are all
                // above, giving channel 0. Values of 0.02, 0.005 and 0.03 break at ii = 1, so ii
                // stays below 3 and the previous channel is kept.
                for(ii = 1; ii < deepth; ii++)
                {
                    bool threashold_result2 = ListRMSs[0][ii] > threashold;
                    if (threashold_result1 != threashold_result2)
                    {
                        break;
                    }
                }
                // 检查结果一致性
                if (ii >= deepth)
                {
                    chanel = threashold_result1 ? 0 : 1; 
                }
            }
            return chanel;
        }
        public double[] GetOutPutData()
        {
            ChannelOutput = GetOutputChanel();
            // The index comes from channel 0's count, so both windows need the same number of
            // arrays and at least one each; an empty window makes the index -1 and throws.
            int ii = this.DataStacks[0].Count;
            // 获取最后一个点
            return this.DataStacks[ChannelOutput][ii - 1];
        }
        public void AddData(Int32 index, double[] voltages)
        {
            // Only the upper bound is checked; a negative index throws IndexOutOfRangeException
            // from the array access.
            if (index >= DataStacks.Length)
            {
                throw new Exception(string.Format("index {0} out of DataStacks range",index));
            }
            if (DataStacks[index].Count >= deepth)
            {
                DataStacks[index].RemoveAt(0);
                ListRMSs[index].RemoveAt(0);
            }
            DataStacks[index].Add(voltages);
            ListRMSs[index].Add(GetRMS(voltages, Gains[index]));
        }

        /// <summary>
        /// Forwards to the one-argument form, so the result does not depend on Gain.
        /// </summary>
        public static double GetRMS(double[] voltages,double Gain)
        {
            return GetRMS(voltages);
        }
        public static double GetRMS(double[] voltages)
        {
            double rms = 0;
            int len = voltages.Length;
            double sum = 0;
            for(int ii = 0; ii < len; ii++)
            {
                double temp = voltages[ii] * voltages[ii];
                sum += temp;
            }
            // Square root of the mean square: {3, 4} gives sqrt(12.5) ≈ 3.536, and an empty array
            // gives 0/0, which is NaN.
            rms =  Math.Sqrt(sum / len);
            return rms;
        }
        

        public static void GenArray(double[] array,double amp,double gain,int freq)
        {
            int count = array.Length;
            // Integer division: 100 values with freq 4 give 25-point periods copied to offsets 25,
            // 50 and 75. With 103 values the last 3 stay untouched, and freq 0 throws
            // DivideByZeroException.
            int cycle = count / freq;
            amp = amp * gain;
            //sin function
            for (Int32 ii=0;ii<cycle;ii++)
            {
                array[ii]= amp * Math.Sin(2.0 * Math.PI * ((double) ii / cycle));
            }
            
            for (Int32 ii = 1; ii < freq; ii++)
            {
                Array.Copy(array, 0, array, cycle*ii, cycle);
            }

        }

    }
}
