using System;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UID02168A.Tests
{
	/// <summary>
	/// One request as the web server hands it to ASP.NET: a GET, or a POST of url-encoded form fields.
	/// </summary>
	public class PageRequest : SimpleWorkerRequest
	{
		private byte[] _Body;
		public ManualResetEvent Ended = new ManualResetEvent(false);

		public PageRequest(string cQuery, string cForm, TextWriter objOutput) : base("UID02168A.aspx", cQuery, objOutput)
		{
			_Body = cForm == null ? null : Encoding.UTF8.GetBytes(cForm);
		}

		public override string GetHttpVerbName() { return _Body == null ? "GET" : "POST"; }
		public override byte[] GetPreloadedEntityBody() { return _Body; }
		public override bool IsEntireEntityBodyIsPreloaded() { return true; }
		public override void EndOfRequest() { base.EndOfRequest(); Ended.Set(); }

		public override string GetKnownRequestHeader(int nIndex)
		{
			if (_Body != null && nIndex == HeaderContentType) return "application/x-www-form-urlencoded";
			if (_Body != null && nIndex == HeaderContentLength) return _Body.Length.ToString();
			return base.GetKnownRequestHeader(nIndex);
		}
	}

	/// <summary>
	/// The ASP.NET application (web.config and bin/) in its own domain, as the web server runs it.
	/// </summary>
	public class PageHost : MarshalByRefObject
	{
		public AppDomain Domain
		{
			get { return AppDomain.CurrentDomain; }
		}

		public string Page(string cDataDirectory, string cQuery, string cForm)
		{
			AppDomain.CurrentDomain.SetData("DataDirectory", cDataDirectory);
			StringWriter objOutput = new StringWriter();
			PageRequest objRequest = new PageRequest(cQuery, cForm, objOutput);
			HttpRuntime.ProcessRequest(objRequest);
			objRequest.Ended.WaitOne(30000);
			return objOutput.ToString();
		}
	}

	/// <summary>
	/// A fresh database made from schema.sql for each test, with the item types A1, B2 and C3.
	/// </summary>
	public abstract class ScreenFixture
	{
		private static PageHost _Host;

		protected ScreenFixture()
		{
			string cBase = AppDomain.CurrentDomain.BaseDirectory;
			string cDirectory = Path.Combine(Path.GetTempPath(), "UID02168A-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(cDirectory);
			AppDomain.CurrentDomain.SetData("DataDirectory", cDirectory);
			if (_Host == null)
			{
				Directory.CreateDirectory(Path.Combine(cDirectory, "bin"));
				File.Copy(Path.Combine(cBase, "web.config"), Path.Combine(cDirectory, "web.config"));
				foreach (string cFile in Directory.GetFiles(cBase, "*.dll"))
				{
					File.Copy(cFile, Path.Combine(cDirectory, "bin", Path.GetFileName(cFile)));
				}
				_Host = (PageHost)ApplicationHost.CreateApplicationHost(typeof(PageHost), "/", cDirectory);
			}
			Sql(File.ReadAllText(Path.Combine(cBase, "schema.sql")));
			Sql("INSERT INTO ITEMTPM (ITEMTP_CODE, ITEMTP_NAME01, ZSECURITY_CODE1) VALUES ('A1', 'Apple', 'HQ'), ('B2', 'Banana', 'HQ'), ('C3', 'Cherry', 'HQ')");
		}

		/// <summary>
		/// Runs a check in the application's domain, on the test database.
		/// </summary>
		protected static void InApplication(CrossAppDomainDelegate objCheck)
		{
			_Host.Domain.SetData("DataDirectory", AppDomain.CurrentDomain.GetData("DataDirectory"));
			_Host.Domain.DoCallBack(objCheck);
		}

		/// <summary>
		/// Runs SQL on the test database and gives the first column of the first row ("" when none).
		/// </summary>
		protected static string Sql(string cSQL)
		{
			using (DbConnection objConnection = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection())
			{
				objConnection.ConnectionString = "Data Source=" + AppDomain.CurrentDomain.GetData("DataDirectory") + "/ixlelin.db";
				objConnection.Open();
				DbCommand objCommand = objConnection.CreateCommand();
				objCommand.CommandText = cSQL;
				return Convert.ToString(objCommand.ExecuteScalar());
			}
		}

		/// <summary>
		/// Posts the form fields (name, value, ...) for a live block and gives the page's HTML; without
		/// fields it makes a GET of the query.
		/// </summary>
		protected static string Page(string cLiveBlock, string cQuery, params string[] cFields)
		{
			StringBuilder objForm = new StringBuilder("ZZLiveBlock=" + cLiveBlock);
			for (int i = 0; i < cFields.Length; i += 2)
			{
				objForm.Append("&" + cFields[i] + "=" + HttpUtility.UrlEncode(cFields[i + 1]));
			}
			return _Host.Page((string)AppDomain.CurrentDomain.GetData("DataDirectory"), cQuery, cFields.Length > 0 ? objForm.ToString() : null);
		}

		protected static string Post(params string[] cFields)
		{
			return Page("DEMO", "", cFields);
		}

		protected static string Field(string cHtml, string cName)
		{
			Match objMatch = Regex.Match(cHtml, "name=\"" + cName + "\" value=\"([^\"]*)\"");
			return objMatch.Success ? HttpUtility.HtmlDecode(objMatch.Groups[1].Value) : null;
		}

		protected static string Errors(string cHtml)
		{
			return Regex.Match(cHtml, "<ul class=\"exceptions\">(.*?)</ul>").Groups[1].Value;
		}
	}
}
