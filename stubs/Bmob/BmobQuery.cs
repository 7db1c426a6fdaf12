// Stand-in for the Bmob cloud database SDK: query conditions, ordering, limit and count.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace cn.bmob.io
{
	public class BmobQuery
	{
		/// <summary>
		/// Conditions run in memory against each stored row, whereas the real SDK sends them to the
		/// Bmob server to evaluate.
		/// </summary>
		readonly List<Func<Dictionary<string, object>, bool>> conditions = new List<Func<Dictionary<string, object>, bool>>();
		string orderField;
		bool orderDescending;
		int limit = -1;
		internal bool counting;

		public BmobQuery WhereGreaterThan(string field, object value)
		{
			conditions.Add(row => {
				double stored, wanted;
				return BmobValues.TryNumber(Field(row, field), out stored)
					&& BmobValues.TryNumber(value, out wanted)
					&& stored > wanted;
			});
			return this;
		}

		public BmobQuery WhereEqualTo(string field, object value)
		{
			conditions.Add(row => Same(Field(row, field), value));
			return this;
		}

		public BmobQuery OrderBy(string field)
		{
			orderField = field;
			orderDescending = false;
			return this;
		}

		public BmobQuery OrderByDescending(string field)
		{
			orderField = field;
			orderDescending = true;
			return this;
		}

		public BmobQuery Limit(int count)
		{
			limit = count;
			return this;
		}

		public BmobQuery Count()
		{
			counting = true;
			return this;
		}

		internal bool Matches(Dictionary<string, object> row)
		{
			foreach (Func<Dictionary<string, object>, bool> condition in conditions) {
				if (!condition(row))
					return false;
			}
			return true;
		}

		internal IEnumerable<Dictionary<string, object>> OrderAndLimit(IEnumerable<Dictionary<string, object>> rows)
		{
			if (orderField != null) {
				Comparer<object> byValue = Comparer<object>.Create(Compare);
				rows = orderDescending
					? rows.OrderByDescending(row => Field(row, orderField), byValue)
					: rows.OrderBy(row => Field(row, orderField), byValue);
			}
			if (limit >= 0)
				rows = rows.Take(limit);
			return rows;
		}

		static object Field(Dictionary<string, object> row, string field)
		{
			object value;
			row.TryGetValue(field, out value);
			return value;
		}

		// Numbers are equal by value, anything else only to an equal value of its own kind.
		static bool Same(object a, object b)
		{
			double x, y;
			if (BmobValues.TryNumber(a, out x) && BmobValues.TryNumber(b, out y))
				return x == y;
			return Equals(a, b);
		}

		// Numbers compare as numbers, anything else by its text; a missing value sorts first.
		static int Compare(object a, object b)
		{
			if (a == null || b == null)
				return (a == null ? 0 : 1) - (b == null ? 0 : 1);
			double x, y;
			if (BmobValues.TryNumber(a, out x) && BmobValues.TryNumber(b, out y))
				return x.CompareTo(y);
			return string.CompareOrdinal(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture));
		}
	}
}
