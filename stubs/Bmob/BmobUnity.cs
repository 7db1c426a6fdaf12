// Stand-in for the Bmob cloud database SDK: the component serving requests from an in-memory store.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using cn.bmob.io;
using cn.bmob.response;
using cn.bmob.exception;

namespace cn.bmob.api
{
	public class BmobUnity : MonoBehaviour, Bmob
	{
		public string ApplicationId;

		// Rows per table name, shared by every component for the life of the process.
		static readonly Dictionary<string, List<Dictionary<string, object>>> tables = new Dictionary<string, List<Dictionary<string, object>>>();

		public static void ClearAll()
		{
			tables.Clear();
		}

		/// <summary>
		/// Here the callback runs before the method returns, whereas the real SDK calls back only
		/// after the server answers.
		/// </summary>
		public void Create(string tableName, BmobTable row, Action<CreateCallbackData, BmobException> callback)
		{
			BmobException error = CheckRequest(tableName);
			if (error == null && row == null)
				error = new BmobException("no row to create");
			if (error != null) {
				callback(null, error);
				return;
			}

			BmobOutput output = new BmobOutput();
			row.write(output, true);
			Dictionary<string, object> stored = new Dictionary<string, object>(output.fields);
			string id;
			List<Dictionary<string, object>> rows = GetTable(tableName);
			do {
				id = NewObjectId();
			} while (IndexOf(rows, id) >= 0);
			// Only objectId is added to the stored row; the Bmob service also sets createdAt and
			// updatedAt, and this stub does not.
			stored["objectId"] = id;
			rows.Add(stored);
			callback(new CreateCallbackData { objectId = id }, null);
		}

		public void Find<T>(string tableName, BmobQuery query, Action<QueryCallbackData<T>, BmobException> callback) where T : BmobTable, new()
		{
			BmobException error = CheckRequest(tableName);
			if (error != null) {
				callback(null, error);
				return;
			}
			if (query == null)
				query = new BmobQuery();

			List<Dictionary<string, object>> matching = new List<Dictionary<string, object>>();
			foreach (Dictionary<string, object> row in GetTable(tableName)) {
				if (query.Matches(row))
					matching.Add(row);
			}

			QueryCallbackData<T> data = new QueryCallbackData<T>();
			if (query.counting)
				data.count = new BmobInt(matching.Count);
			data.results = new List<T>();
			foreach (Dictionary<string, object> row in query.OrderAndLimit(matching)) {
				T item = new T();
				item.readFields(new BmobInput(row));
				data.results.Add(item);
			}
			callback(data, null);
		}

		public void Delete(string tableName, string objectId, Action<DeleteCallbackData, BmobException> callback)
		{
			BmobException error = CheckRequest(tableName);
			if (error == null) {
				List<Dictionary<string, object>> rows = GetTable(tableName);
				int index = IndexOf(rows, objectId);
				if (index < 0)
					error = new BmobException("object not found for " + objectId);
				else
					rows.RemoveAt(index);
			}
			if (error != null) {
				callback(null, error);
				return;
			}
			callback(new DeleteCallbackData { msg = "ok, deleted " + objectId }, null);
		}

		BmobException CheckRequest(string tableName)
		{
			// The service refuses requests from an application it does not know.
			if (string.IsNullOrEmpty(ApplicationId))
				return new BmobException("unauthorized: no application id");
			if (string.IsNullOrEmpty(tableName))
				return new BmobException("no table name");
			return null;
		}

		static List<Dictionary<string, object>> GetTable(string tableName)
		{
			List<Dictionary<string, object>> rows;
			if (!tables.TryGetValue(tableName, out rows)) {
				rows = new List<Dictionary<string, object>>();
				tables[tableName] = rows;
			}
			return rows;
		}

		static int IndexOf(List<Dictionary<string, object>> rows, string objectId)
		{
			for (int i = 0; i < rows.Count; i++) {
				object id;
				if (rows[i].TryGetValue("objectId", out id) && (id as string) == objectId)
					return i;
			}
			return -1;
		}

		static string NewObjectId()
		{
			const string digits = "0123456789abcdef";
			StringBuilder id = new StringBuilder(10);
			for (int i = 0; i < 10; i++)
				id.Append(digits[System.Random.Shared.Next(16)]);
			return id.ToString();
		}
	}
}
