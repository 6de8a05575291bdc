/*
 * Turns each half-spectrum into a six-value feature vector made of two band powers around fixed
 * bins and four band RMS values. The vectors go into a RingArray that keeps the newest ones. Once
 * it is full, every further addition averages the stored vectors per feature. ErrorNotify is
 * raised once for each feature whose average is not below its Threshold entry, so one call can
 * raise up to six events.
 */
namespace CommonLib.DataStruct
{
	using CommonLib.LOG;
	using System;
	using System.Diagnostics;

	/// <summary>
	/// FFT环队列
	/// </summary>
	public class FFTRingArray : RingArray<double[]>
	{
		public EventHandler ErrorNotify;
		/// <summary>
		/// DAQCard stores the channel index here and reads it back in its handler.
		/// </summary>
		public object Tag = 0;

		/// <summary>
		/// Center bins for the two band powers, paired by index with the half-widths below.
		/// </summary>
		private int[] powerPoints = new int[] { 1720, 3840 };
		private int[] powerPointsSize = new int[] { 10, 10 };
		/// <summary>
		/// 1-based inclusive bin ranges for the four RMS features; the highest range reads up to
		/// index 4899.
		/// </summary>
		private int[] RMSPointBeginPoint = new int[] { 3800, 2500, 3250, 4400 };
		private int[] RMSPointEndPoint = new int[] { 4000, 3000, 3750, 4900 };
		/// <summary>
		/// One threshold per feature, in FFTResult order; needs at least six entries.
		/// </summary>
		public double[] Threshold = new double[] { 1, 1, 1, 1, 1, 1 };

		public FFTRingArray(int capacity) : base(capacity) { }

		/// <summary>
		/// 数据加入队列，并顺序排序
		/// </summary>
		/// <param name="node"></param>
		public double[] AddData(double[] node)
		{
			#region 准备数据

			int power_cnt = powerPoints.Length;
			int rms_cnt = RMSPointEndPoint.Length;
			int TotalNode = power_cnt + rms_cnt;
			double[] FFTResult = new double[TotalNode];
			bool At_least_one_node = false;
			Stopwatch stopwatch = new Stopwatch();


			stopwatch.Start();

			#endregion 准备数据

			try
			{
				#region 计算需要的幅值和点值

				for (int i = 0; i < power_cnt; i++)
				{
					// Features 0 and 1 are band powers, features 2 to 5 band RMS values.
					FFTResult[i] = calPower(node, powerPoints[i], i);
				}
				for (int i = 0; i < rms_cnt; i++)
				{
					FFTResult[i + power_cnt] = calRMS(node, i);
				}

				#endregion 计算需要的幅值和点值

				#region 加入队列

				// EnQueue drops the oldest vector when full, so after the ring first fills, every
				// call is checked.
				At_least_one_node = EnQueue(FFTResult);

				#endregion 加入队列

				#region 检查是否有故障

				if (IsFull())
				{
					var ErrorList = checkError();
					for (int i = 0; i < ErrorList.Length; i++)
					{
						if (ErrorList[i] == false)
						{
							var errorArgs = new ErrorArgs("出现故障!");
							// One event per feature at or above its threshold; each handler gets
							// an ErrorArgs message.
							ErrorNotify?.Invoke(this, errorArgs);
						}
					}
				}

				#endregion 检查是否有故障
			}
			catch (Exception ex)
			{
				// On an exception the vector is returned as far as it was filled, the rest left at
				// 0.
				LogStorage.Logs.Add(LogLevel.Error, ex.Message + ex.StackTrace);
			}

			#region 计时

			var t1 = stopwatch.ElapsedMilliseconds;
			var s = string.Format("计算一次消耗的时间为{0}ms", t1.ToString("F3"));

			#endregion 计时

			return FFTResult;
		}

		private double calRMS(double[] node, int index)
		{
			// The begin and end points are 1-based. For 3800 to 4000, the loop sums indexes 3799
			// to 3999 (201 values) and divides by count, which is 201.
			int startIndex = RMSPointBeginPoint[index] - 1;
			int endIndex = RMSPointEndPoint[index] - 1;
			double res = 0;

			for (int i = startIndex; i <= endIndex; i++)
			{
				res += Math.Pow(node[i], 2);
			}
			int count = endIndex - startIndex + 1;
			res /= count;
			res = Math.Sqrt(res);
			return res;
		}

		/// <summary>
		/// Sum of squares, not a mean. For Point 1720 and half-width 10 it adds indexes 1709 to
		/// 1729, which is 21 values.
		/// </summary>
		private double calPower(double[] node, int Point, int index)
		{
			int startIndex = Point - powerPointsSize[index] - 1;
			int endIndex = Point + powerPointsSize[index];
			double res = 0;

			for (int i = startIndex; i < endIndex; i++)
			{
				res += Math.Pow(node[i], 2);
			}

			return res;
		}

		private bool[] checkError()
		{
			// Runs only when the ring is full, so every slot holds a vector and their order does
			// not affect the average.
			var counter = capacity;
			var ArrLength = queue[0] == null ? 0 : queue[0].Length;
			var OutResult = new bool[ArrLength];
			int i = 0, j = 0;
			var AvgNode = new double[ArrLength];
			try
			{
				for (i = 0; i < ArrLength; i++)
				{
					for (j = 0; j < counter; j++)
					{
						AvgNode[i] += queue[j][i];
					}
					AvgNode[i] /= counter;
					// true means below threshold; AddData raises an event for each false.
					OutResult[i] = AvgNode[i] < Threshold[i];
				}
			}
			catch (Exception ex)
			{
				LogStorage.Logs.Add(LogLevel.Error, ex.Message + ex.StackTrace);
			}
			return OutResult;
		}
	}
}
