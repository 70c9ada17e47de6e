// Stand-in for the maker's framework Ixlelin.Framework (with .Business and .Util), which cannot be had:
// the name-value bag, conversions, the screen's SQL query, the result table, and the services that read
// defaults, settings, captions, rights, live blocks and user-defined fields from the framework tables.
// XLiveManagement stands in for the sign-in service: it only reads a live block's row.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Text;
using System.Web;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
	public class Util
	{
		public static bool IsNullOrEmpty(string cValue)
		{
			return string.IsNullOrEmpty(cValue);
		}
	}
}

namespace Ixlelin.Framework.Business
{
	public class BLogic
	{
		public string ZZLiveBlock { get; set; }
		public StreamContext Trans { get; set; }
		public string ZZLOGON_ID { get; set; }
	}

	public class LogisticException : Exception
	{
		public LogisticException(string cName, string cLogistic, string cRefx) : base(cName + " " + cLogistic)
		{
			Name = cName;
			Logistic = cLogistic;
			Refx = cRefx;
		}

		public string Name { get; set; }
		public string Logistic { get; set; }
		public string Refx { get; set; }
	}

	public class XEventArgs
	{
		public string UDEF_CODE { get; set; }
		public string Events { get; set; }
		public string STATUS_CODE { get; set; }
		public string Sender { get; set; }
		public int Top { get; set; }

		private VContexts _Data = new VContexts();
		public VContexts Data
		{
			get { return _Data; }
		}
	}
}

namespace Ixlelin.Framework
{
	/// <summary>
	/// A bag of named string values; a missing name reads as "" (0, false).
	/// </summary>
	public class VContexts
	{
		internal Dictionary<string, string> Values = new Dictionary<string, string>();

		public string this[string cName]
		{
			get { string cValue; return Values.TryGetValue(cName, out cValue) ? cValue : ""; }
			set { Values[cName] = value ?? ""; }
		}

		public int Count
		{
			get { return Values.Count; }
		}

		public string getValue(string cName)
		{
			return this[cName];
		}

		public int getInteger(string cName)
		{
			int nValue;
			int.TryParse(this[cName], NumberStyles.Integer, CultureInfo.InvariantCulture, out nValue);
			return nValue;
		}

		public bool getBoolean(string cName)
		{
			string cValue = this[cName].ToUpperInvariant();
			return cValue == "YES" || cValue == "TRUE" || cValue == "1";
		}

		/// <summary>
		/// The '|'-separated Base64 name=value pairs that Spliter reads back.
		/// </summary>
		public override string ToString()
		{
			List<string> objPairs = new List<string>();
			foreach (KeyValuePair<string, string> objPair in Values)
			{
				objPairs.Add(ZZGeneral.Base64Encoder(objPair.Key + "=" + objPair.Value));
			}
			return string.Join("|", objPairs);
		}
	}

	/// <summary>
	/// Splits Separator-separated name Separatorb value pairs; each pair is Base64 when DecodeBase64.
	/// </summary>
	public class Spliter
	{
		private string _Text;
		internal VContexts Values = new VContexts();

		public Spliter(string cText)
		{
			_Text = cText ?? "";
		}

		public char Separator { get; set; }
		public char Separatorb { get; set; }
		public bool DecodeBase64 { get; set; }

		public void Split()
		{
			foreach (string cPart in _Text.Split(Separator))
			{
				string cPair = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(cPart)) : cPart;
				int nAt = cPair.IndexOf(Separatorb);
				if (nAt > 0)
				{
					Values[cPair.Substring(0, nAt)] = cPair.Substring(nAt + 1);
				}
			}
		}

		public string this[string cName]
		{
			get { return Values[cName]; }
		}

