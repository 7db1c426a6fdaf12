// Stand-in for the Bmob cloud database SDK: the error a failed request reports.
using System;

namespace cn.bmob.exception
{
	public class BmobException : Exception
	{
		public BmobException(string message) : base(message)
		{
		}
	}
}
