/*
 * Locates an INI file by scanning drive roots, builds a SQL Server login from it, and runs queries
 * that return a DataSet or an XML string with an inline schema. AppConfig gives the INI folder
 * name, file name and section header from appSettings, and DataManager's constructor uses them to
 * find the INI and store the connection string in the static DataConnection.ConnectionString.
 * DataConnection's constructor throws while that string is null or empty, so unless it is set some
 * other way, a DataManager must be built first. DataManager's query methods pass the query text
 * and a password through parser.RewriteEncryptedQuery, then open a new DataConnection for each
 * call and dispose it before returning. IniProfiler reads and writes the INI in managed code, and
 * ExtHelper supplies the Base64 and splice helpers used along the way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Configuration;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Management.SqlParser;
using System.Xml.Linq;
namespace DorsaRia.XData
{
	/// <summary>
	/// Reads appSettings values from an exe configuration file: the one at ConfigurationLocation
	/// when it is set, otherwise the one belonging to this assembly.
	/// </summary>
	public class AppConfig
	{
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private static string configurationLocation;

		public AppConfig()
		{
		}

		public static string ConfigurationLocation
		{
			protected get
			{
				return configurationLocation;
			}
			set
			{
				configurationLocation = value;
			}
		}

		/// <summary>
		/// Maps each of the three CONFIG_KEY cases to a fixed appSettings key; any other value
		/// falls through and returns string.Empty.
		/// </summary>
		public static string GetSetting(CONFIG_KEY key)
		{
			string str = string.Empty;
			switch (key)
			{
				case CONFIG_KEY.INI_FOLDER:
                {
                    str = Setting(StringResolver.ar(1298336462));
                    break;
                }
				case CONFIG_KEY.INI_NAME:
                {
                    str = Setting(StringResolver.ar(1298336479));
                    break;
                }
				case CONFIG_KEY.INI_HEADER:
                {
                    str = Setting(StringResolver.ar(1298336430));
                    break;
                }
			}
			return str;
		}

		/// <summary>
		/// Reopens the configuration on every call, with no caching; OpenExeConfiguration takes the
		/// exe path and reads the matching ".config" file beside it.
		/// </summary>
		public static string Setting(string key)
		{
			Configuration configuration = null;
			if (!string.IsNullOrEmpty(ConfigurationLocation))
			{
				configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationLocation);
			}
			else
			{
				configuration = ConfigurationManager.OpenExeConfiguration(typeof(AppConfig).Assembly.Location);
			}
			// The cast needs the resolved section to be an AppSettingsSection, and a key missing
			// from it makes Settings[key] null, so the .Value access throws.
			AppSettingsSection section = (AppSettingsSection)configuration.GetSection(StringResolver.ar(1298336447));
			return section.Settings[key].Value;
		}
	}

	/// <summary>
	/// Owns one SqlConnection built from the shared static string; the query methods return null
	/// rather than throw when that connection is not open.
	/// </summary>
	public class DataConnection : IDisposable
	{
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private static string connectionString;

		private System.Data.SqlClient.SqlConnection connection = null;

		private bool disposed = false;

		public static string ConnectionString
		{
			set
			{
				connectionString = value;
			}
		}

		/// <summary>
		/// Throws InvalidOperationException while no connection string is set; with autoconnection
		/// false the connection stays closed until Connect is called.
		/// </summary>
		public DataConnection(bool autoconnection = true)
		{
			if (string.IsNullOrEmpty(GetConnectionString()))
			{
				throw new System.InvalidOperationException(StringResolver.ar(1298336408));
			}
			connection = new System.Data.SqlClient.SqlConnection(GetConnectionString());
			if (autoconnection)
			{
				connection.Open();
			}
		}

		private static string GetConnectionString()
		{
			return connectionString;
		}

		public void Connect()
		{
			// Opens only when the state is not Open, so a second call on an open connection does
			// nothing.
			if (connection.State != System.Data.ConnectionState.Open)
			{
				connection.Open();
			}
		}

		/// <summary>
		/// FillSchema runs before Fill so the tables take their column types, primary keys and
		/// constraints from the source before any rows are loaded.
		/// </summary>
		public System.Data.DataSet QueryDataSet(string sqlQuery)
		{
			System.Data.DataSet dataSet = null;
			if (connection.State == System.Data.ConnectionState.Open)
			{
				using (System.Data.SqlClient.SqlDataAdapter sqlDataAdapter = new System.Data.SqlClient.SqlDataAdapter())
				{
					using (System.Data.SqlClient.SqlCommand sqlCommand = connection.CreateCommand())
					{
						sqlCommand.CommandText = sqlQuery;
						sqlDataAdapter.SelectCommand = sqlCommand;
						dataSet = new System.Data.DataSet();
						sqlDataAdapter.FillSchema(dataSet, System.Data.SchemaType.Source);
						sqlDataAdapter.Fill(dataSet);
					}
				}
			}
			return dataSet;
		}

		/// <summary>
		/// Same as QueryDataSet but without FillSchema, so columns come only from the reader's
		/// results and no keys or constraints are set.
		/// </summary>
		public System.Data.DataSet mQueryDataSet(string sqlQuery)
		{
			System.Data.DataSet dataSet = null;
			if (connection.State == System.Data.ConnectionState.Open)
			{
				using (System.Data.SqlClient.SqlDataAdapter sqlDataAdapter = new System.Data.SqlClient.SqlDataAdapter())
				{
					using (System.Data.SqlClient.SqlCommand sqlCommand = connection.CreateCommand())
					{
						sqlCommand.CommandText = sqlQuery;
						sqlDataAdapter.SelectCommand = sqlCommand;
						dataSet = new System.Data.DataSet();
						sqlDataAdapter.Fill(dataSet);
					}
				}
			}
			return dataSet;
		}

		/// <summary>
		/// Fills a DataSet with its schema, serializes it to XML with the XSD inline, and then
		/// patches that XSD using the reader's schema table: for each qualifying column it builds a
		/// new element holding two short values from the schema row and swaps it in for the element
		/// whose attribute equals the column name.
		/// </summary>
		public string QueryXml(string sqlQuery, string optionalName = null)
		{
			string document = null;
			if (connection.State == System.Data.ConnectionState.Open)
			{
				using (System.Data.SqlClient.SqlDataAdapter sqlDataAdapter = new System.Data.SqlClient.SqlDataAdapter())
				{
					using (System.Data.SqlClient.SqlCommand sqlCommand = connection.CreateCommand())
					{
						sqlCommand.CommandText = sqlQuery;
						sqlDataAdapter.SelectCommand = sqlCommand;
						System.Data.DataSet dataSet = new System.Data.DataSet();
						sqlDataAdapter.FillSchema(dataSet, System.Data.SchemaType.Source);
						sqlDataAdapter.Fill(dataSet);
						// A null optionalName keeps the table name that Fill assigned.
						if (dataSet.Tables.Count > 0 && optionalName != null)
						{
							dataSet.Tables[0].TableName = optionalName;
						}
						XDocument xDocument = null;
						using (StringWriter stringWriter = new StringWriter())
						{
							// WriteSchema puts the XSD ahead of the data, which the element path
							// that follows depends on.
							dataSet.WriteXml(stringWriter, XmlWriteMode.WriteSchema);
							xDocument = XDocument.Parse(stringWriter.ToString());
						}
						// Executes the same command text a second time; the reader is used only to
						// get its schema table, one row per result column.
						using (System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
						{
							using (System.Data.DataTable schemaTable = sqlDataReader.GetSchemaTable())
							{
								XNamespace xNamespace = StringResolver.ar(1298336331);
								System.Collections.Generic.IEnumerable<XElement> xElements = xDocument.Element(StringResolver.ar(1298336290)).Element(xNamespace + StringResolver.ar(1298336307)).Descendants(xNamespace + StringResolver.ar(1298336268)).Descendants<XElement>(xNamespace + StringResolver.ar(1298336287));
								foreach (System.Data.DataRow dataRow in schemaTable.Rows)
								{
									if (dataRow.Field<string>(StringResolver.ar(1298336745)).Equals(StringResolver.ar(1298336764)))
									{
										string str = dataRow.Field<string>(StringResolver.ar(1298336718));
										// FirstOrDefault gives null when no schema element carries
										// this column name, and the replacement built below is
										// then dropped.
										XElement xElements1 = xElements.Where<XElement>((XElement x) => x.Attribute(StringResolver.ar(1298336397)).Value == str).FirstOrDefault<XElement>();
										XElement xElements2 = new XElement(xNamespace + StringResolver.ar(1298336287));
										xElements2.Add(new XAttribute(StringResolver.ar(1298336397), str));
										xElements2.Add(new XAttribute(StringResolver.ar(1298336735), StringResolver.ar(1298336687)));
										XElement xElements3 = new XElement(xNamespace + StringResolver.ar(1298336679), new XAttribute(StringResolver.ar(1298336648), dataRow.Field<short>(StringResolver.ar(1298336644))));
										XElement xElements4 = new XElement(xNamespace + StringResolver.ar(1298336619), new XAttribute(StringResolver.ar(1298336648), dataRow.Field<short>(StringResolver.ar(1298336633))));
										XElement xElements5 = new XElement(xNamespace + StringResolver.ar(1298336576), new XAttribute(StringResolver.ar(1298336598), StringResolver.ar(1298336557)));
										// The element made from the second short value is added
										// before the one made from the first, so the child order
										// is the reverse of the order in which they were built.
										xElements5.Add(xElements4);
										xElements5.Add(xElements3);
										XElement xElements6 = new XElement(xNamespace + StringResolver.ar(1298336562));
										xElements6.Add(xElements5);
										xElements2.Add(xElements6);
										if (xElements1 != null)
										{
											xElements1.ReplaceWith(xElements2);
										}
									}
								}
							}
						}
						// Returns the patched document as text, or null when the connection was
						// not open.
						document = xDocument.ToString();
					}
				}
			}
			return document;
		}

		/// <summary>
		/// The disposed flag turns repeated calls into no-ops; the connection is closed in both the
		/// explicit and the finalizer path, but it is not disposed.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (connection != null && connection.State != System.Data.ConnectionState.Closed)
				{
					connection.Close();
				}
				disposed = true;
			}
		}

		~DataConnection()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
		}
	}

	public class DataManager
	{
		private SqlParser parser;

		/// <summary>
		/// Sets the static connection string used by every later DataConnection; when no INI is
		/// found the path is null, File.Exists is false, every read is empty and the builder gets
		/// empty values.
		/// </summary>
		public DataManager()
		{
			parser = new SqlParser();
			DataConnection.ConnectionString = BuildConnectionString(FindIniPath());
		}

		/// <summary>
		/// Searches drives in GetLogicalDrives order, in each one a fixed folder whose subfolder
		/// matches INI_FOLDER ignoring case, and returns the first file of the pattern whose name
		/// equals INI_NAME exactly, case included; returns null if none matches.
		/// </summary>
		private string FindIniPath()
		{
			string[] logicalDrives = Environment.GetLogicalDrives();
			for (int i = 0; i < logicalDrives.Length; i++)
			{
				string str = Path.Combine(logicalDrives[i], StringResolver.ar(1298336515));
				if (Directory.Exists(str))
				{
					DirectoryInfo directoryInfo = new DirectoryInfo(str);
					DirectoryInfo[] directories = directoryInfo.GetDirectories();
					for (int j = 0; j < directories.Length; j++)
					{
						DirectoryInfo directoryInfo1 = directories[j];
						if (AppConfig.GetSetting(CONFIG_KEY.INI_FOLDER).Equals(directoryInfo1.Name, StringComparison.InvariantCultureIgnoreCase))
						{
							FileInfo[] files = directoryInfo1.GetFiles(StringResolver.ar(1298336534));
							for (int k = 0; k < files.Length; k++)
							{
								FileInfo fileInfo = files[k];
								if (fileInfo.Name.Equals(AppConfig.GetSetting(CONFIG_KEY.INI_NAME)))
								{
									return fileInfo.FullName;
								}
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Reads everything under the INI_HEADER section; a non-blank value for the first key is
		/// taken as the path of another INI, and the server, catalog, user and password are then
		/// read from that file under the same section name.
		/// </summary>
		private string BuildConnectionString(string pathINI)
		{
			IniProfiler iniProfiler = new IniProfiler(pathINI);
			string setting = AppConfig.GetSetting(CONFIG_KEY.INI_HEADER);
			string str = iniProfiler.IniReadValue(setting, StringResolver.ar(1298335970));
			if (!string.IsNullOrWhiteSpace(str))
			{
				iniProfiler = new IniProfiler(str);
			}
			System.Data.SqlClient.SqlConnectionStringBuilder sqlConnectionStringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder();
			sqlConnectionStringBuilder.DataSource = iniProfiler.IniReadValue(setting, StringResolver.ar(1298335993));
			sqlConnectionStringBuilder.InitialCatalog = iniProfiler.IniReadValue(setting, StringResolver.ar(1298335950));
			sqlConnectionStringBuilder.UserID = iniProfiler.IniReadValue(setting, StringResolver.ar(1298335960));
			// The password is stored as Base64 and decoded as UTF-8; an invalid value throws
			// FormatException.
			sqlConnectionStringBuilder.Password = ExtHelper.FromBase64(iniProfiler.IniReadValue(setting, StringResolver.ar(1298335959)));
			sqlConnectionStringBuilder.IntegratedSecurity = false;
			return sqlConnectionStringBuilder.ConnectionString;
		}

		/// <summary>
		/// Loads only the schema of a query built from the table name, with no rows, then joins
		/// each column as alias, separator, column name and trailing separator, and finally cuts
		/// the last two characters off the result.
		/// </summary>
		public string GetFieldsTable(string tabla, string aliastabla)
		{
			string str = string.Empty;
			string str1 = string.Concat(StringResolver.ar(1298335917), tabla.Trim());
			System.Data.DataTable dataTable = null;
			System.Data.SqlClient.SqlDataAdapter sqlDataAdapter = new System.Data.SqlClient.SqlDataAdapter();
			// This connection is built from a freshly searched INI; it is never opened here
			// because FillSchema opens a closed connection and closes it again.
			System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection(BuildConnectionString(FindIniPath()));
			using (DorsaRia.XData.DataConnection dataConnection = new DorsaRia.XData.DataConnection(true))
			{
				using (System.Data.SqlClient.SqlCommand sqlCommand = sqlConnection.CreateCommand())
				{
					sqlCommand.CommandText = str1;
					sqlDataAdapter.SelectCommand = sqlCommand;
					dataTable = new System.Data.DataTable();
					sqlDataAdapter.FillSchema(dataTable, System.Data.SchemaType.Source);
				}
			}
			List<string> strs = new List<string>();
			if (dataTable.Columns.Count > 0)
			{
				foreach (System.Data.DataColumn column in dataTable.Columns)
				{
					strs.Add(column.ColumnName);
				}
			}
			foreach (string str3 in strs)
			{
				str = string.Concat(str, aliastabla.Trim(), StringResolver.ar(1298335926), str3, StringResolver.ar(1298335886));
			}
			return str.Trim().Substring(0, str.Length - 2);
		}

		/// <summary>
		/// Returns true only when the query yields a row and both named integer columns of its
		/// first row are above zero; the (int) casts need those columns to hold int values.
		/// </summary>
		public bool ExistedfieldEncryptedTable(string TableName, string PrimaryName, string EncryptedName)
		{
			bool flag = false;
			string str = string.Concat(new string[] { StringResolver.ar(1298335879), PrimaryName.Trim(), StringResolver.ar(1298335796), TableName.Trim(), StringResolver.ar(1298335772), EncryptedName.Trim(), StringResolver.ar(1298335796), TableName.Trim(), StringResolver.ar(1298336159) });
			using (DataConnection dataConnection = new DataConnection(true))
			{
				System.Data.DataSet dataSet = dataConnection.mQueryDataSet(str);
				if (dataSet.Tables[0].Rows.Count > 0 && (int)dataSet.Tables[0].Rows[0][StringResolver.ar(1298336122)] > 0 && (int)dataSet.Tables[0].Rows[0][StringResolver.ar(1298336073)] > 0)
				{
					flag = true;
				}
			}
			return flag;
		}

		/// <summary>
		/// Runs a first query to check that the named object exists, fetches its text with a second
		/// query, then lower-cases it, cuts it from a marker onward and strips or swaps fixed
		/// fragments; an empty string is returned when either query finds no rows.
		/// </summary>
		public string GetQuery_VIEW(string tableViewName)
		{
			string str = string.Empty;
			string str1 = string.Concat(StringResolver.ar(1298336082), tableViewName.Trim(), StringResolver.ar(1298336017));
			using (DataConnection dataConnection = new DataConnection(true))
			{
				System.Data.DataSet dataSet = dataConnection.mQueryDataSet(str1);
				if (dataSet.Tables[0].Rows.Count > 0)
				{
					str1 = string.Concat(StringResolver.ar(1298337479), tableViewName.Trim(), StringResolver.ar(1298337379));
					System.Data.DataSet dataSet1 = dataConnection.mQueryDataSet(str1);
					if (dataSet1.Tables[0].Rows.Count > 0)
					{
						str = dataSet1.Tables[0].Rows[0][StringResolver.ar(1298337358)].ToString().Trim();
						// The marker's position is found in an upper-cased copy and applied to the
						// lower-cased one, which works because both copies line up character for
						// character in ordinary text.
						str = str.ToLower().Substring(str.ToUpper().IndexOf(StringResolver.ar(1298337360))).Replace(StringResolver.ar(1298337314), StringResolver.ar(1298337339));
						str = str.Replace(StringResolver.ar(1298337331), string.Empty).Replace(StringResolver.ar(1298337288), string.Empty);
						str = str.Replace(StringResolver.ar(1298337287), string.Empty);
						if (str.Contains(StringResolver.ar(1298337311)))
						{
							int num = str.IndexOf(StringResolver.ar(1298337311));
							int num1 = num + 7;
							// Replaces the seven characters from the marker's start; ReplaceAt
							// clips that count at the end of the string.
							str = str.ReplaceAt(num, num1, StringResolver.ar(1298337769));
						}
					}
				}
			}
			return str;
		}

		public string GetEncryptedQuery(string query, string pwdEncrypted)
		{
			// Returns only the rewritten text; nothing is executed.
			return parser.RewriteEncryptedQuery(query, pwdEncrypted);
		}

		/// <summary>
		/// Renames the first result table to name; returns null when the query produced no tables.
		/// </summary>
		public System.Data.DataSet ExecuteQuery(string query, string name, string pwdEncrypted)
		{
			string str = parser.RewriteEncryptedQuery(query, pwdEncrypted);
			using (DataConnection dataConnection = new DataConnection(true))
			{
				System.Data.DataSet dataSet = dataConnection.QueryDataSet(str);
				if (dataSet.Tables.Count > 0)
				{
					dataSet.Tables[0].TableName = name;
					return dataSet;
				}
			}
			return null;
		}

		public string ExecuteXmlQuery(string query, string name, string pwdEncrypted)
		{
			string str = parser.RewriteEncryptedQuery(query, pwdEncrypted);
			using (DataConnection dataConnection = new DataConnection(true))
			{
				return dataConnection.QueryXml(str, name);
			}
		}

		public void ExecuteUpdate()
		{
		}
	}

	public class Encryptor
	{
		public Encryptor()
		{
		}
	}

	public static class ExtHelper
	{
		/// <summary>
		/// Removes the characters from init up to end, exclusive, clipped to the string's end, then
		/// inserts replace at init; for example "abcdefghij".ReplaceAt(2, 9, "X") removes 7
		/// characters and gives "abXj".
		/// </summary>
		public static string ReplaceAt(this string str, int init, int end, string replace)
		{
			return str.Remove(init, Math.Min(end - init, str.Length - init)).Insert(init, replace);
		}

		/// <summary>
		/// Decodes Base64 and reads the bytes as UTF-8; input that is not valid Base64 throws
		/// FormatException.
		/// </summary>
		public static string FromBase64(this string str)
		{
			return Encoding.UTF8.GetString(Convert.FromBase64String(str));
		}
	}

	/// <summary>
	/// Each read or write reloads the whole file at path using Encoding.Default, and each write
	/// saves it back in full.
	/// </summary>
	public class IniProfiler
	{
		public string path;

		public IniProfiler(string INIPath)
		{
			path = INIPath;
		}

		// Managed replacements of kernel32 Write/GetPrivateProfileString: [section] headers and key=value lines,
		// names matched without case, values trimmed and taken out of one pair of quotes.
		private static long WriteProfileString(string section, string key, string val, string filePath)
		{
			// A missing file starts as an empty list, so a write creates it.
			List<string> lines = File.Exists(filePath) ? new List<string>(File.ReadAllLines(filePath, Encoding.Default)) : new List<string>();
			int first, end, at;
			FindSection(lines, section, out first, out end);
			// When the section is missing, a header and a pair are appended only if both key and
			// val are non-null; otherwise the file is rewritten unchanged.
			if (first < 0)
			{
				if (key != null && val != null)
				{
					lines.Add("[" + section + "]");
					lines.Add(key + "=" + val);
				}
			}
			else if (key == null)
			{
				lines.RemoveRange(first - 1, end - first + 1);
			}
			else if ((at = FindKey(lines, first, end, key)) >= 0)
			{
				if (val == null)
				{
					lines.RemoveAt(at);
				}
				else
				{
					lines[at] = key + "=" + val;
				}
			}
			else if (val != null)
			{
				// Steps back over blank lines at the end of the section so the new pair lands
				// after its last non-blank line, leaving blank separators before the next header.
				while (end > first && lines[end - 1].Trim().Length == 0)
				{
					end--;
				}
				lines.Insert(end, key + "=" + val);
			}
			File.WriteAllLines(filePath, lines, Encoding.Default);
			// Always returns 1, whether or not anything changed.
			return 1;
		}

		/// <summary>
		/// Returns def, or empty when def is null, if the file, section or key is missing;
		/// otherwise it returns the trimmed text after the first '=' with one matching pair of
		/// quotes removed, so 'abc' becomes abc, while "a' and a lone quote stay unchanged.
		/// </summary>
		private static int ReadProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath)
		{
			string value = def ?? string.Empty;
			if (File.Exists(filePath))
			{
				List<string> lines = new List<string>(File.ReadAllLines(filePath, Encoding.Default));
				int first, end;
				FindSection(lines, section, out first, out end);
				int at = first < 0 ? -1 : FindKey(lines, first, end, key);
				if (at >= 0)
				{
					value = lines[at].Substring(lines[at].IndexOf('=') + 1).Trim();
					if (value.Length > 1 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
					{
						value = value.Substring(1, value.Length - 2);
					}
				}
			}
			// Keeps at most size - 1 characters, so 255 allows 254; a size of 0 or less gives an
			// empty value.
			if (value.Length > size - 1)
			{
				value = value.Substring(0, Math.Max(size - 1, 0));
			}
			retVal.Clear().Append(value);
			return value.Length;
		}

		// first: the line after the section header (-1 when absent); end: the next header or the end of the file.
		private static void FindSection(List<string> lines, string section, out int first, out int end)
		{
			first = -1;
			end = lines.Count;
			for (int i = 0; i < lines.Count; i++)
			{
				string line = lines[i].Trim();
				if (line.StartsWith("[") && line.EndsWith("]"))
				{
					if (first >= 0)
					{
						end = i;
						return;
					}
					if (string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
					{
						first = i + 1;
					}
				}
			}
		}

		private static int FindKey(List<string> lines, int first, int end, string key)
		{
			for (int i = first; i < end; i++)
			{
				int equals = lines[i].IndexOf('=');
				// Requiring equals > 0 skips lines without '=' and lines that begin with it; the
				// first line in range whose trimmed name matches, ignoring case, wins.
				if (equals > 0 && string.Equals(lines[i].Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
			}
			return -1;
		}

		public void IniWriteValue(string Section, string Key, string Value)
		{
			IniProfiler.WriteProfileString(Section, Key, Value, path);
		}

		public string IniReadValue(string Section, string Key)
		{
			StringBuilder stringBuilder = new StringBuilder(255);
			IniProfiler.ReadProfileString(Section, Key, string.Empty, stringBuilder, 255, path);
			return stringBuilder.ToString();
		}
	}

	/// <summary>
	/// Holds four text values, each with its own getter and setter method pair, with no checks or
	/// logic.
	/// </summary>
	internal sealed class KeyWordColumn
	{
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string primaryText;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string secondaryText;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string tertiaryText;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string quaternaryText;

		public KeyWordColumn()
		{
		}

		internal string PrimaryText()
		{
			return primaryText;
		}

		internal void PrimaryText(string value)
		{
			primaryText = value;
		}

		internal string SecondaryText()
		{
			return secondaryText;
		}

		internal void SecondaryText(string value)
		{
			secondaryText = value;
		}

		internal string TertiaryText()
		{
			return tertiaryText;
		}

		internal void TertiaryText(string value)
		{
			tertiaryText = value;
		}

		internal string QuaternaryText()
		{
			return quaternaryText;
		}

		internal void QuaternaryText(string value)
		{
			quaternaryText = value;
		}
	}
}
