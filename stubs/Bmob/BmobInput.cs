// Stand-in for the Bmob cloud database SDK: reads the fields of one stored row.
using System.Collections.Generic;

namespace cn.bmob.io
{
	public class BmobInput
	{
		readonly Dictionary<string, object> fields;

		internal BmobInput(Dictionary<string, object> fields)
		{
			this.fields = fields;
		}

		public BmobDouble getDouble(string name)
		{
			object value;
			double number;
			if (fields.TryGetValue(name, out value) && BmobValues.TryNumber(value, out number))
				return (BmobDouble)number;
			return null;
		}

		public string getString(string name)
		{
			object value;
			if (fields.TryGetValue(name, out value))
				return value as string;
			return null;
		}
	}
}
