/*
 * Reads and maintains records of the ITEMTPM table, keyed by ITEMTP_CODE, with the name column
 * ITEMTP_NAME01. Each public operation first checks the UID02168A document right for the logged-on
 * user. It then validates, queries or writes through base.Trans, and reports problems by adding
 * LogisticException entries to the entity's Exceptions list instead of throwing. Initialize must
 * run before any operation, because it hands the base transaction, live block and logon id to the
 * helper objects the operations use. Search fills a Wxf row set from a stored query, Retrieves
 * fetches one record for navigation, and AddNew, Update and Delete change single rows.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Dot.StreamObject;

using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;
using Ixlelin.Entity;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// Keeps its helpers as fields so Initialize can wire them once and every operation reuses
    /// them; objCondition is reassigned by Retrieves, Update and Delete, and objRetrieveEntity by
    /// Update and Delete, on each call.
    /// </summary>
    public class UID02168AM : BLogic
    {        
        /// <summary>
        /// Tag passed to ZZTrace.Debug so the trace lines written by Retrieves can be told apart.
        /// </summary>
        private const string ZFILE_NAME = "UID02168AM";
        private const string IXLELIN_EDITION = "MIN";

        private CriteriaRetrieve objRetrieveEntity;       
        private List<EntityObject> objEntityContainer;
        private Condition objCondition;
        
        /// <summary>
        /// Supplies field defaults for Default; its UID_CODE is set in the constructor and its
        /// connection values in Initialize.
        /// </summary>
        private ZZDefault objDefault = new ZZDefault();
        /// <summary>
        /// Bound to table ITEMTPM in Initialize. Its AccessCondition, UpdateCondition and
        /// DeleteCondition receive the conditions built in Retrieves, Update and Delete, and its
        /// ACCESS_AUTH supplies the security codes stamped on new rows.
        /// </summary>
        private ZZDataPermission _DataPermission = new ZZDataPermission();
        private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
        /// <summary>
        /// Read by Retrieves for the ZZOrderByAsc flag that sets the navigation direction.
        /// </summary>
        private ZZSetting _Setting = new ZZSetting();
        /// <summary>
        /// Formats the audit dates of the table entity into the strings stored on UID02168AE.
        /// </summary>
        private XConvert _Convert = new XConvert();

        public UID02168AM()
        {
            // The same code is the document id in every AccessRight check and the UID_CODE given
            // to the Search query.
            objDefault.UID_CODE = "UID02168A";
        }

        /// <summary>
        /// Copies the base transaction, live block and logon id into the helpers. These are plain
        /// assignments, so the helpers keep the values present at call time.
        /// </summary>
        public void Initialize()
        {
            objDefault.ZZLiveBlock = base.ZZLiveBlock;
            objDefault.Trans = base.Trans;
            objDefault.ZZLOGON_ID = base.ZZLOGON_ID;

            _Convert.ZZLiveBlock = base.ZZLiveBlock;
            _Convert.Trans = base.Trans;

            _DataPermission.ZZLiveBlock = base.ZZLiveBlock;
            _DataPermission.Trans = base.Trans;
            _DataPermission.TABLE_NAME = "ITEMTPM";
            _DataPermission.ZZLOGON_ID = base.ZZLOGON_ID;
            // Runs after TABLE_NAME and the logon id are set. AddNew sets TABLE_NAME and calls it
            // again before reading ACCESS_AUTH.
            _DataPermission.DataAccessRight();

            _DocsPermission.ZZLiveBlock = base.ZZLiveBlock;
            _DocsPermission.Trans = base.Trans;
            
            _Setting.ZZLOGON_ID = base.ZZLOGON_ID;
            _Setting.Trans = base.Trans;
        }
        #region Business       
        /// <summary>
        /// Trims the code in place and adds a DataMiss exception for the code and for the name when
        /// each is empty. It returns the same instance it was given, so the caller's object already
        /// carries the changes.
        /// </summary>
        public UID02168AE Verify(UID02168AE _Entity)
        {
            _Entity.ITEMTP_CODE = _Entity.ITEMTP_CODE.Trim();
            if (Util.IsNullOrEmpty(_Entity.ITEMTP_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("ITEMTP_CODE", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.ITEMTP_NAME01))
            {
                _Entity.Exceptions.Add(new LogisticException("ITEMTP_NAME01", "DataMiss", ""));
            }
                return _Entity;
        }
         //<List>
        public List<UID02168AE> Verify(List<UID02168AE> _Entitys)
        {
            // The new list holds the same entity instances as the input, each changed in place by
            // Verify; an empty input gives an empty list.
            List<UID02168AE> objContainer = new List<UID02168AE>();
            foreach (UID02168AE _Entity in _Entitys)
            {
                objContainer.Add(this.Verify(_Entity));
            }
            return objContainer;
        }
          //<Default>
        public UID02168AE Default(UID02168AE _Entity)
        {
            // Each field goes through objDefault.getDefault together with its current value, so
            // the rule for when a default replaces a value is decided there.
            _Entity.ITEMTP_CODE = objDefault.getDefault("ITEMTP_CODE", _Entity.ITEMTP_CODE);
            _Entity.ITEMTP_NAME01 = objDefault.getDefault("ITEMTP_NAME01", _Entity.ITEMTP_NAME01);
            return _Entity;
        }
          //<List>
        public List<UID02168AE> Default(List<UID02168AE> _Entitys)
        {
            // As with the Verify overload, the returned list holds the input instances, each
            // updated in place.
            List<UID02168AE> objContainer = new List<UID02168AE>();
            foreach (UID02168AE _Entity in _Entitys)
            {
                objContainer.Add(this.Default(_Entity));
            }
            return objContainer;
        }      
        //Search
        public UID02168AE Search(XEventArgs objEventArgs, UID02168AE _Entity)
        {
            // Without the ACCESS right the entity comes back with the NotAccessRight exception and
            // no Wxf assigned.
            if (!_DocsPermission.AccessRight("UID02168A", base.ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02168A", "NotAccessRight", ""));
                return _Entity;
            }

            ZZSQLStatement objGetData = new ZZSQLStatement();
            objGetData.Trans = base.Trans;
            objGetData.UID_CODE = "UID02168A";
            objGetData.ZZLiveBlock = base.ZZLiveBlock;
            // One more row than requested is fetched: with Top 50 the query is limited to 51 rows.
            objGetData.Restrict = objEventArgs.Top + 1;
            // Loads stored query QID02168A; its ZZQLite is then extended with the caller's
            // filters.
            objGetData.Process("QID02168A");

            ZZQLite objZZQLite = objGetData.oZZQLite;
            // Three filter pairs come from the event data, keys T1/V1, T2/V2 and T3/V3, all added
            // before Make produces the final SQL text.
            objZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
            objZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
            objZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
            objZZQLite.Make();
           
            QueryRows dt = new QueryRows(Trans);
            dt.CommandText = objZZQLite.SQLStatement;
            dt.Top = objGetData.Restrict;
            dt.Open();

            Wxf objWxf = new Wxf();

            // The row set's columns are declared from AttributeMappings, between XDeclareStart and
            // XDeclareFinal, before any row is added.
            objWxf.XDeclareStart();
            
            foreach (AttributeMapping objAttribute in objZZQLite.AttributeMappings)
            {               
                objWxf.XDeclare(objAttribute);
            }
            objWxf.XDeclareFinal();
            
            ZZCOLUMN objKEY = new ZZCOLUMN();
            objKEY.Trans = base.Trans;          
            string PK_DATA;
            object data;
            int j;
            // Each result row becomes one Wxf row. Values are read by position, so result column j
            // must line up with the j-th attribute mapping.
            while (!dt.EOF)
            {
                PK_DATA = "";
                objWxf.AddNew();
                j = 0;
                foreach (AttributeMapping objAttribute in objZZQLite.AttributeMappings)
                {
                    data = dt[j];
                    objWxf[objAttribute.Name] = data;
                    // Looks up metadata for each mapped column, so PK_COLUMN_BIT tells whether
                    // that column belongs to the primary key.
                    objKEY.getDefault(objAttribute.TableName, objAttribute.ColumnName);
                    if (objKEY.PK_COLUMN_BIT)
                    {
                        if (PK_DATA != "")
                        {
                            PK_DATA = PK_DATA + "|";
                        }
                        // PK_DATA joins one Base64 token per key column with '|'. For key column
                        // ITEMTP_CODE holding A1, the token encodes 'ITEMTP_CODE=A1'; a second key
                        // column would add '|' and its own token.
                        PK_DATA = PK_DATA + ZZGeneral.Base64Encoder(objAttribute.ColumnName + "=" + data);
                    }
                    j = j + 1;
                }                
                // The key string is attached to the current row before Update commits it and the
                // reader advances.
                objWxf.PK_DATA = PK_DATA;  
                objWxf.Update();
                dt.MoveNext();
            }
            dt.Close();
            _Entity.Wxf = objWxf;
           
            return _Entity;
        }   
           
        /// <summary>
        /// Finds one ITEMTPM record for the navigation mode in UDEF_CODE and copies it into the
        /// entity. Only results[0] is used, so the sort order decides which record that is.
        /// </summary>
        public UID02168AE Retrieves(XEventArgs objEventArgs, UID02168AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02168A", base.ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02168A", "NotAccessRight", ""));
                return _Entity;
            }

            //Make Criteria SCode
            CriteriaRetrieve objRetrieveEntity = new CriteriaRetrieve(typeof(ITEMTPMEntity));
            objRetrieveEntity.Top = objEventArgs.Top;
                
            objCondition = objRetrieveEntity.NewCondition();

            // The direction comes from setting ZZOrderByAsc, with YES as the fallback argument.
            // LAST and PREV sort the other way so that their first row is the record nearest the
            // far end or the current position.
            bool objAsc = _Setting.getBoolean("ZZOrderByAsc", "YES");
            switch (objEventArgs.UDEF_CODE)
            {
                case "FIRST":
                    objRetrieveEntity.OrderBy("ITEMTP_CODE", objAsc);
                    break;
                case "LAST":
                    // With codes A, B and C in ascending mode, the reversed order puts C first, so
                    // LAST returns C.
                    objRetrieveEntity.OrderBy("ITEMTP_CODE", !objAsc);
                    break;
                case "NEXT":
                    // When P_DATA is empty, the current code is the position to move past;
                    // otherwise P_DATA is. For example, in ascending mode with codes A, B and C
                    // and position B, the filter code > B returns C first.
                    if (_Entity.P_DATA == "") //One-Step
                    {
                        if (objAsc) 
                        {    
                            objCondition.GreaterThan("ITEMTP_CODE", _Entity.ITEMTP_CODE);                
                        }
                        else
                        {
                            objCondition.LessThan("ITEMTP_CODE", _Entity.ITEMTP_CODE);
                        }
                    }
                    else
                    {
                        if (objAsc) 
                        {    
                            objCondition.GreaterThan("ITEMTP_CODE", _Entity.P_DATA);                        
                        }
                        else
                        {
                            objCondition.LessThan("ITEMTP_CODE", _Entity.P_DATA);
                        }
                    }
                    objRetrieveEntity.OrderBy("ITEMTP_CODE", objAsc);
                    break;
                case "PREV":
                    if (objAsc) 
                    {    
                        // With codes A, B and C ascending and current B, the filter code < B plus
                        // descending order puts the nearest earlier code first, here A.
                        objCondition.LessThan("ITEMTP_CODE", _Entity.ITEMTP_CODE);                        
                    }
                    else
                    {  
                        objCondition.GreaterThan("ITEMTP_CODE", _Entity.ITEMTP_CODE);
                    }
                    objRetrieveEntity.OrderBy("ITEMTP_CODE", !objAsc);      
                    break;
                case "CANCEL": //Cancel
                    objRetrieveEntity.OrderBy("ITEMTP_CODE", objAsc);
                    break;
                // LOOKUP_COLUMN_NAME is a ';'-separated list of columns, and each column is given
                // an Expression with the same LOOKUP_DATA.
                case "LOOKUP":
                    Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
                    Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);
                    string LOOKUP_COLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
                    string LOOKUP_DATA = objEventArgs.Data["LOOKUP_DATA"];
                    // With 'A;B' the string becomes 'A;B;' and splits into A, B and an empty last
                    // element, and all three go through the loop.
                    LOOKUP_COLUMN_NAME = LOOKUP_COLUMN_NAME + ";";
                    char[] seperator = ";".ToCharArray();
                    string[] lookupDatas = LOOKUP_COLUMN_NAME.Split(seperator);
                    for (int i = 0; i < lookupDatas.Length; ++i)
                    {
                        string COLUMN_NAME = lookupDatas[i];
                        // If the event data holds more than one entry, each column gets its own
                        // sub-condition from NewCondition; otherwise the expressions go straight
                        // onto the root condition.
                        if (objEventArgs.Data.Count > 1)
                        {
                            Condition objColumnCondition = objCondition.NewCondition();
                            objColumnCondition.Expression(COLUMN_NAME, LOOKUP_DATA);
                        }
                        else
                        {
                            objCondition.Expression(COLUMN_NAME, LOOKUP_DATA);
                        }
                    }
                    objRetrieveEntity.OrderBy("ITEMTP_CODE", objAsc);
                    break;
                case "ACTIVETAB":
                    // An empty code adds no filter, so the first record in the configured order is
                    // returned.
                    if (_Entity.ITEMTP_CODE != "")
                    {
                        objCondition.Equals("ITEMTP_CODE", _Entity.ITEMTP_CODE);
                    }
                    objRetrieveEntity.OrderBy("ITEMTP_CODE", objAsc);
                    break;
                    default:                    
                        // Same as ACTIVETAB: filter on the code only when one is given.
                        if (_Entity.ITEMTP_CODE != "")
                        {
                            objCondition.Equals("ITEMTP_CODE", _Entity.ITEMTP_CODE);
                        }
                    objRetrieveEntity.OrderBy("ITEMTP_CODE", objAsc);
                    break;
            }

            // Applied after the switch, so every mode, LOOKUP included, passes its condition
            // through the same data-permission step.
            _DataPermission.AccessCondition(objCondition);

            IList<ITEMTPMEntity> results = base.Trans.RetrieveEntitys<ITEMTPMEntity>(objRetrieveEntity);
            Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...123456...[" + results.Count);
            // An empty result means different things by mode. NEXT reports DataEOF, PREV DataBOF,
            // and FIRST and LAST DataBlank. LOOKUP, ACTIVETAB and the default case return the
            // entity unchanged, and CANCEL still marks it Verified.
            if (results.Count == 0)
            {
                if (objEventArgs.UDEF_CODE == "NEXT")
                {
                    _Entity.Exceptions.Add(new LogisticException("ITEMTP_CODE", "DataEOF", "DataEOF"));
                    return _Entity;
                }
                else if (objEventArgs.UDEF_CODE == "PREV")
                {
                    _Entity.Exceptions.Add(new LogisticException("ITEMTP_CODE", "DataBOF", "DataBOF"));
                    return _Entity;
                }
                else if (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST")
                {
                    _Entity.Exceptions.Add(new LogisticException("ITEMTP_CODE", "DataBlank", "DataBlank"));
                    return _Entity;
                }
                else if (results.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
                {
                    //검색기준값이 없습니다.
                }
                else if (results.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
                {
                    //데이터값이 없습니다.
                }
                else if (results.Count == 0)
                {
                    if (objEventArgs.UDEF_CODE == "CANCEL")
                    {
                        _Entity.DATA_STATUS_CODE= "Verified";
                    }
                }
            }
            else
            {
                // Copies the first matching row with its audit and security fields, then marks the
                // entity Verified.
                ITEMTPMEntity _EntityM = results[0];
                _Entity.ITEMTP_CODE = _EntityM.ITEMTP_CODE;
                _Entity.ITEMTP_NAME01 = _EntityM.ITEMTP_NAME01;
                _Entity.UZADD_DATE = _Convert.ToDateTimeString(_EntityM.ZADD_DATE);
                _Entity.UZADD_USER = _EntityM.ZADD_USER;
                _Entity.UZCHG_DATE = _Convert.ToDateTimeString(_EntityM.ZCHG_DATE);
                _Entity.UZCHG_USER = _EntityM.ZCHG_USER;
                _Entity.USECURITY_CODE1 = _EntityM.ZSECURITY_CODE1;
                _Entity.USECURITY_CODE2 = _EntityM.ZSECURITY_CODE2;
                _Entity.USECURITY_CODE3 = _EntityM.ZSECURITY_CODE3;
                _Entity.USECURITY_CODE4 = _EntityM.ZSECURITY_CODE4;
                _Entity.USECURITY_CODE5 = _EntityM.ZSECURITY_CODE5;
                _Entity.USECURITY_CODE6 = _EntityM.ZSECURITY_CODE6;

                _Entity.DATA_STATUS_CODE= "Verified";
            }
            
            return _Entity;
        }
        
       
        public UID02168AE AddNew(UID02168AE _Entity)
        {
            // Rejects the call without the ADDNEW right, then validates, then refuses a code that
            // already exists; a row is written only after all three checks pass.
            if (!_DocsPermission.AccessRight("UID02168A", base.ZZLOGON_ID, "ADDNEW"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02168A", "NotAddnewRight", ""));
                return _Entity;
            }

            _Entity.ATVT_CODE = "ADDNEW";
            _Entity = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            ITEMTPMEntity _EntityM = new ITEMTPMEntity();
            
            _EntityM.ITEMTP_CODE = _Entity.ITEMTP_CODE;
            // RetrieveEntity loads _EntityM by its key. If Verified is set afterwards, a row with
            // this code already exists, and this is reported as DataExist with the code as detail.
            base.Trans.RetrieveEntity(_EntityM);

            if (_EntityM.Verified)
            {
                _Entity.Exceptions.Add(new LogisticException("ITEMTP_CODE", "DataExist", _Entity.ITEMTP_CODE));
                return _Entity;
            }

            _EntityM.ZADD_DATE = System.DateTime.Now;
            _EntityM.ZADD_USER = base.ZZLOGON_ID;

            // TABLE_NAME is set again and DataAccessRight rerun, so ACCESS_AUTH reflects ITEMTPM
            // for the current user before the six security codes and SECURITY_RIGHT are stamped on
            // the new row.
            _DataPermission.TABLE_NAME = "ITEMTPM";
            _DataPermission.DataAccessRight();
            _EntityM.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
            _EntityM.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
            _EntityM.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
            _EntityM.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
            _EntityM.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
            _EntityM.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
            _EntityM.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");

            // Audit and security values are copied back to the caller's entity before the save. On
            // this new row only the add date and add user were assigned here.
            _Entity.UZADD_DATE = _Convert.ToDateTimeString(_EntityM.ZADD_DATE);
            _Entity.UZADD_USER = _EntityM.ZADD_USER;
            _Entity.UZCHG_DATE = _Convert.ToDateTimeString(_EntityM.ZCHG_DATE);
            _Entity.UZCHG_USER = _EntityM.ZCHG_USER;
            _Entity.USECURITY_CODE1 = _EntityM.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2 = _EntityM.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3 = _EntityM.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4 = _EntityM.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5 = _EntityM.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6 = _EntityM.ZSECURITY_CODE6;

            _EntityM.ITEMTP_CODE = _Entity.ITEMTP_CODE;
            _EntityM.ITEMTP_NAME01 = _Entity.ITEMTP_NAME01;

            // Writes the new row through the shared transaction; the entity is marked Verified
            // only after this call returns.
            base.Trans.SaveChanges(_EntityM);

            _Entity.DATA_STATUS_CODE= "Verified";

            return _Entity;            
        }
         //Update
        public UID02168AE Update(UID02168AE _Entity)
        {
            // Checks the UPDATE right first. The code must then be present and Verify must pass
            // before any lookup is made.
            if (!_DocsPermission.AccessRight("UID02168A", base.ZZLOGON_ID, "UPDATE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02168A", "NotUpdateRight", ""));
                return _Entity;
            }

            _Entity.ATVT_CODE="UPDATE";
            if (_Entity.ITEMTP_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("ITEMTP_CODE", "DataMiss", ""));
            }
            _Entity = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            // The condition on ITEMTP_CODE is handed to UpdateCondition before retrieval; a null
            // result and an unverified one both give DataNotFd.
            objRetrieveEntity = new CriteriaRetrieve(typeof(ITEMTPMEntity));                
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("ITEMTP_CODE", _Entity.ITEMTP_CODE);
            _DataPermission.UpdateCondition(objCondition);

            EntityObject objResult = base.Trans.RetrieveEntity(objRetrieveEntity);
            if (objResult != null)
            {                
                ITEMTPMEntity _EntityM = (ITEMTPMEntity)objResult;
                if (_EntityM.Verified)
                {
                    // Only the change stamp, the matched code and the name are assigned. Add date,
                    // add user and security codes keep their stored values.
                    _EntityM.ZCHG_DATE = System.DateTime.Now;
                    _EntityM.ZCHG_USER = base.ZZLOGON_ID;
                    
                    _EntityM.ITEMTP_CODE = _Entity.ITEMTP_CODE;
                    _EntityM.ITEMTP_NAME01 = _Entity.ITEMTP_NAME01;

                    base.Trans.SaveChanges(_EntityM);

                    // Audit and security values are read back after SaveChanges, so the caller
                    // sees the stamps just written.
                    _Entity.UZADD_DATE = _Convert.ToDateTimeString(_EntityM.ZADD_DATE);
                    _Entity.UZADD_USER = _EntityM.ZADD_USER;
                    _Entity.UZCHG_DATE = _Convert.ToDateTimeString(_EntityM.ZCHG_DATE);
                    _Entity.UZCHG_USER = _EntityM.ZCHG_USER;
                    _Entity.USECURITY_CODE1 = _EntityM.ZSECURITY_CODE1;
                    _Entity.USECURITY_CODE2 = _EntityM.ZSECURITY_CODE2;
                    _Entity.USECURITY_CODE3 = _EntityM.ZSECURITY_CODE3;
                    _Entity.USECURITY_CODE4 = _EntityM.ZSECURITY_CODE4;
                    _Entity.USECURITY_CODE5 = _EntityM.ZSECURITY_CODE5;
                    _Entity.USECURITY_CODE6 = _EntityM.ZSECURITY_CODE6;

                    _Entity.DATA_STATUS_CODE = "Verified";
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("ITEMTP_CODE", "DataNotFd", ""));
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("ITEMTP_CODE", "DataNotFd", ""));
            }

            return _Entity;            
        }
        
        //Delete
        public UID02168AE Delete(UID02168AE _Entity)
        {
            // Requires the DELETE right and a non-empty code. Verify is not run, so an empty name
            // does not block deletion.
            if (!_DocsPermission.AccessRight("UID02168A", base.ZZLOGON_ID, "DELETE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02168A", "NotDeleteRight", ""));
                return _Entity;
            }

            _Entity.ATVT_CODE="DELETE";
            if (_Entity.ITEMTP_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("ITEMTP_CODE", "DataMiss", ""));
                return _Entity;
            }
            
            // As in Update, the code condition goes through DeleteCondition first; a missing or
            // unverified row gives DataNotFd and nothing is deleted.
            objRetrieveEntity = new CriteriaRetrieve(typeof(ITEMTPMEntity));                
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("ITEMTP_CODE", _Entity.ITEMTP_CODE);
            _DataPermission.DeleteCondition(objCondition);

            EntityObject objResult = base.Trans.RetrieveEntity(objRetrieveEntity);
            if (objResult != null)
            {             
                if (objResult.Verified)
                {
                    // On success no DATA_STATUS_CODE is set and no exception is added.
                    base.Trans.DeleteEntity(objResult);
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("ITEMTP_CODE", "DataNotFd", ""));
                    return _Entity;
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("ITEMTP_CODE", "DataNotFd", ""));
            }

            return _Entity;            
        }        
               
        
        /// <summary>
        /// Returns the entity untouched and ignores the event arguments.
        /// </summary>
        public UID02168AE UserDefine(XEventArgs objEventArgs, UID02168AE _Entity)
        {
            return _Entity;
        }

        #endregion

    }
}
