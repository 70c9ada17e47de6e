// Stand-in for the maker's data framework Dot.StreamObject, which cannot be had: entities mapped by
// attribute, criteria and conditions, the stream context and query rows, on SQLite through the ADO.NET
// provider that the connection string names (Mono.Data.Sqlite). Every value reaches SQL as a parameter.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Globalization;
using System.Reflection;
using Ixlelin.Framework;

namespace Dot.StreamObject
{
	/// <summary>
	/// Maps an entity property to its table column; in query results it also describes a column.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class AttributeMapping : Attribute
	{
		public string Name { get; set; }
		public string TableName { get; set; }
		public string ColumnName { get; set; }

		/// <summary>
		/// The mapping whose column is named, bare or as TABLE.COLUMN; null for any other name.
		/// </summary>
		internal static AttributeMapping Find(IEnumerable<AttributeMapping> objMappings, string cName)
		{
			foreach (AttributeMapping objMapping in objMappings)
			{
				if (cName == objMapping.ColumnName || cName == objMapping.TableName + "." + objMapping.ColumnName)
				{
					return objMapping;
				}
			}
			return null;
		}
	}

	public class EntityObject
	{
		/// <summary>
		/// True once the entity was read from or saved to the database.
		/// </summary>
		public bool Verified { get; set; }

		internal static Dictionary<PropertyInfo, AttributeMapping> Mappings(Type objType)
		{
			Dictionary<PropertyInfo, AttributeMapping> objMappings = new Dictionary<PropertyInfo, AttributeMapping>();
			foreach (PropertyInfo objProperty in objType.GetProperties())
			{
				foreach (AttributeMapping objMapping in objProperty.GetCustomAttributes(typeof(AttributeMapping), true))
				{
					objMappings[objProperty] = objMapping;
				}
			}
			return objMappings;
		}
	}

	public class CriteriaRetrieve
	{
		internal Type EntityType;
		internal List<string> Orders = new List<string>();
		internal Condition Root;

		public CriteriaRetrieve(Type objType)
		{
			EntityType = objType;
			Root = new Condition(objType);
		}

		/// <summary>
		/// Rows read at most; 0 reads all.
		/// </summary>
		public int Top { get; set; }

		public Condition NewCondition()
		{
			return Root;
		}

		public void OrderBy(string cColumn, bool bAsc)
		{
			AttributeMapping objMapping = AttributeMapping.Find(EntityObject.Mappings(EntityType).Values, cColumn);
			if (objMapping != null)
			{
				Orders.Add(objMapping.ColumnName + (bAsc ? " ASC" : " DESC"));
			}
		}
	}

	/// <summary>
	/// Its own predicates are ANDed; its children are ORed together and that group is ANDed with them.
	/// A predicate on an empty or unknown column, and a child without predicates, are left out.
	/// </summary>
	public class Condition
	{
		private Type _EntityType;
		private List<KeyValuePair<string, string>> _Predicates = new List<KeyValuePair<string, string>>();
		private List<Condition> _Conditions = new List<Condition>();

		internal Condition(Type objType)
		{
			_EntityType = objType;
		}

		public Condition NewCondition()
		{
			Condition objCondition = new Condition(_EntityType);
			_Conditions.Add(objCondition);
			return objCondition;
		}

		public void Equals(string cColumn, string cValue)
		{
			Add(cColumn, " = ", cValue);
		}

		public void GreaterThan(string cColumn, string cValue)
		{
			Add(cColumn, " > ", cValue);
		}

		public void LessThan(string cColumn, string cValue)
		{
			Add(cColumn, " < ", cValue);
		}

		public void Expression(string cColumn, string cValue)
		{
			Add(cColumn, " LIKE ", "%" + cValue + "%");
		}

		private void Add(string cColumn, string cOperator, string cValue)
		{
			AttributeMapping objMapping = AttributeMapping.Find(EntityObject.Mappings(_EntityType).Values, cColumn);
			if (objMapping != null)
			{
				_Predicates.Add(new KeyValuePair<string, string>(objMapping.ColumnName + cOperator, cValue));
			}
		}

