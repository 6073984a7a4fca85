using System;

namespace Admissions5.SystemFramework
{
	/// <summary>Value checks and text clean-up shared by the admissions pages.</summary>
	public class Tools
	{
		/// <summary>The value, or the default when the value is null.</summary>
		public static object IsNull(object value, object defaultValue)
		{
			return value == null ? defaultValue : value;
		}

		/// <summary>The value, or the default when the value is a database null (or null).</summary>
		public static object IsDBNull(object value, object defaultValue)
		{
			return value == null || value is DBNull ? defaultValue : value;
		}

		/// <summary>The text, or the default when the text is null or empty.</summary>
		public static string IsStringEmpty(string value, string defaultValue)
		{
			return string.IsNullOrEmpty(value) ? defaultValue : value;
		}

		/// <summary>
		/// Text that can stand inside a quoted script string: line breaks and single quotes are
		/// dropped, double quotes become spaces.
		/// </summary>
		public static string StringToAlert(string value)
		{
			if (value == null) return "";
			return value.Replace("\n", "").Replace("\r", "").Replace('"', ' ').Replace("'", "");
		}

		/// <summary>Text for a single-quoted T-SQL literal: each quote is doubled.</summary>
		public static string SafeSql(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}
	}
}
