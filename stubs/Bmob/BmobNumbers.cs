// Stand-in for the Bmob cloud database SDK: number wrappers used in rows and replies.
using System;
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
			number = 0;
			if (value is BmobDouble d) {
				number = d.Get();
				return true;
			}
			if (value is BmobInt i) {
				number = i.Get();
				return true;
			}
			switch (Convert.GetTypeCode(value)) {
				case TypeCode.SByte: case TypeCode.Byte:
				case TypeCode.Int16: case TypeCode.UInt16:
				case TypeCode.Int32: case TypeCode.UInt32:
				case TypeCode.Int64: case TypeCode.UInt64:
				case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
					number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
					return true;
			}
			return false;
		}
	}
}