		internal string ToSQL(StreamContext objTrans)
		{
			List<string> objParts = new List<string>();
			foreach (KeyValuePair<string, string> objPredicate in _Predicates)
			{
				objParts.Add(objPredicate.Key + objTrans.Bind(objPredicate.Value));
			}
			List<string> objGroup = new List<string>();
			foreach (Condition objCondition in _Conditions)
			{
				string cSQL = objCondition.ToSQL(objTrans);
				if (cSQL != "")
				{
					objGroup.Add("(" + cSQL + ")");
				}
			}
			if (objGroup.Count > 0)
			{
				objParts.Add("(" + string.Join(" OR ", objGroup) + ")");
			}
			return string.Join(" AND ", objParts);
		}
	}

	/// <summary>
	/// One connection to the database named by a connection string. A Writeable context works in one
	/// transaction until Commit or RollBack and goes on working after it; Close drops what was not
	/// committed. Any other context opens its connection for each statement only, so it holds no lock.
	/// </summary>
	public class StreamContext
	{
		private const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";
		private DbProviderFactory _Factory;
		private string _ConnectionString;
		private DbConnection _Connection;
		private DbTransaction _Transaction;

		/// <summary>
		/// Values bound by name to the parameters that a statement's text names.
		/// </summary>
		internal Dictionary<string, object> Parameters = new Dictionary<string, object>();

		public StreamContext(string cDbName)
		{
			ConnectionStringSettings objSetting = ConfigurationManager.ConnectionStrings[cDbName];
			_Factory = DbProviderFactories.GetFactory(objSetting.ProviderName);
			_ConnectionString = objSetting.ConnectionString;
		}

		public bool Writeable { get; set; }

		/// <summary>
		/// Keeps a value for a new parameter and gives that parameter's name.
		/// </summary>
		internal string Bind(object objValue)
		{
			string cName = "@p" + Parameters.Count;
			Parameters[cName] = objValue;
			return cName;
		}

		/// <summary>
		/// Runs a statement with the parameters its text names; gives at most nTop rows (0 = all).
		/// </summary>
		internal List<VContexts> Select(string cSQL, int nTop, List<object[]> objValues)
		{
			List<VContexts> objRows = new List<VContexts>();
			if (_Connection == null)
			{
				_Connection = _Factory.CreateConnection();
				_Connection.ConnectionString = _ConnectionString;
				_Connection.Open();
			}
			if (Writeable && _Transaction == null)
			{
				_Transaction = _Connection.BeginTransaction();
			}
			try
			{
				using (DbCommand objCommand = _Connection.CreateCommand())
				{
					objCommand.CommandText = cSQL;
					objCommand.Transaction = _Transaction;
					foreach (KeyValuePair<string, object> objParameter in Parameters)
					{
						if (System.Text.RegularExpressions.Regex.IsMatch(cSQL, objParameter.Key + "\\b"))
						{
							DbParameter objDbParameter = objCommand.CreateParameter();
							objDbParameter.ParameterName = objParameter.Key;
							objDbParameter.Value = ToDb(objParameter.Value);
							objCommand.Parameters.Add(objDbParameter);
						}
					}
					using (DbDataReader objReader = objCommand.ExecuteReader())
					{
						while ((nTop == 0 || objRows.Count < nTop) && objReader.Read())
						{
							VContexts objRow = new VContexts();
							object[] objRowValues = new object[objReader.FieldCount];
							for (int i = 0; i < objReader.FieldCount; i++)
							{
								objRowValues[i] = objReader.IsDBNull(i) ? null : objReader.GetValue(i);
								objRow[objReader.GetName(i)] = Convert.ToString(objRowValues[i], CultureInfo.InvariantCulture);
							}
							objRows.Add(objRow);
							if (objValues != null)
							{
								objValues.Add(objRowValues);
							}
						}
					}
				}
			}
			finally
			{
				if (!Writeable)
				{
					Close();
				}
			}
			return objRows;
		}

