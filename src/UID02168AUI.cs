/*
 * Handles page events for the ITEMTPM item-type records. UID02168AUI passes the view's UID02168AE
 * entity to the UID02168AM model for retrieve, default, add, update, delete or user-defined
 * actions, then copies the result back to the view. OnInit must run first, because it gives the
 * action its DbName and event arguments from the view. Process then opens a writeable
 * StreamContext, shares it with the model and runs the inherited Process; on any exception it
 * rolls back, and it closes the context in finally. Handlers commit only when the returned entity
 * has no exceptions, and the view's exception list is always replaced with the entity's list.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using System.Web.UI;
using System.Web;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel 
{
	public class UID02168AUI:BaseAction 
	{
		#region Fields
		/// <summary>
		/// Tag passed to every ZZTrace call in this class, so its debug and error lines can be
		/// traced to this action.
		/// </summary>
		private	const string ZFILE_NAME = "UID02168AC";
		private const string IXLELIN_EDITION = "MIN";
		
		/// <summary>
		/// Event arguments kept as a field, so UDEF_CODE, Events and Data entries set by one
		/// handler stay set for later calls on the same instance.
		/// </summary>
		private XEventArgs _XEventArgs = new XEventArgs();
		private UID02168AM _UID02168AM = new UID02168AM();
		private WebLookup objWebLookup = new WebLookup();
		private WebOption objWebOption = new WebOption();
		private WebCellsPanel oWebWxfPanel = new WebCellsPanel();
		private ZZCaptions		_Captions = new ZZCaptions();
		private UID02168AV _UID02168AV = new UID02168AV();
		
		#endregion Fields
		#region Constructors
		public UID02168AUI()
		{
		  
		}
		#endregion Constructors
		#region Override Method
		/// <summary>
		/// Prepares lookup, pickup or tab state according to cDefined_Code, then always calls the
		/// model's Retrieves. Any other code, such as "NEXT" from OnDelete, goes straight to
		/// Retrieves with the current view entity.
		/// </summary>
		public override void OnRetrieve(string cDefined_Code)
		{
			
			_XEventArgs.UDEF_CODE = cDefined_Code;
			
			UID02168AE oDataEntity = _UID02168AV.Entity;
			
			// LOOKUP has three paths, chosen by ZZWebOption. Each path sends the lookup text and a
			// column spec to the model and saves both in the "UID02168A" panel state so that
			// ACTIVETAB can restore them later.
			if (cDefined_Code == "LOOKUP")
			{
				if (_UID02168AV.ZZWebOption != "")
				{
					// Path 1 treats ZZWebOption as one column name and passes it through
					// unchanged.
					if (_UID02168AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN") //Path 1
					{
						_XEventArgs.Data["LOOKUP_DATA"]=_UID02168AV.ZZLookup;
						_XEventArgs.Data["LOOKUP_COLUMN_NAME"]=_UID02168AV.ZZWebOption;
								
						_UID02168AV.ZZPanels["UID02168A","lookup"]=_UID02168AV.ZZLookup;
						_UID02168AV.ZZPanels["UID02168A","column"]=_UID02168AV.ZZWebOption;
					}
					else //Path 2
					{
						// Builds the string ";ITEMTPM.ITEMTP_CODE;ITEMTPM.ITEMTP_NAME01", with a
						// leading ';' before each column, so the model searches the lookup text
						// across both columns.
						string l_cQuery="";
						
						l_cQuery += ";ITEMTPM.ITEMTP_CODE" ;
						
						l_cQuery += ";ITEMTPM.ITEMTP_NAME01" ;
						
						_XEventArgs.Data["LOOKUP_DATA"]=_UID02168AV.ZZLookup;
						_XEventArgs.Data["LOOKUP_COLUMN_NAME"]=l_cQuery;
						
						_UID02168AV.ZZPanels["UID02168A","lookup"]=_UID02168AV.ZZLookup;
						// The panel stores the marker instead of the built column list, so after
						// ACTIVETAB restores it, the next LOOKUP rebuilds path 2.
						_UID02168AV.ZZPanels["UID02168A","column"]="ZZLOOKUP_ANY_COLUMN";
						
						
					}
				}
				else //Path 3
				{
					// The event gets the bare name ITEMTP_CODE, but the panel stores
					// "ITEMTPM.ITEMTP_CODE". After ACTIVETAB restores that value, the next LOOKUP
					// takes path 1 with the qualified name.
					_XEventArgs.Data["LOOKUP_DATA"]=_UID02168AV.ZZLookup;
					_XEventArgs.Data["LOOKUP_COLUMN_NAME"]="ITEMTP_CODE";
					
					_UID02168AV.ZZPanels["UID02168A","lookup"]=_UID02168AV.ZZLookup;
					_UID02168AV.ZZPanels["UID02168A","column"]="ITEMTPM.ITEMTP_CODE";
					
				}
				
			}
			else if (cDefined_Code == "PICKUP")
			{
				
				// PICKUP parses ZZEventOpts as '|'-separated pairs, with '=' between key and value
				// and Base64 decoding turned on. Only the ITEMTP_CODE entry is copied into the
				// entity before the retrieve.
				Spliter l_Spliter=new Spliter(_UID02168AV.ZZEventOpts);
				l_Spliter.Separator='|';
				l_Spliter.Separatorb='=';
				l_Spliter.DecodeBase64=true;
				l_Spliter.Split();
				
				oDataEntity.ITEMTP_CODE = l_Spliter["ITEMTP_CODE"];
			}
			else if (cDefined_Code == "ACTIVETAB") 
			{
				// ACTIVETAB restores the lookup text, column, stage, view status and item code
				// saved under the "UID02168A" panel key.
				_UID02168AV.ZZLookup=_UID02168AV.ZZPanels["UID02168A","lookup"];
				_UID02168AV.ZZWebOption=_UID02168AV.ZZPanels["UID02168A","column"];
			    
				_UID02168AV.ZZEventStage=_UID02168AV.ZZPanels["UID02168A","stage"];
				
				oWebWxfPanel.VIEW_STATUS=_UID02168AV.ZZPanels.getVContexts("UID02168A","view_status");
				
				oDataEntity.ITEMTP_CODE = _UID02168AV.ZZPanels["UID02168A","XITEMTP_CODE"];
			}
		
			
			ZZTrace.Debug (ZFILE_NAME,"...123456...DATA_STATUS_CODE1 "); 
			// The model receives both the event arguments and the entity. Its result reaches the
			// view only when DATA_STATUS_CODE is "Verified".
			UID02168AE oUID02168ADataEntity = _UID02168AM.Retrieves(_XEventArgs, oDataEntity);
			
			ZZTrace.Debug (ZFILE_NAME,"...123456...DATA_STATUS_CODE2 "+ oUID02168ADataEntity.DATA_STATUS_CODE);
			foreach (LogisticException l_LE in oUID02168ADataEntity.Exceptions)
			{
				ZZTrace.Debug (ZFILE_NAME,"...123456...Exceptions "+l_LE.Name + " - " +l_LE.Logistic +" - "+l_LE.Refx); 
			}
			ZZTrace.Debug (ZFILE_NAME,"...123456...Count "+oUID02168ADataEntity.Exceptions.Count); 
			
			ZZTrace.Debug (ZFILE_NAME,oUID02168ADataEntity.ITEMTP_CODE); 
			
			if (cDefined_Code == "LOOKUP")
			{
				if (oUID02168ADataEntity.DATA_STATUS_CODE == "Verified")
				{
			
					_UID02168AV.Entity = oUID02168ADataEntity;
					_UID02168AV.ZZVIEW_STATUS_CODE = _UID02168AV.ZZEventStatus;
					_UID02168AV.ZZVIEW_STAGEU_CODE = _UID02168AV.ZZEventStage;
				
				}
			}
			
			else
			{
				if (oUID02168ADataEntity.DATA_STATUS_CODE == "Verified")
				{
					_UID02168AV.Entity = oUID02168ADataEntity;
					_UID02168AV.ZZVIEW_STATUS_CODE = _UID02168AV.ZZEventStatus;
					_UID02168AV.ZZVIEW_STAGEU_CODE = _UID02168AV.ZZEventStage;
				
				}
				
			}
				// Runs whether or not the result was verified, so the view shows the model's
				// exceptions even when it keeps the old entity.
				_UID02168AV.Exceptions=oUID02168ADataEntity.Exceptions;
			
		
		}

		/// <summary>
		/// Asks the model to fill default values. The transaction is committed and the view updated
		/// only when no exception came back.
		/// </summary>
		public override void OnDefault()
		{
			UID02168AE oUID02168ADataEntity = _UID02168AM.Default (_UID02168AV.Entity);
			
			
			if (oUID02168ADataEntity.Exceptions.Count == 0)
			{ 
				Trans.Commit();	
				_UID02168AV.Entity = oUID02168ADataEntity;
				_UID02168AV.ZZVIEW_STATUS_CODE = _UID02168AV.ZZEventStatus;
				_UID02168AV.ZZVIEW_STAGEU_CODE = _UID02168AV.ZZEventStage;
			}
			
				_UID02168AV.Exceptions=oUID02168ADataEntity.Exceptions;
				
		
		}

		/// <summary>
		/// Sends the view entity to the model's Update. On zero exceptions it commits the shared
		/// transaction before the view takes the returned entity.
		/// </summary>
		public override void OnUpdate()
		{
			
			
			UID02168AE oUID02168ADataEntity = _UID02168AM.Update (_UID02168AV.Entity);
			ZZTrace.Debug (ZFILE_NAME,"...123456...DATA_STATUS_CODE2 "+ oUID02168ADataEntity.DATA_STATUS_CODE);
			foreach (LogisticException l_LE in oUID02168ADataEntity.Exceptions)
			{
				ZZTrace.Debug (ZFILE_NAME,"...123456...Exceptions "+l_LE.Name + " - " +l_LE.Logistic +" - "+l_LE.Refx); 
			}
			ZZTrace.Debug (ZFILE_NAME,"...123456...Count "+oUID02168ADataEntity.Exceptions.Count); 
			if (oUID02168ADataEntity.Exceptions.Count == 0)
			{ 
				Trans.Commit();
				_UID02168AV.Entity = oUID02168ADataEntity;
				_UID02168AV.ZZVIEW_STATUS_CODE = _UID02168AV.ZZEventStatus;
				_UID02168AV.ZZVIEW_STAGEU_CODE = _UID02168AV.ZZEventStage;
			}
			
				_UID02168AV.Exceptions=oUID02168ADataEntity.Exceptions;
			
		}

		/// <summary>
		/// Same flow as OnUpdate, but through the model's AddNew.
		/// </summary>
		public override void OnAddNew()
		{
		
			UID02168AE oUID02168ADataEntity = _UID02168AM.AddNew (_UID02168AV.Entity);
			
			
			
			ZZTrace.Debug (ZFILE_NAME,"...123456...DATA_STATUS_CODE2 "+ oUID02168ADataEntity.DATA_STATUS_CODE);
			foreach (LogisticException l_LE in oUID02168ADataEntity.Exceptions)
			{
				ZZTrace.Debug (ZFILE_NAME,"...123456...Exceptions "+l_LE.Name + " - " +l_LE.Logistic +" - "+l_LE.Refx); 
			}
			ZZTrace.Debug (ZFILE_NAME,"...123456...Count "+oUID02168ADataEntity.Exceptions.Count); 
			
			
			if (oUID02168ADataEntity.Exceptions.Count == 0)
			{ 
				Trans.Commit();
				_UID02168AV.Entity = oUID02168ADataEntity;
				_UID02168AV.ZZVIEW_STATUS_CODE = _UID02168AV.ZZEventStatus;
				_UID02168AV.ZZVIEW_STAGEU_CODE = _UID02168AV.ZZEventStage;
			
			}
			
				_UID02168AV.Exceptions=oUID02168ADataEntity.Exceptions;
			
		}

		/// <summary>
		/// Deletes the view's current entity. After a clean commit it reloads through
		/// OnRetrieve("NEXT"), which uses _XEventArgs with UDEF_CODE set to "NEXT" and any Data
		/// entries left from an earlier LOOKUP.
		/// </summary>
		public override void OnDelete()
		{
			
			
			UID02168AE oUID02168ADataEntity = _UID02168AM.Delete(_UID02168AV.Entity);
			
			if (oUID02168ADataEntity.Exceptions.Count == 0)
			{ 
				Trans.Commit();
				OnRetrieve("NEXT");
				_UID02168AV.ZZVIEW_STATUS_CODE = _UID02168AV.ZZEventStatus;
				_UID02168AV.ZZVIEW_STAGEU_CODE = _UID02168AV.ZZEventStage;
			
			}
			
				// Replaces the exception list that OnRetrieve("NEXT") set with the delete result's
				// list.
				_UID02168AV.Exceptions=oUID02168ADataEntity.Exceptions;
				 
			
			
		}

		/// <summary>
		/// Forwards a named action to the model's UserDefine. This method calls no Commit itself,
		/// unlike the add, update, delete and default handlers.
		/// </summary>
		public override void OnUserDef(string cAction_Code, string cDefined_Code)
		{
			
			
			_XEventArgs.UDEF_CODE = cDefined_Code;
		  	_XEventArgs.Events =  cAction_Code;
		  	
		  		// The model receives the view's current status code and a fixed sender name along
		  		// with the action codes.
		  		_XEventArgs.STATUS_CODE = _UID02168AV.ZZVIEW_STATUS_CODE;
			  _XEventArgs.Sender="UID02168A";
			UID02168AE oUID02168ADataEntity = _UID02168AM.UserDefine(_XEventArgs, _UID02168AV.Entity);
			
			
			
			if (oUID02168ADataEntity.Exceptions.Count == 0)
			{ 
				
				_UID02168AV.Entity = oUID02168ADataEntity;
				_UID02168AV.ZZVIEW_STATUS_CODE = _UID02168AV.ZZEventStatus;
				_UID02168AV.ZZVIEW_STAGEU_CODE = _UID02168AV.ZZEventStage;
				
				ZZTrace.Debug(ZFILE_NAME,cAction_Code + "," + cDefined_Code);
			
			}
			
				_UID02168AV.Exceptions=oUID02168ADataEntity.Exceptions;
			
		
		}
		
		/// <summary>
		/// Must run after OnInit, because DbName comes from the view there. The model is given the
		/// same Trans, so the Commit calls in the handlers cover the model's writes.
		/// </summary>
		public override void Process()
		{
			
			try
			{
				Trans = new StreamContext(DbName);
				Trans.Writeable = true;
				_UID02168AM.Trans = Trans;
				_UID02168AM.ZZLiveBlock = _UID02168AV.ZZLiveBlock;
				_UID02168AM.Initialize();
				
				base.Process();
					
				ZZTrace.Debug(ZFILE_NAME,"Process");
			}
			catch (LogisticException x)
            {
                // Only LogisticException is added to the view's list for display; other exceptions
                // are only traced.
                _UID02168AV.Exceptions.Add(x);
                    
                
                ZZTrace.Error(ZFILE_NAME,x);
                
                try
                {
                    // A failing rollback is traced, so it does not hide the original error.
                    Trans.RollBack();
                    
                }
                catch (Exception tx)
                {
                    ZZTrace.Error(ZFILE_NAME,tx);
                }
            }
            catch (Exception x)
            {
                ZZTrace.Error(ZFILE_NAME,x);
                
                try
                {
                    Trans.RollBack();
                    
                }
                catch (Exception) {}
            }
            finally
            {
            	
                
                // Runs on success and on failure, so the context opened at the start of Process is
                // closed.
                Trans.Close();
                
                ZZTrace.Debug(ZFILE_NAME,"Finally");
			}
        }
        
        /// <summary>
        /// The view must be initialised from the HttpContext before DbName, the event arguments,
        /// the status and the logon id are read from it. setValue runs last.
        /// </summary>
        public override void OnInit(System.Web.HttpContext objHttpContext)
		{
			_UID02168AV.OnInit(objHttpContext);
			
			DbName=_UID02168AV.DbName;
			
			ZZEventArgs = _UID02168AV.ZZEventArgs;
			
			ZZVIEW_STATUS_CODE = _UID02168AV.ZZVIEW_STATUS_CODE;
			
			
			_UID02168AM.ZZLOGON_ID = _UID02168AV.ZZLOGON_ID;
			
			_UID02168AV.setValue();
 
		}
		
		/// <summary>
		/// getValue runs before Render, so the view reads its values before writing HTML.
		/// </summary>
		public override void Render(HtmlTextWriter objTextWriter)
		{
			_UID02168AV.getValue();
			
			_UID02168AV.Render(objTextWriter);
		}
		#endregion Override Method
	}

	/// <summary>
	/// Entity for one ITEMTPM row, with code and name columns plus status, security and audit
	/// fields passed between the action, model and view.
	/// </summary>
	public class UID02168AE : EntityObject 
	{
		#region Fields
		private string		_ITEMTP_CODE =  "";
		private string		_ITEMTP_NAME01 =  "";
		
		/// <summary>
		/// Starts empty. Every handler treats Count == 0 as success.
		/// </summary>
		public List<LogisticException> Exceptions = new List<LogisticException>();
		
		private string _DATA_ATVT_CODE="";
		/// <summary>
		/// Starts as "Unproven". OnRetrieve accepts a result only if the model has set this to
		/// "Verified".
		/// </summary>
		private string _DATA_STATUS_CODE="Unproven";
		private string _ATVT_CODE="";
		private string _P_DATA="";
		private Wxf _Wxf=new Wxf();
		
		private string	_USECURITY_CODE1="";
		private string	_USECURITY_CODE2="";
		private string	_USECURITY_CODE3="";
		private string	_USECURITY_CODE4="";
		private string	_USECURITY_CODE5="";
		private string	_USECURITY_CODE6="";
		
		/// <summary>
		/// Starts at 50 unless it is set.
		/// </summary>
		private int	_USECURITY_RIGHT=50;
		
		private string _UZADD_DATE="";
		private string _UZADD_USER="";
		private string _UZCHG_DATE="";
		private string _UZCHG_USER="";
		
		#endregion Fields
		#region Properties
		/// <summary>
		/// AttributeMapping ties this property to the ITEMTP_CODE column of the ITEMTPM table.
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
		
		public string DATA_STATUS_CODE
		{
			get { return _DATA_STATUS_CODE; }
			set { _DATA_STATUS_CODE = value; }
		}
		
		public string DATA_ATVT_CODE
		{
			get { return _DATA_ATVT_CODE; }
			set { _DATA_ATVT_CODE = value; }
		}
		
		public string ATVT_CODE
		{
			get { return _ATVT_CODE; }
			set { _ATVT_CODE = value; }
		    
		}
		
		public string P_DATA
		{
			get { return _P_DATA; }
			set { _P_DATA = value; }
		    
		}    
		
		public Wxf Wxf
		{
			get { return _Wxf; }
			set { _Wxf = value; }
		    
		}  
			
		/// <summary>
		/// Read-only key: the Base64 encoding of "ITEMTP_CODE=" plus the code. For example, code
		/// "A1" encodes the text "ITEMTP_CODE=A1", and an empty code encodes just "ITEMTP_CODE=".
		/// </summary>
		public string PK_DATA
		{ 
			get {return ZZGeneral.Base64Encoder("ITEMTP_CODE="+ITEMTP_CODE);}
		}

        public string USECURITY_CODE1
        {
            get { return _USECURITY_CODE1; }
            set { _USECURITY_CODE1 = value; }
        }

        public string USECURITY_CODE2
        {
            get { return _USECURITY_CODE2; }
            set { _USECURITY_CODE2 = value; }
        }

        public string USECURITY_CODE3
        {
            get { return _USECURITY_CODE3; }
            set { _USECURITY_CODE3 = value; }
        }

        public string USECURITY_CODE4
        {
            get { return _USECURITY_CODE4; }
            set { _USECURITY_CODE4 = value; }
        }

        public string USECURITY_CODE5
        {
            get { return _USECURITY_CODE5; }
            set { _USECURITY_CODE5 = value; }
        }

        public string USECURITY_CODE6
        {
            get { return _USECURITY_CODE6; }
            set { _USECURITY_CODE6 = value; }
        }

        public Int32 USECURITY_RIGHT
        {
            get { return _USECURITY_RIGHT; }
            set { _USECURITY_RIGHT = value; }
        }

        public string UZADD_DATE
        {
            get { return _UZADD_DATE; }
            set { _UZADD_DATE = value; }
        }

        public string UZADD_USER
        {
            get { return _UZADD_USER; }
            set { _UZADD_USER = value; }
        }

        public string UZCHG_DATE
        {
            get { return _UZCHG_DATE; }
            set { _UZCHG_DATE = value; }
        }

        public string UZCHG_USER
        {
            get { return _UZCHG_USER; }
            set { _UZCHG_USER = value; }
        }
        
  		
		#endregion Properties
	}
	
}
