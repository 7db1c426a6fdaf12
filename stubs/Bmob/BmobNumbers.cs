// Stand-in for the Bmob cloud database SDK: number wrappers used in rows and replies.
using System.Globalization;

namespace cn.bmob.io
{
	public sealed class BmobDouble
	{
		readonly double value;

		BmobDouble(double value)
		{
			this.value = value;
		}

		public static explicit operator BmobDouble(double value)
		{
			return new BmobDouble(value);
		}

		public double Get()
		{
			return value;
		}

		public override string ToString()
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}
	}

	public sealed class BmobInt
	{
		readonly int value;

		internal BmobInt(int value)
		{
			this.value = value;
		}

		public int Get()
		{
			return value;
		}

		public override string ToString()
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}
	}

	internal static class BmobValues
	{
		// Reads a stored or queried value as a number; false when it is not one.
		internal static bool TryNumber(object value, out double number)
		{
			BmobDouble stored = value as BmobDouble;
			number = stored != null ? stored.Get() : value is double d ? d : 0;
			return stored != null || value is double;
		}
	}
}
