/*
 * Holds one ITEMTPM row as private fields behind public properties. Each property carries an
 * AttributeMapping that names table ITEMTPM and a column spelled like the property, so whatever
 * reads those attributes can pair properties with columns without further code. The accessors only
 * read and write their fields: they do no validation, trimming or change tracking.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// Entity for one row of table ITEMTPM, the item-type master: code, name, audit and security columns.
	/// </summary>
	public class ITEMTPMEntity : EntityObject
	{
		#region Fields
		/// <summary>
		/// Every string field starts as an empty string rather than null, so a new entity's text
		/// properties can be compared or concatenated before anything is assigned.
		/// </summary>
		private string		_ITEMTP_CODE = "";
		private string		_ITEMTP_NAME01 = "";
		/// <summary>
		/// The date fields start at DateTime.MinValue, not the current time, so a new entity
		/// carries no add or change timestamp until one is assigned.
		/// </summary>
		private DateTime		_ZADD_DATE = DateTime.MinValue;
		private string		_ZADD_USER = "";
		private DateTime		_ZCHG_DATE = DateTime.MinValue;
		private string		_ZCHG_USER = "";
		private string		_ZSECURITY_CODE1 = "";
		private string		_ZSECURITY_CODE2 = "";
		private string		_ZSECURITY_CODE3 = "";
		private string		_ZSECURITY_CODE4 = "";
		private string		_ZSECURITY_CODE5 = "";
		private string		_ZSECURITY_CODE6 = "";
		/// <summary>
		/// ZSECURITY_RIGHT is the only numeric column here; it starts at 0.
		/// </summary>
		private Int32		_ZSECURITY_RIGHT = 0;
		#endregion Fields
		#region Properties
		/// <summary>
		/// Setters store the value exactly as given, null included, so assigning null replaces the
		/// empty-string default.
		/// </summary>
		[AttributeMapping(TableName="ITEMTPM", ColumnName="ITEMTP_CODE")]
		public string ITEMTP_CODE
		{
			get { return _ITEMTP_CODE; }
			set { _ITEMTP_CODE = value; }
		}

		[AttributeMapping(TableName="ITEMTPM", ColumnName="ITEMTP_NAME01")]
		public string ITEMTP_NAME01
		{
			get { return _ITEMTP_NAME01; }
			set { _ITEMTP_NAME01 = value; }
		}

		[AttributeMapping(TableName="ITEMTPM", ColumnName="ZADD_DATE")]
		public DateTime ZADD_DATE
		{
			get { return _ZADD_DATE; }
			set { _ZADD_DATE = value; }
		}

		[AttributeMapping(TableName="ITEMTPM", ColumnName="ZADD_USER")]
		public string ZADD_USER
		{
			get { return _ZADD_USER; }
			set { _ZADD_USER = value; }
		}

		[AttributeMapping(TableName="ITEMTPM", ColumnName="ZCHG_DATE")]
		public DateTime ZCHG_DATE
		{
			get { return _ZCHG_DATE; }
			set { _ZCHG_DATE = value; }
		}

		[AttributeMapping(TableName="ITEMTPM", ColumnName="ZCHG_USER")]
		public string ZCHG_USER
		{
			get { return _ZCHG_USER; }
			set { _ZCHG_USER = value; }
		}

		/// <summary>
		/// The six security-code properties are handled identically, and nothing in this class
		/// links them to each other or to ZSECURITY_RIGHT.
		/// </summary>
		[AttributeMapping(TableName="ITEMTPM", ColumnName="ZSECURITY_CODE1")]
		public string ZSECURITY_CODE1
		{
			get { return _ZSECURITY_CODE1; }
			set { _ZSECURITY_CODE1 = value; }
		}

		[AttributeMapping(TableName="ITEMTPM", ColumnName="ZSECURITY_CODE2")]
		public string ZSECURITY_CODE2
		{
			get { return _ZSECURITY_CODE2; }
			set { _ZSECURITY_CODE2 = value; }
		}

		[AttributeMapping(TableName="ITEMTPM", ColumnName="ZSECURITY_CODE3")]
		public string ZSECURITY_CODE3
		{
			get { return _ZSECURITY_CODE3; }
			set { _ZSECURITY_CODE3 = value; }
		}

		[AttributeMapping(TableName="ITEMTPM", ColumnName="ZSECURITY_CODE4")]
		public string ZSECURITY_CODE4
		{
			get { return _ZSECURITY_CODE4; }
			set { _ZSECURITY_CODE4 = value; }
		}

		[AttributeMapping(TableName="ITEMTPM", ColumnName="ZSECURITY_CODE5")]
		public string ZSECURITY_CODE5
		{
			get { return _ZSECURITY_CODE5; }
			set { _ZSECURITY_CODE5 = value; }
		}

		[AttributeMapping(TableName="ITEMTPM", ColumnName="ZSECURITY_CODE6")]
		public string ZSECURITY_CODE6
		{
			get { return _ZSECURITY_CODE6; }
			set { _ZSECURITY_CODE6 = value; }
		}

		[AttributeMapping(TableName="ITEMTPM", ColumnName="ZSECURITY_RIGHT")]
		public Int32 ZSECURITY_RIGHT
		{
			get { return _ZSECURITY_RIGHT; }
			set { _ZSECURITY_RIGHT = value; }
		}
		#endregion Properties
	}
}
