using System;

namespace CommonLib.IO.File
{
	/// <summary>
	/// 表示UNIX纪元时间。
	/// </summary>
	/// <remarks>
	/// 参考资料：<br />
	/// 1、MSDN - FileTime 结构 http://msdn.microsoft.com/zh-cn/library/system.runtime.interopservices.comtypes.filetime.aspx <br />
	/// 2、MSDN - DateTime.ToFileTime() 方法 http://msdn.microsoft.com/zh-cn/library/system.datetime.tofiletime.aspx
	/// </remarks>
	public struct UnixTime
	{
		/// <summary>
		/// 表示UNIX纪元的最小时间。
		/// </summary>
		public static readonly DateTime MinDateTime = new DateTime(1970, 1, 1, 0, 0, 0);

		/// <summary>
		/// 表示UNIX纪元的最大时间。
		/// </summary>
		public static readonly DateTime MaxDateTime = new DateTime(2038, 1, 19, 3, 14, 7);

		private readonly int _Value;

		/// <summary>
		/// 初始化 <see cref="UnixTime" /> 结构的新实例。
		/// </summary>
		/// <param name="value">表示UNIX纪元时间的时间，从1970年1月1日0时开始所经过的秒数。</param>
		public UnixTime(int value)
		{
			// Negative seconds are rejected, so only instants from the epoch onward can be
			// represented.
			if (value < 0)
				throw new ArgumentOutOfRangeException("value");

			_Value = value;
		}

		/// <summary>
		/// 获取从1970年1月1日0时开始所经过的秒数。
		/// </summary>
		public int Value
		{
			get { return _Value; }
		}

		/// <summary>
		/// 将当前UNIX纪元时间对象转换成<see cref="System.DateTime" />时间。
		/// </summary>
		/// <returns>返回当前UNIX纪元时间对象转换后的<see cref="System.DateTime" />时间。</returns>
		public DateTime ToDateTime()
		{
			// 621355968000000000 is the tick count from DateTime.MinValue to the Unix epoch, and
			// one second is 10,000,000 ticks, so a Value of 60 adds 600,000,000 ticks. A DateTime
			// built from bare ticks has an unspecified kind, which ToLocalTime treats as UTC
			// before shifting it to local time.
			return new DateTime(621355968000000000L + Value * 10000000L).ToLocalTime();
		}

		/// <summary>
		/// 将指定的<see cref="System.DateTime" />时间转换成UNIX纪元时间。
		/// </summary>
		/// <param name="dateTime"><see cref="System.DateTime" />时间。</param>
		/// <returns>返回指定的<see cref="System.DateTime" />时间转换后的UNIX纪元时间。</returns>
		public static UnixTime FromDateTime(DateTime dateTime)
		{
			if (dateTime < MinDateTime || dateTime > MaxDateTime)
				throw new ArgumentOutOfRangeException("dateTime");

			// The range check above keeps the seconds within int. The cast drops any fractional
			// second. A local or unspecified time is taken as local and counted from the epoch
			// in UTC, as ToDateTime reads it back.
			return new UnixTime((int)dateTime.ToUniversalTime().Subtract(MinDateTime).TotalSeconds);
		}

		/// <summary>
		/// 将当前UNIX纪元时间对象转换成对应的<see cref="System.DateTime" />时间的字符串形式返回。
		/// </summary>
		/// <returns>返回表示当前UNIX纪元时间对象的字符串。</returns>
		public override string ToString()
		{
			return ToDateTime().ToString();
		}
	}
}
