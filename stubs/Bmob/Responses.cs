// Stand-in for the Bmob cloud database SDK: the data handed to request callbacks.
using System.Collections.Generic;
using cn.bmob.io;

namespace cn.bmob.response
{
	public class CreateCallbackData
	{
		public string objectId { get; internal set; }
	}

	public class QueryCallbackData<T>
	{
		public List<T> results { get; internal set; }
		public BmobInt count { get; internal set; }
	}

	public class DeleteCallbackData
	{
		public string msg { get; internal set; }
	}
}