		internal static VContexts Parse(string cText)
		{
			Spliter objSpliter = new Spliter(cText);
			objSpliter.Separator = '|';
			objSpliter.Separatorb = '=';
			objSpliter.DecodeBase64 = true;
			objSpliter.Split();
			return objSpliter.Values;
		}
	}

	public static class ZZGeneral
	{
		public static string Base64Encoder(string cText)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
		}

		/// <summary>
		/// A value of the current request, "" when absent.
		/// </summary>
		public static string XRequest(string cName)
		{
			return HttpContext.Current == null ? "" : HttpContext.Current.Request[cName] ?? "";
		}

		/// <summary>
		/// The name of the connection string, from appSetting DbName.
		/// </summary>
		public static string DbName()
		{
			return ConfigurationManager.AppSettings["DbName"];
		}
	}

	public class XConvert
	{
		public string ZZLiveBlock { get; set; }
		public StreamContext Trans { get; set; }

		public string ToString(object objValue)
		{
			return Convert.ToString(objValue, CultureInfo.InvariantCulture);
		}

		public string ToDateTimeString(DateTime dValue)
		{
			return dValue == DateTime.MinValue ? "" : dValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// Loads a query's columns from table ZZUSQL.
	/// </summary>
	public class ZZSQLStatement
	{
		public StreamContext Trans { get; set; }
		public string UID_CODE { get; set; }
		public string ZZLiveBlock { get; set; }

		/// <summary>
		/// Rows read at most when more than 0.
		/// </summary>
		public int Restrict { get; set; }
		public ZZQLite oZZQLite { get; set; }

		public void Process(string cUSQL_CODE)
		{
			oZZQLite = new ZZQLite(Trans, Restrict);
			foreach (VContexts objRow in Trans.Select("SELECT TABLE_NAME, COLUMN_NAME FROM ZZUSQL WHERE USQL_CODE = @p0 ORDER BY ORDINAL", cUSQL_CODE))
			{
				AttributeMapping objMapping = new AttributeMapping();
				objMapping.Name = objRow["COLUMN_NAME"];
				objMapping.TableName = objRow["TABLE_NAME"];
				objMapping.ColumnName = objRow["COLUMN_NAME"];
				oZZQLite.AttributeMappings.Add(objMapping);
			}
		}
	}

	/// <summary>
	/// Builds a query's SELECT; its values are left on the StreamContext for QueryRows to bind.
	/// </summary>
	public class ZZQLite
	{
		private StreamContext _Trans;
		private int _Restrict;
		private List<string> _Where = new List<string>();
		private List<AttributeMapping> _AttributeMappings = new List<AttributeMapping>();

		internal ZZQLite(StreamContext objTrans, int nRestrict)
		{
			_Trans = objTrans;
			_Restrict = nRestrict;
		}

		public List<AttributeMapping> AttributeMappings
		{
			get { return _AttributeMappings; }
		}

		public string SQLStatement { get; set; }

		/// <summary>
		/// Filters on a column (kind "") or on any of the ';'-separated columns (kind ZZLOOKUP_ANY_COLUMN)
		/// containing the value. Names that are not the query's own columns are left out.
		/// </summary>
		public void AddXWhereClause(string cKind, string cColumns, string cValue)
		{
			if (string.IsNullOrEmpty(cColumns) || string.IsNullOrEmpty(cValue))
			{
				return;
			}
			string[] cNames = cKind == "ZZLOOKUP_ANY_COLUMN" ? cColumns.Split(';') : new string[] { cColumns };
			List<string> objParts = new List<string>();
			string cParameter = _Trans.Bind("%" + cValue + "%");
			foreach (string cName in cNames)
			{
				AttributeMapping objMapping = AttributeMapping.Find(_AttributeMappings, cName);
				if (objMapping != null)
				{
					objParts.Add(objMapping.TableName + "." + objMapping.ColumnName + " LIKE " + cParameter);
				}
			}
			if (objParts.Count > 0)
			{
				_Where.Add("(" + string.Join(" OR ", objParts) + ")");
			}
		}

		public void Make()
		{
			List<string> objColumns = new List<string>();
			List<string> objTables = new List<string>();
			foreach (AttributeMapping objMapping in _AttributeMappings)
			{
				objColumns.Add(objMapping.TableName + "." + objMapping.ColumnName);
				if (!objTables.Contains(objMapping.TableName))
				{
					objTables.Add(objMapping.TableName);
				}
			}
			SQLStatement = "SELECT " + string.Join(", ", objColumns) + " FROM " + string.Join(", ", objTables);
			if (_Where.Count > 0)
			{
				SQLStatement += " WHERE " + string.Join(" AND ", _Where);
			}
			SQLStatement += " ORDER BY " + objColumns[0];
			if (_Restrict > 0)
			{
				SQLStatement += " LIMIT " + _Trans.Bind(_Restrict);
			}
		}
	}

	public class ZZCOLUMN
	{
		public StreamContext Trans { get; set; }
		public bool PK_COLUMN_BIT { get; set; }

		public void getDefault(string cTableName, string cColumnName)
		{
			PK_COLUMN_BIT = Trans.KeyColumns(cTableName).Contains(cColumnName);
		}
	}

	/// <summary>
	/// A table of result rows: columns are declared first, then rows are added one at a time.
	/// </summary>
	public class Wxf
	{
		private List<AttributeMapping> _Declared = new List<AttributeMapping>();
		private VContexts _Row = new VContexts();
		internal List<AttributeMapping> Columns = new List<AttributeMapping>();
		public List<VContexts> Rows = new List<VContexts>();

		public void XDeclareStart()
		{
			_Declared = new List<AttributeMapping>();
		}

		public void XDeclare(AttributeMapping objMapping)
		{
			_Declared.Add(objMapping);
		}

		public void XDeclareFinal()
		{
			Columns = _Declared;
			Rows = new List<VContexts>();
		}

		public void AddNew()
		{
			_Row = new VContexts();
		}

		public object this[string cName]
		{
			get { return _Row[cName]; }
			set { _Row[cName] = Convert.ToString(value, CultureInfo.InvariantCulture); }
		}

		public string PK_DATA
		{
			get { return _Row["PK_DATA"]; }
			set { _Row["PK_DATA"] = value; }
		}

		public void Update()
		{
			Rows.Add(_Row);
		}
	}

	/// <summary>
	/// Default values from table ZZDEFAULT.
	/// </summary>
	public class ZZDefault
	{
		public string UID_CODE { get; set; }
		public string ZZLiveBlock { get; set; }
		public StreamContext Trans { get; set; }
		public string ZZLOGON_ID { get; set; }

		public string getDefault(string cColumnName, string cValue)
		{
			foreach (VContexts objRow in Trans.Select("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, cColumnName))
			{
				return objRow["DEFAULT_VALUE"];
			}
			return cValue;
		}
	}

	/// <summary>
	/// Settings from table ZZSETTING: true when the value is YES.
	/// </summary>
	public class ZZSetting
	{
		public StreamContext Trans { get; set; }
		public string ZZLOGON_ID { get; set; }

		public bool getBoolean(string cSettingName, string cDefault)
		{
			string cValue = cDefault;
			foreach (VContexts objRow in Trans.Select("SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_NAME = @p0", cSettingName))
			{
				cValue = objRow["SETTING_VALUE"];
			}
			return cValue == "YES";
		}
	}

	/// <summary>
	/// Captions from table ZZCAPTION; a label without one is shown as it is.
	/// </summary>
	public class ZZCaptions
	{
		private VContexts _Captions = new VContexts();
		public string DbName { get; set; }

		public void LoadCaption()
		{
			foreach (VContexts objRow in new StreamContext(DbName).Select("SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION"))
			{
				_Captions[objRow["UID_CODE"] + "." + objRow["LABEL_ID"]] = objRow["CAPTION"];
			}
		}

		public string Caption(string cUID_CODE, string cLabel)
		{
			string cCaption = _Captions[cUID_CODE + "." + cLabel];
			return cCaption != "" ? cCaption : cLabel;
		}
	}

	/// <summary>
	/// A user's rights on a screen, from table ZZDOCSRIGHT.
	/// </summary>
	public class ZZDocsPermission
	{
		public StreamContext Trans { get; set; }
		public string ZZLiveBlock { get; set; }

		public bool AccessRight(string cUID_CODE, string cLOGON_ID, string cRIGHT_CODE)
		{
			return Trans.Select("SELECT RIGHT_CODE FROM ZZDOCSRIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2", cUID_CODE, cLOGON_ID, cRIGHT_CODE).Count > 0;
		}
	}

	/// <summary>
	/// A user's data right on a table, from table ZZDATARIGHT: rows are limited to the user's security codes.
	/// </summary>
	public class ZZDataPermission
	{
		public string ZZLiveBlock { get; set; }
		public StreamContext Trans { get; set; }
		public string TABLE_NAME { get; set; }
		public string ZZLOGON_ID { get; set; }
		public VContexts ACCESS_AUTH { get; set; }

		public void DataAccessRight()
		{
			ACCESS_AUTH = new VContexts();
			foreach (VContexts objRow in Trans.Select("SELECT * FROM ZZDATARIGHT WHERE TABLE_NAME = @p0 AND LOGON_ID = @p1", TABLE_NAME, ZZLOGON_ID))
			{
				ACCESS_AUTH = objRow;
			}
		}

		public void AccessCondition(Condition objCondition)
		{
			for (int i = 1; i <= 6; i++)
			{
				string cCode = ACCESS_AUTH.getValue("SECURITY_CODE" + i);
				if (cCode != "")
				{
					objCondition.Equals("ZSECURITY_CODE" + i, cCode);
				}
			}
		}

		public void UpdateCondition(Condition objCondition)
		{
			AccessCondition(objCondition);
		}

		public void DeleteCondition(Condition objCondition)
		{
			AccessCondition(objCondition);
		}
	}

	/// <summary>
	/// Stand-in for the sign-in service: a live block is a row of table ZZLIVE; an unknown block gives
	/// an empty VContexts, so no user and no rights.
	/// </summary>
	public class XLiveManagement
	{
		private static XLiveManagement _Instance = new XLiveManagement();
		public string DbName { get; set; }

		public static XLiveManagement getInstance()
		{
			return _Instance;
		}

		public VContexts this[string cLiveBlock]
		{
			get
			{
				foreach (VContexts objRow in new StreamContext(DbName).Select("SELECT * FROM ZZLIVE WHERE LIVE_BLOCK = @p0", cLiveBlock))
				{
					return objRow;
				}
				return new VContexts();
			}
		}
	}

	/// <summary>
	/// The user-defined fields of a screen, from table ZZCDF.
	/// </summary>
	public class ZZCDF
	{
		public string UID_CODE { get; set; }
		public StreamContext Trans { get; set; }
		public List<VContexts> ZZCDFS { get; set; }

		public void Process()
		{
			ZZCDFS = Trans.Select("SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
		}
	}

	/// <summary>
	/// The field dependencies of a screen, from table ZZDEPEND.
	/// </summary>
	public class XDepend
	{
		public string UID_CODE { get; set; }
		public StreamContext Trans { get; set; }
		public List<VContexts> Depends { get; set; }

		public void Process()
		{
			Depends = Trans.Select("SELECT * FROM ZZDEPEND WHERE UID_CODE = @p0", UID_CODE);
		}
	}
}
