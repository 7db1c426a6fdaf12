// Stand-in for the Bmob cloud database SDK: base class of a table row.
using System;

namespace cn.bmob.io
{
	public class BmobTable
	{
		public string objectId { get; set; }

		public virtual void readFields(BmobInput input)
		{
			objectId = input.getString("objectId");
		}

		public virtual void write(BmobOutput output, Boolean all)
		{
		}
	}
}