		/// <summary>
		/// Runs a statement whose values are given in the order of @p0, @p1 ... in its text.
		/// </summary>
		internal List<VContexts> Select(string cSQL, params object[] objValues)
		{
			Parameters.Clear();
			foreach (object objValue in objValues)
			{
				Bind(objValue);
			}
			return Select(cSQL, 0, null);
		}

		/// <summary>
		/// The columns of a table's primary key, in key order.
		/// </summary>
		internal List<string> KeyColumns(string cTableName)
		{
			List<string> objColumns = new List<string>();
			foreach (VContexts objRow in Select("SELECT name FROM pragma_table_info(@p0) WHERE pk > 0 ORDER BY pk", cTableName))
			{
				objColumns.Add(objRow["name"]);
			}
			return objColumns;
		}

		private static object ToDb(object objValue)
		{
			if (objValue is DateTime)
			{
				DateTime dValue = (DateTime)objValue;
				return dValue == DateTime.MinValue ? (object)DBNull.Value : dValue.ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
			}
			return objValue ?? DBNull.Value;
		}

		private static string TableName(Type objType)
		{
			foreach (AttributeMapping objMapping in EntityObject.Mappings(objType).Values)
			{
				return objMapping.TableName;
			}
			return "";
		}

		/// <summary>
		/// The WHERE clause on the entity's key values, with its parameters bound.
		/// </summary>
		private string KeyCondition(EntityObject objEntity)
		{
			List<string> objParts = new List<string>();
			List<string> objKeys = KeyColumns(TableName(objEntity.GetType()));
			Parameters.Clear();
			foreach (KeyValuePair<PropertyInfo, AttributeMapping> objMapping in EntityObject.Mappings(objEntity.GetType()))
			{
				if (objKeys.Contains(objMapping.Value.ColumnName))
				{
					objParts.Add(objMapping.Value.ColumnName + " = " + Bind(objMapping.Key.GetValue(objEntity, null)));
				}
			}
			return " WHERE " + string.Join(" AND ", objParts);
		}

		private static void Fill(EntityObject objEntity, VContexts objRow)
		{
			foreach (KeyValuePair<PropertyInfo, AttributeMapping> objMapping in EntityObject.Mappings(objEntity.GetType()))
			{
				string cText = objRow[objMapping.Value.ColumnName];
				Type objType = objMapping.Key.PropertyType;
				object objValue = cText;
				if (objType == typeof(DateTime))
				{
					objValue = cText == "" ? DateTime.MinValue : DateTime.ParseExact(cText, DATE_FORMAT, CultureInfo.InvariantCulture);
				}
				else if (objType == typeof(int))
				{
					objValue = objRow.getInteger(objMapping.Value.ColumnName);
				}
				objMapping.Key.SetValue(objEntity, objValue, null);
			}
			objEntity.Verified = true;
		}

		/// <summary>
		/// Fills the entity by its key values; Verified tells whether the row was found.
		/// </summary>
		public void RetrieveEntity(EntityObject objEntity)
		{
			string cWhere = KeyCondition(objEntity);
			List<VContexts> objRows = Select("SELECT * FROM " + TableName(objEntity.GetType()) + cWhere, 1, null);
			objEntity.Verified = false;
			if (objRows.Count > 0)
			{
				Fill(objEntity, objRows[0]);
			}
		}

		/// <summary>
		/// The first entity that meets the criteria, or null.
		/// </summary>
		public EntityObject RetrieveEntity(CriteriaRetrieve objCriteria)
		{
			objCriteria.Top = 1;
			List<EntityObject> objEntitys = RetrieveEntitys<EntityObject>(objCriteria);
			return objEntitys.Count > 0 ? objEntitys[0] : null;
		}

