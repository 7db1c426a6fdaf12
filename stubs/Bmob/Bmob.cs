// Stand-in for the Bmob cloud database SDK: the request interface the game talks to.
using System;
using cn.bmob.io;
using cn.bmob.response;
using cn.bmob.exception;

namespace cn.bmob.api
{
	public interface Bmob
	{
		void Create(string tableName, BmobTable row, Action<CreateCallbackData, BmobException> callback);
		void Find<T>(string tableName, BmobQuery query, Action<QueryCallbackData<T>, BmobException> callback) where T : BmobTable, new();
		void Delete(string tableName, string objectId, Action<DeleteCallbackData, BmobException> callback);
	}
}
