// Stand-in for the maker's screen framework Ixlelin.Framework.UI, which cannot be had: the action base
// that the web host calls, and the components that read their values from the request and render one
// plain HTML page (no script): a click on a button posts the form with its ZZEventArgs.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// A screen's action class, called by the web host as an HTTP handler.
	/// </summary>
	public abstract class BaseAction : IHttpHandler
	{
		public StreamContext Trans { get; set; }
		public string DbName { get; set; }
		public string ZZEventArgs { get; set; }
		public string ZZVIEW_STATUS_CODE { get; set; }

		public bool IsReusable
		{
			get { return false; }
		}

		public void ProcessRequest(HttpContext objHttpContext)
		{
			OnInit(objHttpContext);
			Process();
			Render(new HtmlTextWriter(objHttpContext.Response.Output));
		}

		public abstract void OnInit(HttpContext objHttpContext);
		public abstract void Render(HtmlTextWriter objTextWriter);
		public abstract void OnRetrieve(string cDefined_Code);
		public abstract void OnAddNew();
		public abstract void OnUpdate();
		public abstract void OnDelete();
		public abstract void OnDefault();
		public abstract void OnUserDef(string cAction_Code, string cDefined_Code);

		/// <summary>
		/// Runs the action that ZZEventArgs "ACTION;DEFINED" names.
		/// </summary>
		public virtual void Process()
		{
			string[] cArgs = (ZZEventArgs ?? "").Split(';');
			string cDefined = cArgs.Length > 1 ? cArgs[1] : "";
			switch (cArgs[0])
			{
				case "": break;
				case "RETRIEVE": OnRetrieve(cDefined); break;
				case "ADDNEW": OnAddNew(); break;
				case "UPDATE": OnUpdate(); break;
				case "DELETE": OnDelete(); break;
				case "DEFAULT": OnDefault(); break;
				default: OnUserDef(cArgs[0], cDefined); break;
			}
		}
	}

	/// <summary>
	/// A control of the page: OnInit reads its value from the request by Name, Render writes it.
	/// </summary>
	public class AComponent
	{
		public string Name, OnBlurEvents, STATUS_CODE, Caption, UGET_CODE;
		public string VIEW_STATUS_CODE, VIEW_STAGEU_CODE, DbName, ZZLiveBlock, LOGON_LANG;
		public int Length, Height, Decimal_Point, COLSPAN, ROWSPAN, Index;
		public bool Compulsory, NEW_LINE, NEW_CELL, LINE_REVEAL;
		public StreamContext Trans;
		private string _Text = "";

		public virtual string Text
		{
			get { return _Text; }
			set { _Text = value ?? ""; }
		}

		public virtual void OnInit(HttpContext objHttpContext)
		{
			if (Name != null && objHttpContext.Request[Name] != null)
			{
				Text = objHttpContext.Request[Name];
			}
		}

		public virtual void Process()
		{
		}

		public virtual void Render(HtmlTextWriter objTextWriter)
		{
			if (STATUS_CODE == "HIDDEN")
			{
				objTextWriter.Write(Input("hidden", Name, Text, ""));
			}
			else
			{
				RenderControl(objTextWriter);
			}
		}

		protected virtual void RenderControl(HtmlTextWriter objTextWriter)
		{
			objTextWriter.Write(Input("text", Name, Text, Length > 0 ? " maxlength=\"" + Length + "\"" : ""));
		}

		internal static string Encode(string cText)
		{
			return HttpUtility.HtmlEncode(cText);
		}

		internal static string Input(string cType, string cName, string cValue, string cMore)
		{
			return "<input type=\"" + cType + "\" name=\"" + Encode(cName) + "\" value=\"" + Encode(cValue) + "\"" + cMore + ">";
		}

		internal static string Button(string cEventArgs, string cCaption, string cMore)
		{
			return "<button type=\"submit\" name=\"ZZEventArgs\" value=\"" + Encode(cEventArgs) + "\"" + cMore + ">" + Encode(cCaption) + "</button>";
		}
	}

	public class WebTextBox : AComponent
	{
	}

	public class WebHideBox : AComponent
	{
		protected override void RenderControl(HtmlTextWriter objTextWriter)
		{
			objTextWriter.Write(Input("hidden", Name, Text, ""));
		}
	}

	public class WebCaption : AComponent
	{
		protected override void RenderControl(HtmlTextWriter objTextWriter)
		{
			objTextWriter.Write("<span id=\"" + Encode(Name) + "\">" + Encode(Text) + "</span>");
		}
	}

	public class WebDateBox : AComponent
	{
		protected override void RenderControl(HtmlTextWriter objTextWriter)
		{
			objTextWriter.Write(Input("date", Name, Text, ""));
		}
	}

	public class WebFloatBox : AComponent
	{
		protected override void RenderControl(HtmlTextWriter objTextWriter)
		{
			objTextWriter.Write(Input("number", Name, Text, " step=\"any\""));
		}
	}

	public class WebCheckBox : AComponent
	{
		protected override void RenderControl(HtmlTextWriter objTextWriter)
		{
			objTextWriter.Write(Input("checkbox", Name, "YES", Text == "YES" ? " checked" : ""));
		}
	}

	/// <summary>
	/// A select of options; its Text is the first option until the request holds one.
	/// </summary>
	public class WebOption : AComponent
	{
		private List<KeyValuePair<string, string>> _Options = new List<KeyValuePair<string, string>>();
		private string _Text;

		public void Add(string cKey, string cCaption)
		{
			_Options.Add(new KeyValuePair<string, string>(cKey, cCaption));
		}

		public override string Text
		{
			get { return _Text ?? (_Options.Count > 0 ? _Options[0].Key : ""); }
			set { _Text = value ?? ""; }
		}

		public override void OnInit(HttpContext objHttpContext)
		{
			if (!string.IsNullOrEmpty(objHttpContext.Request[Name]))
			{
				Text = objHttpContext.Request[Name];
			}
		}

		protected override void RenderControl(HtmlTextWriter objTextWriter)
		{
			objTextWriter.Write("<select name=\"" + Encode(Name) + "\">");
			foreach (KeyValuePair<string, string> objOption in _Options)
			{
				objTextWriter.Write("<option value=\"" + Encode(objOption.Key) + "\"" + (objOption.Key == Text ? " selected" : "") + ">" + Encode(objOption.Value) + "</option>");
			}
			objTextWriter.Write("</select>");
		}
	}

	/// <summary>
	/// The quick lookup: its option, its text under a fixed field name, and a button for RETRIEVE;LOOKUP.
	/// </summary>
	public class WebLookup : AComponent
	{
		public WebOption XWebOption;

		public WebLookup()
		{
			Name = "Txt_Quick_Lookup";
		}

		public override void OnInit(HttpContext objHttpContext)
		{
			base.OnInit(objHttpContext);
			XWebOption.OnInit(objHttpContext);
		}

		public override void Render(HtmlTextWriter objTextWriter)
		{
			objTextWriter.Write("<div class=\"lookup\">");
			XWebOption.Render(objTextWriter);
			RenderControl(objTextWriter);
			objTextWriter.Write(Button("RETRIEVE;LOOKUP", "Lookup", "") + "</div>");
		}
	}

	/// <summary>
	/// The request's status values: every value whose name starts with ZZ, and LOGON_LANG.
	/// </summary>
	public class XStatus : AComponent
	{
		internal VContexts Values = new VContexts();

		public string this[string cName]
		{
			get { return Values[cName]; }
			set { Values[cName] = value; }
		}

		public override void OnInit(HttpContext objHttpContext)
		{
			foreach (System.Collections.Specialized.NameValueCollection objValues in new[] { objHttpContext.Request.QueryString, objHttpContext.Request.Form })
			{
				foreach (string cName in objValues.AllKeys)
				{
					if (cName != null && (cName.StartsWith("ZZ") || cName == "LOGON_LANG"))
					{
						Values[cName] = objValues[cName];
					}
				}
			}
			Values["IsPostBack"] = objHttpContext.Request.HttpMethod == "POST" ? "YES" : "";
		}
	}

	/// <summary>
	/// Values by (uid, key), kept across postbacks in one hidden field per tab; renders the tabs.
	/// </summary>
	public class WebPanels : AComponent
	{
		private Dictionary<string, VContexts> _Panels = new Dictionary<string, VContexts>();

		internal void AddTab(string cUID_CODE)
		{
			_Panels[cUID_CODE] = new VContexts();
		}

		public string this[string cUID_CODE, string cKey]
		{
			get { return _Panels.ContainsKey(cUID_CODE) ? _Panels[cUID_CODE][cKey] : ""; }
			set
			{
				if (!_Panels.ContainsKey(cUID_CODE))
				{
					AddTab(cUID_CODE);
				}
				_Panels[cUID_CODE][cKey] = value;
			}
		}

		public VContexts getVContexts(string cUID_CODE, string cKey)
		{
			return Spliter.Parse(this[cUID_CODE, cKey]);
		}

		public void setValue(string cUID_CODE, string cKey, VContexts objValues)
		{
			this[cUID_CODE, cKey] = objValues.ToString();
		}

		public override void OnInit(HttpContext objHttpContext)
		{
			foreach (string cUID_CODE in new List<string>(_Panels.Keys))
			{
				_Panels[cUID_CODE] = Spliter.Parse(objHttpContext.Request["Pnl_" + cUID_CODE]);
			}
		}

		public override void Render(HtmlTextWriter objTextWriter)
		{
			objTextWriter.Write("<div class=\"tabs\">");
			foreach (KeyValuePair<string, VContexts> objPanel in _Panels)
			{
				objTextWriter.Write(Button("RETRIEVE;ACTIVETAB", objPanel.Key, "") + Input("hidden", "Pnl_" + objPanel.Key, objPanel.Value.ToString(), ""));
			}
			objTextWriter.Write("</div>");
		}
	}

	public class dbTab
	{
		public string UID_CODE { get; set; }
		public StreamContext Trans { get; set; }
		public WebPanels Panels { get; set; }

		public void Create()
		{
			Panels = new WebPanels();
			Panels.AddTab(UID_CODE);
		}
	}

	/// <summary>
	/// The form: AddObject components in Index order, one row per NEW_LINE, then AuthObject components.
	/// </summary>
	public class XForm : AComponent
	{
		private List<AComponent> _Objects = new List<AComponent>();
		private List<AComponent> _AuthObjects = new List<AComponent>();
		public string UID_CODE;
		public List<VContexts> Depends = new List<VContexts>();

		public void AddObject(AComponent objComponent)
		{
			_Objects.Add(objComponent);
		}

		public void AuthObject(AComponent objComponent)
		{
			_AuthObjects.Add(objComponent);
		}

		public void AddXDepend(List<VContexts> objDepends)
		{
			Depends.AddRange(objDepends);
		}

		private List<AComponent> Components()
		{
			List<AComponent> objComponents = new List<AComponent>(_Objects);
			objComponents.Sort((a, b) => a.Index != b.Index ? a.Index.CompareTo(b.Index) : _Objects.IndexOf(a).CompareTo(_Objects.IndexOf(b)));
			objComponents.AddRange(_AuthObjects);
			return objComponents;
		}

		public override void OnInit(HttpContext objHttpContext)
		{
			foreach (AComponent objComponent in Components())
			{
				objComponent.OnInit(objHttpContext);
			}
		}

		public override void Render(HtmlTextWriter objTextWriter)
		{
			objTextWriter.Write("<table class=\"form\"><tr>");
			bool bEmpty = true;
			foreach (AComponent objComponent in Components())
			{
				if (objComponent.STATUS_CODE == "HIDDEN")
				{
					objComponent.Render(objTextWriter);
					continue;
				}
				if (objComponent.NEW_LINE && !bEmpty)
				{
					objTextWriter.Write("</tr><tr>");
				}
				objTextWriter.Write("<th>" + Encode(objComponent.Caption) + (objComponent.Compulsory ? " *" : "") + "</th><td>");
				objComponent.Render(objTextWriter);
				objTextWriter.Write("</td>");
				bEmpty = false;
			}
			objTextWriter.Write("</tr></table>");
		}
	}

	/// <summary>
	/// Toolbar buttons: each sends its EVENT_ARGS as ZZEventArgs.
	/// </summary>
	public class WebBTNS : AComponent
	{
		internal List<VContexts> Buttons = new List<VContexts>();

		public override void Render(HtmlTextWriter objTextWriter)
		{
			objTextWriter.Write("<div class=\"toolbar\">");
			foreach (VContexts objButton in Buttons)
			{
				objTextWriter.Write(Button(objButton["EVENT_ARGS"], objButton["CAPTION"], ""));
			}
			objTextWriter.Write("</div>");
		}
	}

	/// <summary>
	/// Buttons from table ZZBUTTON for the ';'-separated BTNS_CODE list (and class, when given); a button
	/// with a DATA_STATUS_CODE shows only while the entity has it. BTNS is null when there are none.
	/// </summary>
	public class ZZBTNS
	{
		public string BTNS_CODE { get; set; }
		public string UID_CODE { get; set; }
		public string BTN_CLASS_CODE { get; set; }
		public StreamContext Trans { get; set; }
		public string DATA_STATUS_CODE { get; set; }
		public string VIEW_STAGEU_CODE { get; set; }
		public WebBTNS BTNS { get; set; }

		public void Process()
		{
			WebBTNS objBTNS = new WebBTNS();
			foreach (string cBTNS_CODE in BTNS_CODE.Split(';'))
			{
				foreach (VContexts objRow in Trans.Select("SELECT * FROM ZZBUTTON WHERE BTNS_CODE = @p0 ORDER BY ORDINAL", cBTNS_CODE))
				{
					if ((string.IsNullOrEmpty(BTN_CLASS_CODE) || objRow["BTN_CLASS_CODE"] == BTN_CLASS_CODE)
						&& (objRow["DATA_STATUS_CODE"] == "" || objRow["DATA_STATUS_CODE"] == DATA_STATUS_CODE))
					{
						objBTNS.Buttons.Add(objRow);
					}
				}
			}
			BTNS = objBTNS.Buttons.Count > 0 ? objBTNS : null;
		}
	}

	public class dbToolbar : ZZBTNS
	{
		public WebBTNS XWebBTNS
		{
			get { return BTNS ?? new WebBTNS(); }
		}
	}

	/// <summary>
	/// The record list: the USQL_CODE query with its where clauses, PageSize rows, each with its PK_DATA.
	/// The row equal to Pointer_Value is marked; each row's pick posts RETRIEVE;PICKUP with its PK_DATA.
	/// </summary>
	public class WebCellsPanel : AComponent
	{
		private List<string[]> _Where = new List<string[]>();
		private Wxf _Wxf = new Wxf();
		public string ZZMUKI_EDITION, UID_CODE, USQL_CODE, ZZEventArgs, Pointer_Value;
		public bool IsRender, WxfLook_Up;
		public int PageSize;
		public VContexts VIEW_STATUS = new VContexts();

		public void AddXWhereClause(string cKind, string cColumns, string cValue)
		{
			_Where.Add(new string[] { cKind, cColumns, cValue });
		}

		public override void Process()
		{
			ZZSQLStatement objGetData = new ZZSQLStatement();
			objGetData.Trans = Trans;
			objGetData.UID_CODE = UID_CODE;
			objGetData.ZZLiveBlock = ZZLiveBlock;
			objGetData.Restrict = PageSize;
			objGetData.Process(USQL_CODE);
			foreach (string[] cWhere in _Where)
			{
				objGetData.oZZQLite.AddXWhereClause(cWhere[0], cWhere[1], cWhere[2]);
			}
			objGetData.oZZQLite.Make();
			QueryRows objRows = new QueryRows(Trans);
			objRows.CommandText = objGetData.oZZQLite.SQLStatement;
			objRows.Top = PageSize;
			objRows.Open();
			_Wxf.XDeclareStart();
			foreach (AttributeMapping objMapping in objGetData.oZZQLite.AttributeMappings)
			{
				_Wxf.XDeclare(objMapping);
			}
			_Wxf.XDeclareFinal();
			ZZCOLUMN objKEY = new ZZCOLUMN();
			objKEY.Trans = Trans;
			for (; !objRows.EOF; objRows.MoveNext())
			{
				List<string> objKeys = new List<string>();
				_Wxf.AddNew();
				for (int j = 0; j < _Wxf.Columns.Count; j++)
				{
					AttributeMapping objMapping = _Wxf.Columns[j];
					_Wxf[objMapping.Name] = objRows[j];
					objKEY.getDefault(objMapping.TableName, objMapping.ColumnName);
					if (objKEY.PK_COLUMN_BIT)
					{
						objKeys.Add(ZZGeneral.Base64Encoder(objMapping.ColumnName + "=" + objRows[j]));
					}
				}
				_Wxf.PK_DATA = string.Join("|", objKeys);
				_Wxf.Update();
			}
			objRows.Close();
		}

		public override void Render(HtmlTextWriter objTextWriter)
		{
			if (!IsRender)
			{
				return;
			}
			objTextWriter.Write("<table class=\"list\"><tr><th></th>");
			foreach (AttributeMapping objMapping in _Wxf.Columns)
			{
				objTextWriter.Write("<th>" + Encode(objMapping.Name) + "</th>");
			}
			objTextWriter.Write("</tr>");
			foreach (VContexts objRow in _Wxf.Rows)
			{
				string cAction = UID_CODE + ".aspx?ZZEventArgs=" + HttpUtility.UrlEncode("RETRIEVE;PICKUP") + "&ZZEventOpts=" + HttpUtility.UrlEncode(objRow["PK_DATA"]);
				objTextWriter.Write("<tr" + (objRow["PK_DATA"] == Pointer_Value ? " class=\"pointer\"" : "") + "><td><button type=\"submit\" formaction=\"" + Encode(cAction) + "\">&gt;</button></td>");
				foreach (AttributeMapping objMapping in _Wxf.Columns)
				{
					objTextWriter.Write("<td>" + Encode(objRow[objMapping.Name]) + "</td>");
				}
				objTextWriter.Write("</tr>");
			}
			objTextWriter.Write("</table>");
		}
	}

	/// <summary>
	/// The page: status fields, tab, toolbar, lookup, the exceptions, the form and the list in one form.
	/// </summary>
	public class Window : AComponent
	{
		private AComponent _Panels, _LookUp, _WebForm, _WxfPanel, _ToolBar;
		public XStatus WindowsStatus;
		public string UID_CODE, Template;
		public List<LogisticException> Exceptions;

		public void AddPanels(AComponent objComponent) { _Panels = objComponent; }
		public void AddLookUp(AComponent objComponent) { _LookUp = objComponent; }
		public void AddWebForm(AComponent objComponent) { _WebForm = objComponent; }
		public void AddWxfPanel(AComponent objComponent) { _WxfPanel = objComponent; }
		public void AddToolBar(AComponent objComponent) { _ToolBar = objComponent; }

		public override void OnInit(HttpContext objHttpContext)
		{
			foreach (AComponent objComponent in new AComponent[] { _Panels, _LookUp, _WebForm })
			{
				if (objComponent != null)
				{
					objComponent.OnInit(objHttpContext);
				}
			}
		}

		public override void Render(HtmlTextWriter objTextWriter)
		{
			objTextWriter.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + Encode(UID_CODE) + "</title></head><body>");
			objTextWriter.Write("<form method=\"post\" action=\"" + Encode(UID_CODE) + ".aspx\">");
			foreach (KeyValuePair<string, string> objValue in WindowsStatus.Values.Values)
			{
				if (objValue.Key != "ZZEventArgs" && objValue.Key != "ZZEventOpts" && objValue.Key != "IsPostBack")
				{
					objTextWriter.Write(Input("hidden", objValue.Key, objValue.Value, ""));
				}
			}
			foreach (AComponent objComponent in new AComponent[] { _Panels, _ToolBar, _LookUp })
			{
				if (objComponent != null)
				{
					objComponent.Render(objTextWriter);
				}
			}
			objTextWriter.Write("<ul class=\"exceptions\">");
			foreach (LogisticException objException in Exceptions)
			{
				objTextWriter.Write("<li>" + Encode(objException.Name) + " " + Encode(objException.Logistic) + "</li>");
			}
			objTextWriter.Write("</ul>");
			foreach (AComponent objComponent in new AComponent[] { _WebForm, _WxfPanel })
			{
				if (objComponent != null)
				{
					objComponent.Render(objTextWriter);
				}
			}
			objTextWriter.Write("</form></body></html>");
		}
	}
}