		public List<T> RetrieveEntitys<T>(CriteriaRetrieve objCriteria) where T : EntityObject
		{
			Parameters.Clear();
			string cSQL = "SELECT * FROM " + TableName(objCriteria.EntityType);
			string cWhere = objCriteria.Root.ToSQL(this);
			if (cWhere != "")
			{
				cSQL += " WHERE " + cWhere;
			}
			if (objCriteria.Orders.Count > 0)
			{
				cSQL += " ORDER BY " + string.Join(", ", objCriteria.Orders);
			}
			List<T> objEntitys = new List<T>();
			foreach (VContexts objRow in Select(cSQL, objCriteria.Top, null))
			{
				T objEntity = (T)Activator.CreateInstance(objCriteria.EntityType);
				Fill(objEntity, objRow);
				objEntitys.Add(objEntity);
			}
			return objEntitys;
		}

		/// <summary>
		/// Updates the row by its key when the entity is Verified, else inserts it; then it is Verified.
		/// </summary>
		public void SaveChanges(EntityObject objEntity)
		{
			Parameters.Clear();
			string cWhere = objEntity.Verified ? KeyCondition(objEntity) : "";
			List<string> objColumns = new List<string>();
			List<string> objNames = new List<string>();
			foreach (KeyValuePair<PropertyInfo, AttributeMapping> objMapping in EntityObject.Mappings(objEntity.GetType()))
			{
				objColumns.Add(objMapping.Value.ColumnName);
				objNames.Add(Bind(objMapping.Key.GetValue(objEntity, null)));
			}
			string cTableName = TableName(objEntity.GetType());
			if (objEntity.Verified)
			{
				Select("UPDATE " + cTableName + " SET (" + string.Join(", ", objColumns) + ") = (" + string.Join(", ", objNames) + ")" + cWhere, 0, null);
			}
			else
			{
				Select("INSERT INTO " + cTableName + " (" + string.Join(", ", objColumns) + ") VALUES (" + string.Join(", ", objNames) + ")", 0, null);
			}
			objEntity.Verified = true;
		}

		public void DeleteEntity(EntityObject objEntity)
		{
			Select("DELETE FROM " + TableName(objEntity.GetType()) + KeyCondition(objEntity), 0, null);
			objEntity.Verified = false;
		}

		public void Commit()
		{
			if (_Transaction != null)
			{
				_Transaction.Commit();
				_Transaction = null;
			}
		}

		public void RollBack()
		{
			if (_Transaction != null)
			{
				_Transaction.Rollback();
				_Transaction = null;
			}
		}

		public void Close()
		{
			RollBack();
			if (_Connection != null)
			{
				_Connection.Close();
				_Connection = null;
			}
		}
	}

	/// <summary>
	/// The rows of a statement, read one at a time. The statement's parameters take the values that
	/// ZZQLite left on the same StreamContext.
	/// </summary>
	public class QueryRows
	{
		private StreamContext _Trans;
		private List<object[]> _Rows = new List<object[]>();
		private int _Position;

		public QueryRows(StreamContext objTrans)
		{
			_Trans = objTrans;
		}

		public string CommandText { get; set; }

		/// <summary>
		/// Rows read at most; 0 reads all.
		/// </summary>
		public int Top { get; set; }

		public void Open()
		{
			_Rows = new List<object[]>();
			_Trans.Select(CommandText, Top, _Rows);
			_Position = 0;
		}

		public bool EOF
		{
			get { return _Position >= _Rows.Count; }
		}

		public object this[int nIndex]
		{
			get { return _Rows[_Position][nIndex]; }
		}

		public void MoveNext()
		{
			_Position++;
		}

		public void Close()
		{
			_Rows.Clear();
		}
	}

	/// <summary>
	/// Debug writes only while IXLELIN_DEBUG_LOG is true; Error always writes. Both go to standard error.
	/// </summary>
	public static class ZZTrace
	{
		public static bool IXLELIN_DEBUG_LOG;

		public static void Debug(string cFileName, string cMessage)
		{
			if (IXLELIN_DEBUG_LOG)
			{
				Console.Error.WriteLine(cFileName + " " + cMessage);
			}
		}

		public static void Error(string cFileName, object objError)
		{
			Console.Error.WriteLine(cFileName + " " + objError);
		}
	}
}
