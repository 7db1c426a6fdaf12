// Stand-in for the Bmob cloud database SDK: collects the fields a row writes.
using System.Collections.Generic;

namespace cn.bmob.io
{
	public class BmobOutput
	{
		internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public void Put(string name, object value)
		{
			fields[name] = value;
		}
	}
}
