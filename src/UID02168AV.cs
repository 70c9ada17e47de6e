/*
 * Builds and renders a web screen for ITEMTPM rows, made of a form, a quick-lookup filter and a
 * paged list. OnInit reads shared status and live-block values and opens one StreamContext that
 * every helper and Render share. It then assembles the window from tab panels, the lookup, the
 * form and the list panel; the form holds two fixed fields, configurable extra fields and
 * permission-gated audit captions. setValue copies form text into the entity, and getValue copies
 * the entity back into the controls and panels. Render adds the toolbar, turns the lookup option
 * and text into a list filter, processes the list and writes the window.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.Framework;

using Ixlelin.Framework.UI;
namespace Ixlelin.UserPanel
{
/// <summary>
/// Holds the screen's controls as fields, while naming and sizing them happens in OnInit, so
/// setValue, getValue and Render act on controls that OnInit has configured.
/// </summary>
public class UID02168AV  
{
/// <summary>
/// Tag passed to ZZTrace in OnInit and Render.
/// </summary>
const string ZFILE_NAME = "UID02168AV";
/// <summary>
/// Edition code handed to the list panel's ZZMUKI_EDITION in OnInit.
/// </summary>
const string IXLELIN_EDITION = "MIN";
private XForm oXForm;
private WebPanels objWebPanels = new WebPanels();
private XEventArgs objXEventArgs = new XEventArgs();
private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
/// <summary>
/// Stays null until OnInit creates it, and Render passes it to the toolbar, the buttons, the list
/// panel and the window.
/// </summary>
private StreamContext Trans;
/// <summary>
/// Keyed status values: OnInit reads the event and view codes from it, setValue checks its
/// IsPostBack entry, and Render writes the view codes back and hands it to the window.
/// </summary>
private XStatus _STATUS_DATA = new XStatus();
private WebLookup _WebLookup = new WebLookup();
private WebOption _WebOption = new WebOption();
private Window oWindow  = new Window();
private WebBTNS objWebBTNS  = new WebBTNS();
private WebCellsPanel _WebCellsPanel  = new WebCellsPanel();
private WebTextBox objITEMTPM_ITEMTP_CODE  = new WebTextBox();
private WebTextBox objITEMTPM_ITEMTP_NAME01  = new WebTextBox();
/// <summary>
/// Captions 1 to 6, the right, the stage and the audit dates and users are added to the form only
/// when the user has SECURITY_CODE access; getValue sets their text either way.
/// </summary>
private WebCaption objITEMTPM_USECURITY_CODE1  = new WebCaption();
private WebCaption objITEMTPM_USECURITY_CODE2  = new WebCaption();
private WebCaption objITEMTPM_USECURITY_CODE3  = new WebCaption();
private WebCaption objITEMTPM_USECURITY_CODE4  = new WebCaption();
private WebCaption objITEMTPM_USECURITY_CODE5  = new WebCaption();
private WebCaption objITEMTPM_USECURITY_CODE6  = new WebCaption();
private WebCaption objITEMTPM_UZADD_DATE  = new WebCaption();
private WebCaption objITEMTPM_UZADD_USER  = new WebCaption();
private WebCaption objITEMTPM_UZCHG_DATE  = new WebCaption();
private WebCaption objITEMTPM_UZCHG_USER  = new WebCaption();
private WebCaption objITEMTPM_USECURITY_RIGHT  = new WebCaption();
private WebCaption objITEMTPM_USTAGE_CODE  = new WebCaption();
private WebHideBox objDATA_VFS_UXDIR_CODE  = new WebHideBox();
/// <summary>
/// Added to the form whatever the permission result, with its text fixed to the screen code.
/// </summary>
private WebCaption objITEMTPM_XUID_CODE  = new WebCaption();
/// <summary>
/// Collects the controls built from ZZCDF records, in the order they are processed.
/// </summary>
private List<AComponent> _ZZCDFElect = new List<AComponent>();
public List<LogisticException> Exceptions = new List<LogisticException>();
private string _ATVT_CODE ="";
private string UID_CODE = "UID02168A";
private string _DbName = "";
/// <summary>
/// Starts as NONE; Render gives the toolbar and buttons the entity's DATA_STATUS_CODE, not this
/// value.
/// </summary>
private string _DATA_STATUS_CODE = "NONE"; 
private string _LOGON_LANG ="";
private string _ZZLiveBlock ="";
private string _ZZEventOpts="";
private string _ZZVIEW_STATUS_CODE="";
private string _ZZVIEW_STAGEU_CODE="";	
private string _ZZEventStatus="";
private string _ZZEventStage="";
private string _ZZEventArgs="";	
private string _ZZLOGON_ID="";

private XConvert _Convert  = new XConvert();
private ZZCaptions _Captions = new ZZCaptions();
private UID02168AE _UID02168AEntity = new UID02168AE();
/// <summary>
/// setValue From Text Box To Class Object 
/// </summary>
public void setValue()
{

// The code is taken from its text box first; when the IsPostBack status entry is empty, a
// non-empty lnk_ITEMTPM_ITEMTP_CODE request value replaces it, and once IsPostBack is set the
// typed text is kept.
_UID02168AEntity.ITEMTP_CODE =  _Convert.ToString(objITEMTPM_ITEMTP_CODE.Text);
if (_STATUS_DATA["IsPostBack"] == "") {
   if (ZZGeneral.XRequest("lnk_ITEMTPM_ITEMTP_CODE") != "") {
      _UID02168AEntity.ITEMTP_CODE = ZZGeneral.XRequest("lnk_ITEMTPM_ITEMTP_CODE");
   }
}
// The name comes only from its text box, with no request override.
_UID02168AEntity.ITEMTP_NAME01 =  _Convert.ToString(objITEMTPM_ITEMTP_NAME01.Text);


}


/// <summary>
/// Text Box From getValue Class Object 
/// </summary>
public void getValue()
{

// Besides filling the text box, the code is published into the UID02168A panel under XITEMTP_CODE;
// after OnInit these are the panels taken from dbTab.
objWebPanels["UID02168A",  "XITEMTP_CODE"] = _Convert.ToString(_UID02168AEntity.ITEMTP_CODE);

objITEMTPM_ITEMTP_CODE.Text = _Convert.ToString(_UID02168AEntity.ITEMTP_CODE);

objITEMTPM_ITEMTP_NAME01.Text = _Convert.ToString(_UID02168AEntity.ITEMTP_NAME01);

// The following values are copied as they stand, without _Convert.
objITEMTPM_USECURITY_CODE1.Text = _UID02168AEntity.USECURITY_CODE1;
objITEMTPM_USECURITY_CODE2.Text = _UID02168AEntity.USECURITY_CODE2;
objITEMTPM_USECURITY_CODE3.Text = _UID02168AEntity.USECURITY_CODE3;
objITEMTPM_USECURITY_CODE4.Text = _UID02168AEntity.USECURITY_CODE4;
objITEMTPM_USECURITY_CODE5.Text = _UID02168AEntity.USECURITY_CODE5;
objITEMTPM_USECURITY_CODE6.Text = _UID02168AEntity.USECURITY_CODE6;
objITEMTPM_USECURITY_RIGHT.Text = _UID02168AEntity.USECURITY_RIGHT.ToString();
objITEMTPM_UZADD_DATE.Text = _UID02168AEntity.UZADD_DATE;
objITEMTPM_UZADD_USER.Text = _UID02168AEntity.UZADD_USER;
objITEMTPM_UZCHG_DATE.Text = _UID02168AEntity.UZCHG_DATE;
objITEMTPM_UZCHG_USER.Text = _UID02168AEntity.UZCHG_USER;

}
            



/// <summary>
/// OnInit
/// </summary>
/// <param name="objHttpContext"></param>
public void OnInit(System.Web.HttpContext objHttpContext)
 {
 // The screen code and DbName are reset here, so values set through the properties before OnInit
 // are overwritten.
 UID_CODE = "UID02168A";
DbName = ZZGeneral.DbName();

((AComponent)_STATUS_DATA ).OnInit( objHttpContext) ;
// The status is initialised before any read, and the screen and list query codes are stored into
// it first.
_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
_STATUS_DATA["ZZUSQL_CODE"] = "QID02168A";

 // Copies the event and view codes into the properties; Render later reads ZZEventArgs and the
 // view codes from these properties.
 ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
 ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
 LOGON_LANG  = _STATUS_DATA["LOGON_LANG"];
 ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
 ZZEventStage = _STATUS_DATA["ZZEventStage"];
 ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
 ZZVIEW_STATUS_CODE  = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
 ZZVIEW_STAGEU_CODE  = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];

// One StreamContext per OnInit call, shared by _Convert, permissions, tabs, window, lookup,
// dependencies, custom fields and, in Render, the toolbar, buttons and list.
Trans = new StreamContext(DbName);

ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);
XLiveManagement objLiveMan = XLiveManagement.getInstance();
objLiveMan.DbName = DbName;
// The logon id, and the language when the status carries none, come from the live block named by
// ZZLiveBlock.
ZZLOGON_ID = objLiveMan[ZZLiveBlock].getValue("LOGON_ID");
if (LOGON_LANG=="")
{
  LOGON_LANG  =	objLiveMan[ZZLiveBlock].getValue("LOGON_LANG");
}
_Convert.ZZLiveBlock =ZZLiveBlock;
 _Convert.Trans = Trans;

// _Captions is recreated with DbName, and LoadCaption is called before any Caption lookup below.
_Captions = new ZZCaptions();
_Captions.DbName = DbName;
_DocsPermission.Trans = Trans;
dbTab  objTab = new dbTab();
objTab.UID_CODE = UID_CODE;
objTab.Trans = Trans;
objTab.Create();
// The panels built by dbTab replace the instance created with the field, so anything written to
// ZZPanels before OnInit is dropped.
objWebPanels = objTab.Panels;
oWindow.AddPanels((AComponent)objWebPanels);
((AComponent)oWindow).Trans = Trans;
((AComponent)oWindow).ZZLiveBlock = ZZLiveBlock;
((AComponent)oWindow).LOGON_LANG = LOGON_LANG;
ZZSetting  objSetting = new ZZSetting();
objSetting.Trans = Trans;
_Captions.LoadCaption();
///=================================================
((AComponent)_WebOption).Name ="Txt_Quick_Field";//Windows QuickField lookup Name ('QuickLookup')
((AComponent)_WebOption).STATUS_CODE ="VIEW";
((AComponent)_WebOption).VIEW_STATUS_CODE ="VIEW";

// When the ZZLOOKUP_ANY_COLUMN setting is true, an any-column entry is added before the column
// entries and the option control's status and stage are set to HIDDEN.
bool z_bZZLOOKUP_ANY_COLUMN = objSetting.getBoolean("ZZLOOKUP_ANY_COLUMN","YES"); 
 if(z_bZZLOOKUP_ANY_COLUMN)
 {
  _WebOption.Add("ZZLOOKUP_ANY_COLUMN",  _Captions.Caption(UID_CODE,"lbl_ZZLOOKUP_ANY_COLUMN"));
  ((AComponent)_WebOption).STATUS_CODE ="HIDDEN";
  ((AComponent)_WebOption).VIEW_STAGEU_CODE ="HIDDEN";
 }

 // These option keys are table-qualified column names. Render passes them into the where clause
 // only when they stand among its list columns, so they must match columns of the list query.
 _WebOption.Add("ITEMTPM.ITEMTP_CODE",  _Captions.Caption(UID_CODE,"lbl_ITEMTP_CODE"));
 _WebOption.Add("ITEMTPM.ITEMTP_NAME01",  _Captions.Caption(UID_CODE,"lbl_ITEMTP_NAME01"));

//-----------------------------------------
((AComponent)_WebLookup).UGET_CODE = "QDD02168A";
((AComponent)_WebLookup).Trans = Trans;
((AComponent)_WebLookup).DbName = DbName;
// The lookup carries the option list, and Render reads both back as the filter's search value and
// columns.
_WebLookup.XWebOption  = _WebOption ;
oWindow.AddLookUp((AComponent)_WebLookup);
///=========================================================
XDepend   objXDepend  = new XDepend();
// XDepend is set up here but processed only after every form object has been added, near the end
// of OnInit.
objXDepend.UID_CODE =UID_CODE;
objXDepend.Trans =Trans ;

// Its Process runs after the two fixed fields are on the form, so custom fields are added after
// them.
ZZCDF objZZCDF = new ZZCDF();
objZZCDF.UID_CODE = UID_CODE;
objZZCDF.Trans = Trans;
//--------------------------------------------------------------------
 oXForm = new XForm();
 oXForm.UID_CODE = UID_CODE;
((AComponent)oXForm).DbName = DbName;
((AComponent)objITEMTPM_ITEMTP_CODE).Name = "Txt_ITEMTPM_ITEMTP_CODE";
((AComponent)objITEMTPM_ITEMTP_CODE).OnBlurEvents = ""; 
((AComponent)objITEMTPM_ITEMTP_CODE).Length = 8;
((AComponent)objITEMTPM_ITEMTP_CODE).Height = 0; 
((AComponent)objITEMTPM_ITEMTP_CODE).Decimal_Point = 0;
((AComponent)objITEMTPM_ITEMTP_CODE).STATUS_CODE = "ADDNEW";
((AComponent)objITEMTPM_ITEMTP_CODE).Compulsory = true;
((AComponent)objITEMTPM_ITEMTP_CODE).Caption =  _Captions.Caption(UID_CODE,"lbl_ITEMTP_CODE");
((AComponent)objITEMTPM_ITEMTP_CODE).COLSPAN =1; 
((AComponent)objITEMTPM_ITEMTP_CODE).ROWSPAN =1;
((AComponent)objITEMTPM_ITEMTP_CODE).Index = 102000;
((AComponent)objITEMTPM_ITEMTP_CODE).NEW_LINE = true;
((AComponent)objITEMTPM_ITEMTP_CODE).NEW_CELL = true;
((AComponent)objITEMTPM_ITEMTP_CODE).LINE_REVEAL =false;
// Code field: 8 characters, compulsory, status ADDNEW; the name field below differs with 40
// characters and ADDNEW,UPDATE.
oXForm.AddObject((AComponent)objITEMTPM_ITEMTP_CODE);
((AComponent)objITEMTPM_ITEMTP_NAME01).Name = "Txt_ITEMTPM_ITEMTP_NAME01";
((AComponent)objITEMTPM_ITEMTP_NAME01).OnBlurEvents = ""; 
((AComponent)objITEMTPM_ITEMTP_NAME01).Length = 40;
((AComponent)objITEMTPM_ITEMTP_NAME01).Height = 0; 
((AComponent)objITEMTPM_ITEMTP_NAME01).Decimal_Point = 0;
((AComponent)objITEMTPM_ITEMTP_NAME01).STATUS_CODE = "ADDNEW,UPDATE";
((AComponent)objITEMTPM_ITEMTP_NAME01).Compulsory = true;
((AComponent)objITEMTPM_ITEMTP_NAME01).Caption =  _Captions.Caption(UID_CODE,"lbl_ITEMTP_NAME01");
((AComponent)objITEMTPM_ITEMTP_NAME01).COLSPAN =1; 
((AComponent)objITEMTPM_ITEMTP_NAME01).ROWSPAN =1;
((AComponent)objITEMTPM_ITEMTP_NAME01).Index = 103000;
((AComponent)objITEMTPM_ITEMTP_NAME01).NEW_LINE = true;
((AComponent)objITEMTPM_ITEMTP_NAME01).NEW_CELL = true;
((AComponent)objITEMTPM_ITEMTP_NAME01).LINE_REVEAL =false;
oXForm.AddObject((AComponent)objITEMTPM_ITEMTP_NAME01);
///======================================================
///-----------------------------------------------------
objZZCDF.Process();
// Each ZZCDF record becomes one control chosen by CDF_TP_CODE: D a date box, L a check box, N a
// float box, and any other value, empty included, a text box.
foreach(VContexts objVC in objZZCDF.ZZCDFS){ 
  AComponent  objCDFC ;
  if (objVC.getValue("CDF_TP_CODE")== "D") { objCDFC = new WebDateBox();}
  else if (objVC.getValue("CDF_TP_CODE")== "L") { objCDFC = new WebCheckBox();}
  else if (objVC.getValue("CDF_TP_CODE")== "N") { objCDFC = new WebFloatBox();}
  else  {objCDFC = new WebTextBox();}
  // Name is Txt_CDF_ followed by the record's CDF_CODE, so two records with one code give two
  // controls with one name.
  objCDFC.Name = "Txt_CDF_" + objVC.getValue("CDF_CODE");
  objCDFC.Length = objVC.getInteger("CDF_LENGTH");
  objCDFC.Height = 1; 
  objCDFC.Decimal_Point  = objVC.getInteger("DECIMAL_POINT") ;
  objCDFC.STATUS_CODE    = objVC.getValue("STATUS_CODE");
  // Compulsory is the negation of COLUMN_NULLABLE, so a non-nullable column is marked compulsory.
  objCDFC.Compulsory    = !objVC.getBoolean("COLUMN_NULLABLE") ;
  // A non-empty LABEL_ID is looked up through _Captions; without one, the record's CDF_NAME01 is
  // shown as it is.
  if (objVC.getValue("LABEL_ID") != ""){ 
      objCDFC.Caption = _Captions.Caption(UID_CODE , objVC.getValue("LABEL_ID"));
  } else {
      objCDFC.Caption = objVC.getValue("CDF_NAME01");
      }
    objCDFC.COLSPAN =1;
    objCDFC.ROWSPAN =1;
    // Index comes from ORDINAL, while the fixed fields use 102000 and 103000.
    objCDFC.Index = objVC.getInteger("ORDINAL");
    objCDFC.NEW_LINE = true;
    objCDFC.NEW_CELL = true;
    objCDFC.LINE_REVEAL =false;
    // Each control goes both to _ZZCDFElect and to the form.
    _ZZCDFElect.Add( objCDFC );                
    oXForm.AddObject( objCDFC );
}

// Checked with the logon id read from the live block; when it fails, none of the security or audit
// captions below is added.
if (_DocsPermission.AccessRight(UID_CODE,ZZLOGON_ID,"SECURITY_CODE")) { 
  ((AComponent)objITEMTPM_USECURITY_CODE1).NEW_LINE = true;
  ((AComponent)objITEMTPM_USECURITY_CODE1).Name = "Txt_ITEMTPM_USECURITY_CODE1"; 
  ((AComponent)objITEMTPM_USECURITY_CODE1).Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE1");
  // These captions go through AuthObject rather than AddObject; NEW_LINE is set true on codes 1, 3
  // and 5, the right and both dates, and false on the stage.
  oXForm.AuthObject((AComponent)objITEMTPM_USECURITY_CODE1);
  ((AComponent)objITEMTPM_USECURITY_CODE2).Name = "Txt_ITEMTPM_USECURITY_CODE2"; 
  ((AComponent)objITEMTPM_USECURITY_CODE2).Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE2");
  oXForm.AuthObject((AComponent)objITEMTPM_USECURITY_CODE2);
  ((AComponent)objITEMTPM_USECURITY_CODE3).NEW_LINE = true;
  ((AComponent)objITEMTPM_USECURITY_CODE3).Name = "Txt_ITEMTPM_USECURITY_CODE3"; 
  ((AComponent)objITEMTPM_USECURITY_CODE3).Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE3");
  oXForm.AuthObject((AComponent)objITEMTPM_USECURITY_CODE3);
  ((AComponent)objITEMTPM_USECURITY_CODE4).Name = "Txt_ITEMTPM_USECURITY_CODE4"; 
  ((AComponent)objITEMTPM_USECURITY_CODE4).Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE4");
  oXForm.AuthObject((AComponent)objITEMTPM_USECURITY_CODE4);
  ((AComponent)objITEMTPM_USECURITY_CODE5).NEW_LINE = true;
  ((AComponent)objITEMTPM_USECURITY_CODE5).Name = "Txt_ITEMTPM_USECURITY_CODE5"; 
  ((AComponent)objITEMTPM_USECURITY_CODE5).Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE5");
  oXForm.AuthObject((AComponent)objITEMTPM_USECURITY_CODE5);
  ((AComponent)objITEMTPM_USECURITY_CODE6).Name = "Txt_ITEMTPM_USECURITY_CODE6"; 
  ((AComponent)objITEMTPM_USECURITY_CODE6).Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE6");
  oXForm.AuthObject((AComponent)objITEMTPM_USECURITY_CODE6);
  ((AComponent)objITEMTPM_USECURITY_RIGHT).NEW_LINE = true;
  ((AComponent)objITEMTPM_USECURITY_RIGHT).Name = "Txt_ITEMTPM_USECURITY_RIGHT"; 
  ((AComponent)objITEMTPM_USECURITY_RIGHT).Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_RIGHT");
  oXForm.AuthObject((AComponent)objITEMTPM_USECURITY_RIGHT);
  ((AComponent)objITEMTPM_USTAGE_CODE).NEW_LINE = false;
  ((AComponent)objITEMTPM_USTAGE_CODE).Name = "Txt_ITEMTPM_USTAGE_CODE"; 
  ((AComponent)objITEMTPM_USTAGE_CODE).Caption = _Captions.Caption(UID_CODE,"lbl_USTAGE_CODE");
  oXForm.AuthObject((AComponent)objITEMTPM_USTAGE_CODE);
  ((AComponent)objITEMTPM_UZADD_DATE).NEW_LINE = true;
  ((AComponent)objITEMTPM_UZADD_DATE).Name = "Txt_ITEMTPM_UZADD_DATE"; 
  ((AComponent)objITEMTPM_UZADD_DATE).Caption = _Captions.Caption(UID_CODE,"lbl_UZADD_DATE");
  oXForm.AuthObject((AComponent)objITEMTPM_UZADD_DATE);
  ((AComponent)objITEMTPM_UZADD_USER).Name = "Txt_ITEMTPM_UZADD_USER"; 
  ((AComponent)objITEMTPM_UZADD_USER).Caption = _Captions.Caption(UID_CODE,"lbl_UZADD_USER");
  oXForm.AuthObject((AComponent)objITEMTPM_UZADD_USER);
  ((AComponent)objITEMTPM_UZCHG_DATE).NEW_LINE = true;
  ((AComponent)objITEMTPM_UZCHG_DATE).Name = "Txt_ITEMTPM_UZCHG_DATE"; 
  ((AComponent)objITEMTPM_UZCHG_DATE).Caption = _Captions.Caption(UID_CODE,"lbl_UZCHG_DATE");
  oXForm.AuthObject((AComponent)objITEMTPM_UZCHG_DATE);
  ((AComponent)objITEMTPM_UZCHG_USER).Name = "Txt_ITEMTPM_UZCHG_USER"; 
  ((AComponent)objITEMTPM_UZCHG_USER).Caption = _Captions.Caption(UID_CODE,"lbl_UZCHG_USER");
  oXForm.AuthObject((AComponent)objITEMTPM_UZCHG_USER);
}

((AComponent)objDATA_VFS_UXDIR_CODE).Name = "Txt_DATA_VFS_UXDIR_CODE"; 
((AComponent)objDATA_VFS_UXDIR_CODE).Caption = _Captions.Caption(UID_CODE,"lbl_UXDIR_CODE");

((AComponent)objDATA_VFS_UXDIR_CODE).NEW_CELL = true;
((AComponent)objDATA_VFS_UXDIR_CODE).NEW_LINE = true;
((AComponent)objDATA_VFS_UXDIR_CODE).Index = 102002;
((AComponent)objDATA_VFS_UXDIR_CODE).STATUS_CODE  = "HIDDEN";

// The hidden box has status HIDDEN and Index 102002, between the code field at 102000 and the name
// field at 103000.
oXForm.AddObject((AComponent)objDATA_VFS_UXDIR_CODE);
((AComponent)objITEMTPM_XUID_CODE).NEW_LINE = true;

((AComponent)objITEMTPM_XUID_CODE).Name = "Txt_ITEMTPM_XUID_CODE"; 
((AComponent)objITEMTPM_XUID_CODE).Caption = _Captions.Caption(UID_CODE,"lbl_XUID_CODE");
((AComponent)objITEMTPM_XUID_CODE).Text = "UID02168A";
oXForm.AuthObject((AComponent)objITEMTPM_XUID_CODE);

// Dependencies are processed and attached after every form object is added, and only then does the
// form join the window.
objXDepend.Process();
oXForm.AddXDepend(objXDepend.Depends);
oWindow.AddWebForm((AComponent)oXForm);
//==============================================================================

_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION ;
((AComponent)_WebCellsPanel).Name ="Wxf";
// The list uses the same screen code and the list query QID02168A that was also stored in status,
// with 15 rows per page.
_WebCellsPanel.UID_CODE = UID_CODE ;
_WebCellsPanel.USQL_CODE = "QID02168A" ;
((AComponent)_WebCellsPanel).STATUS_CODE = "VIEW";
_WebCellsPanel.IsRender = true ;
((AComponent)_WebCellsPanel).DbName = DbName;
_WebCellsPanel.PageSize = 15;
((AComponent)_WebCellsPanel).OnInit(objHttpContext) ;
///*********************************************************
_WebCellsPanel.WxfLook_Up = true ;

///*********************************************************
if(_WebCellsPanel.USQL_CODE  !="") {
 // USQL_CODE was set just above, so as shown the list panel is always added.
 oWindow.AddWxfPanel((AComponent)_WebCellsPanel);
}
((AComponent)oWindow).DbName = DbName;
((AComponent)oWindow).OnInit( objHttpContext) ;
//==============================================================================
}//END_OnInit

/// <summary>
/// Render
/// </summary>
/// <param name="objTextWriter"></param>
public void Render(System.Web.UI.HtmlTextWriter objTextWriter) 
{ 
 // Publishes the list panel's view status and the view stage into the UID02168A panel before the
 // toolbar is built.
 objWebPanels.setValue("UID02168A", "view_status",_WebCellsPanel.VIEW_STATUS);
 objWebPanels["UID02168A", "stage"] = ZZVIEW_STAGEU_CODE;
dbToolbar objToolbar = new dbToolbar();
objToolbar.BTNS_CODE ="BASIC;";
objToolbar.UID_CODE =UID_CODE;
objToolbar.Trans =Trans;
// Toolbar and buttons take DATA_STATUS_CODE from whatever entity Entity holds at render time.
objToolbar.DATA_STATUS_CODE = _UID02168AEntity.DATA_STATUS_CODE; 
objToolbar.Process();
// Only the toolbar's XWebBTNS reaches the window, through AddToolBar below.
objWebBTNS  = objToolbar.XWebBTNS ;

ZZBTNS objZZBTNS;
///-------------------------------------------
objZZBTNS = new ZZBTNS();
// Both ZZBTNS sets use the same Trans and entity status; the second, class PRINT, also receives
// the view stage.
objZZBTNS.BTNS_CODE ="UID02168A_FUNS;Basic_VFS";
objZZBTNS.UID_CODE=UID_CODE;
objZZBTNS.BTN_CLASS_CODE ="FUNS";
objZZBTNS.Trans=Trans;
objZZBTNS.DATA_STATUS_CODE = _UID02168AEntity.DATA_STATUS_CODE; 
objZZBTNS.Process();

if(objZZBTNS.BTNS !=null){
}
///-------------------------------------------
objZZBTNS = new ZZBTNS();
objZZBTNS.BTNS_CODE ="ADVANCE;UID02168A";
objZZBTNS.UID_CODE=UID_CODE;
objZZBTNS.BTN_CLASS_CODE ="PRINT";
objZZBTNS.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
objZZBTNS.Trans=Trans;
objZZBTNS.DATA_STATUS_CODE = _UID02168AEntity.DATA_STATUS_CODE; 
objZZBTNS.Process();

if(objZZBTNS.BTNS !=null){
}
///============================================
oWindow.AddToolBar( (AComponent) objWebBTNS );
//==================================================

  ((AComponent)objITEMTPM_USTAGE_CODE).Text = ZZVIEW_STAGEU_CODE;
 // The view codes, which may have been changed through the properties after OnInit, are written
 // back into the status the window receives below.
 _STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
 _STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;

((AComponent)oWindow).VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
((AComponent)oWindow).VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;

((AComponent)_WebCellsPanel).Trans = Trans ;
((AComponent)_WebCellsPanel).VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
((AComponent)_WebCellsPanel).VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
 _WebCellsPanel.ZZEventArgs = ZZEventArgs;
 // The list's pointer value is the entity's PK_DATA.
 _WebCellsPanel.Pointer_Value = _UID02168AEntity.PK_DATA ;
if(_WebCellsPanel.USQL_CODE  !="") {
 // A filter is added only when both the option text and the lookup text are non-empty.
 if(((AComponent)_WebOption).Text != "" && ((AComponent)_WebLookup).Text != "") {
 string  on_quickfield = "";

// on_quickfield becomes ;ITEMTPM.ITEMTP_CODE;ITEMTPM.ITEMTP_NAME01, the same columns offered as
// options in OnInit.
on_quickfield += ";ITEMTPM.ITEMTP_CODE" ;
on_quickfield += ";ITEMTPM.ITEMTP_NAME01" ;



ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + ((AComponent)_WebOption).Text);
// The option comes from the request: it reaches the where clause only when each of its columns is
// one of the list columns above. Any other option filters nothing.
bool on_offered = true;
// Example: option ITEMTPM.ITEMTP_CODE gives one piece, and ;ITEMTPM.ITEMTP_CODE; is found in
// on_quickfield plus a semicolon, so on_offered stays true; ITEMTPM.ITEMTP_CODE;X fails on X.
// Empty pieces, such as after a trailing semicolon, are skipped.
foreach (string on_column in ((AComponent)_WebOption).Text.Split(';')) {
   if (on_column != "" && (on_quickfield + ";").IndexOf(";" + on_column + ";") < 0) { on_offered = false; }
}
// A checked list containing a semicolon filters across those columns under ZZLOOKUP_ANY_COLUMN;
// the bare ZZLOOKUP_ANY_COLUMN option fails the check but has its own branch using all list
// columns; a single checked column filters with an empty first argument.
if(on_offered && ((AComponent)_WebOption).Text.IndexOf(";") >= 0){
   _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN",((AComponent)_WebOption).Text ,((AComponent)_WebLookup).Text); 
}else if(((AComponent)_WebOption).Text == "ZZLOOKUP_ANY_COLUMN") {
   _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", on_quickfield,((AComponent)_WebLookup).Text); 
} else if (on_offered) {
   _WebCellsPanel.AddXWhereClause("",((AComponent)_WebOption).Text ,((AComponent)_WebLookup).Text); 
}
}
}
((AComponent)_WebCellsPanel).Process();
// The window receives the status, screen code, an empty template, Trans and the public Exceptions
// list just before it renders.
oWindow.WindowsStatus = _STATUS_DATA;
oWindow.UID_CODE = "UID02168A";
oWindow.Template = "";
((AComponent)oWindow).Trans = Trans ;
oWindow.Exceptions = Exceptions;
((AComponent)oWindow).Render(objTextWriter) ;
    
 }

#region "Set Get properties" 
/// <summary>
/// Replacing the entity changes what getValue shows, what setValue fills, and the status and
/// pointer that Render uses.
/// </summary>
public UID02168AE Entity {
get { return this._UID02168AEntity; }
set { this._UID02168AEntity = value; }
}
/// <summary>
/// Text of the lookup component; Render uses it as the filter's search value.
/// </summary>
public string ZZLookup {  
get {return ((AComponent)_WebLookup).Text; }
set { ((AComponent)_WebLookup).Text = value; }
}
/// <summary>
/// Text of the option component: one column name, a semicolon list of names, or
/// ZZLOOKUP_ANY_COLUMN, handled as in Render.
/// </summary>
public string ZZWebOption {  
get {return ((AComponent)_WebOption).Text; }
set { ((AComponent)_WebOption).Text = value; }
}
/// <summary>
/// Replaced in OnInit by the panels that dbTab builds.
/// </summary>
public WebPanels ZZPanels { 
 get {return this.objWebPanels;}
 set { this.objWebPanels =value;}
}
/// <summary>
/// Overwritten in OnInit from ZZGeneral.DbName.
/// </summary>
public string DbName {
get {return this._DbName;}
set { this._DbName = value;} 
}
/// <summary>
/// Overwritten in OnInit from status; it names the live block that the logon id and language are
/// read from.
/// </summary>
public string ZZLiveBlock {
 get { return this._ZZLiveBlock ; }
 set { this._ZZLiveBlock = value; }
}
public string ZZLOGON_ID {
 get { return this._ZZLOGON_ID ; }
 set { this._ZZLOGON_ID = value; }
}
public string ZZEventOpts {
 get { return this._ZZEventOpts; }
 set { this._ZZEventOpts = value; }
}
public string ZZVIEW_STATUS_CODE {
 get { return this._ZZVIEW_STATUS_CODE; }
 set { this._ZZVIEW_STATUS_CODE = value; }
}
public string ZZVIEW_STAGEU_CODE {
 get { return this._ZZVIEW_STAGEU_CODE; }
 set { this._ZZVIEW_STAGEU_CODE = value; }
}
public string ZZEventStatus {
 get { return this._ZZEventStatus; }
 set { this._ZZEventStatus = value; }
}
public string ZZEventStage {
 get { return this._ZZEventStage; }
 set { this._ZZEventStage = value; }
}
public string ZZEventArgs {
 get { return this._ZZEventArgs; }
 set { this._ZZEventArgs = value; }
}

public string LOGON_LANG  {
 get { return _LOGON_LANG ; }
 set { _LOGON_LANG = value; }
}
public string ATVT_CODE {
 get { return _ATVT_CODE ; }
 set { _ATVT_CODE = value; }
}
/// <summary>
/// Render does not pass this value to the buttons, which read the entity's DATA_STATUS_CODE
/// instead.
/// </summary>
public string DATA_STATUS_CODE  {
 get { return _DATA_STATUS_CODE ; }
 set { _DATA_STATUS_CODE = value; }
}
#endregion "Set Get properties" 
}//Class
}//namespace
