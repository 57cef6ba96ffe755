/*
 * Maps classes derived from ORCore to stored procedures by reflection. The constructor reads the
 * class-level ORDatabasePropertiesAttribute for the create, retrieve, update and delete procedure
 * names. It reads the property-level ORAttribute and ORIdentityFieldAttribute for column names,
 * and hands that metadata to ORCoreClassTypes under the simple class name so later instances of
 * the class reuse it. With no arguments, the instance methods let execDB read the procedure's
 * parameter list and fill it from matching property values; with arguments, they pass them
 * straight to DBEngine. Results come back into properties through fillData, and the static
 * Retrieve helpers build one object per returned row, while failures caught in execDB, fillData
 * and Create are recorded as ORStringException in CurrentExeption rather than thrown.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using System.Data;
using System.Data.SqlClient;

using System.Data.SqlTypes;
using System.Security.Permissions;
using MELVALIN.Data.DataBase.OR;
using System.Diagnostics;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace MELVALIN.Data.DataBase.OR
{
  //================================================
    //Component II object Mapping (OM)
    //
    public class ORCore 
    {
        /// <summary>
        /// Mapping for one property: the PropertyInfo used to read and write it, its declared type,
        /// its property name, and the lowercased column name that parameter and row lookups use.
        /// </summary>
        protected class ORItem
        {
            public PropertyInfo PI;
            public object type = null;
            public string className = "";
            public string databaseName = "";
        }
   
        /// <summary>
        /// Property name to ORItem for every property carrying a mapping attribute; when stored
        /// metadata exists it is taken from there instead of being rebuilt.
        /// </summary>
        HybridDictionary propertys;
        /// <summary>
        /// Procedure name to the ArrayList of its parameter names, filled lazily by execDB; this
        /// same dictionary object is placed in the class metadata, so later instances that take
        /// their fields from it see lists already loaded.
        /// </summary>
        ListDictionary ProcedurePropertyOrder ;
        DBEngine DB = DBEngine.Instance;

        string sqlCmdCreate = "";
        string sqlCmdRetrieve = "";
        string sqlCmdUpdate = "";
        string sqlCmdDelete = "";
        /// <summary>
        /// Property name, not column name, of the identity property; empty when no property is
        /// marked, and if several are marked the last one the loop meets wins.
        /// </summary>
        string identityName = "";
        string className = "";
        ORCoreClassItem currentClassProperties = null;
        /// <summary>
        /// Last recorded failure; execDB resets it to null at its start, so after a no-argument
        /// call it describes only that call.
        /// </summary>
        ORStringException _CurrentExeption = null;
        //================================================
        //Construction
        public ORCore()
        {
            // Simple type name of the derived class without namespace; it is the metadata key, so
            // two derived classes with the same name in different namespaces resolve to one entry.
            className =this.GetType().Name;
      

            // A null result means no metadata is stored for this name yet, and the reflection
            // branch below builds it.
            currentClassProperties = ORCoreClassTypes.GetClassProperties(className);
            if (currentClassProperties==null)
            {
                propertys = new HybridDictionary();
                ProcedurePropertyOrder = new ListDictionary();
                //Get the custom attributes from the derived class
                Attribute[] ca = Attribute.GetCustomAttributes(this.GetType());
                //Look for our custom attribute
                foreach (Attribute a in ca)
                {
                    //Is it our custom attribute?
                    if (a.GetType() == typeof(ORDatabasePropertiesAttribute))
                    {
                        ORDatabasePropertiesAttribute o = (ORDatabasePropertiesAttribute)a;
                        // Procedure names come only from this attribute; without it all four stay
                        // empty and Create, Update, Delete and the no-argument Retrieve run
                        // nothing.
                        this.sqlCmdCreate = o.SqlCmdCreate;
                        this.sqlCmdDelete = o.SqlCmdDelete;
                        this.sqlCmdRetrieve = o.SqlCmdRetrieve;
                        this.sqlCmdUpdate = o.SqlCmdUpdate;
                    }
                }
                //Get all the property infos of the derived class
                PropertyInfo[] pi = this.GetType().GetProperties();

                // Only properties carrying ORAttribute or ORIdentityFieldAttribute enter the map;
                // every other property is ignored by the later lookups.
                foreach (PropertyInfo p in pi)
                {
                    //Get all the custom attributes
                    ca = Attribute.GetCustomAttributes(p);
                    //Loop through attributes on each property
                    foreach (Attribute a in ca)
                    {
                        //Do we have one of our custom attributes?
                        if (a.GetType() == typeof(ORAttribute))
                        {
                            ORCore.ORItem _orItem = new ORCore.ORItem();
                            // Column names are lowercased here, and execDB compares "@" plus this
                            // name with ==, which is case-sensitive; e.g. a property CustomerId
                            // with an empty ColumnName maps to customerid and matches @customerid
                            // but not @CustomerId.
                            _orItem.databaseName = ((ORAttribute)a).ColumnName.ToLower();
                            _orItem.className = p.Name;
                            if (_orItem.databaseName == "") { _orItem.databaseName = p.Name.ToLower(); }

                            _orItem.type = p.PropertyType;
                            _orItem.PI = p;
                            // HybridDictionary.Add throws on a duplicate key, so a property
                            // carrying both mapping attributes makes construction throw.
                            propertys.Add(_orItem.className, _orItem);
                        }
                        else if (a.GetType() == typeof(ORIdentityFieldAttribute))
                        {
                            ORCore.ORItem _orItem = new ORCore.ORItem();
                            _orItem.databaseName = ((ORIdentityFieldAttribute)a).ColumnName.ToLower();
                            _orItem.className = p.Name;
                            if (_orItem.databaseName == "") { _orItem.databaseName = p.Name.ToLower(); }

                            _orItem.type = p.PropertyType;
                            _orItem.PI = p;
                            propertys.Add(_orItem.className, _orItem);

                            // The identity property is also an ordinary mapped column; its name is
                            // kept so Create can write the returned key and the dictionary helpers
                            // can read it back.
                            identityName = _orItem.className;
                        }
                    }
                }
                // Later instances of this class take their fields from this object in the else
                // branch instead of reflecting again.
                currentClassProperties = new ORCoreClassItem();
                currentClassProperties.propertys = propertys;
                currentClassProperties.sqlCmdCreate = this.sqlCmdCreate;
                currentClassProperties.sqlCmdRetrieve = this.sqlCmdRetrieve;
                currentClassProperties.sqlCmdUpdate = this.sqlCmdUpdate;
                currentClassProperties.sqlCmdDelete = this.sqlCmdDelete;
                currentClassProperties.identityName = identityName;
                currentClassProperties.name = className;
                currentClassProperties.ProcedurePropertyOrder = this.ProcedurePropertyOrder;

                ORCoreClassTypes.SetClassProperties(currentClassProperties);

            }
            else
            {
                // Reuse path: no reflection; every field comes from the stored metadata.
                propertys = currentClassProperties.propertys;
                sqlCmdCreate = currentClassProperties.sqlCmdCreate;
                sqlCmdRetrieve = currentClassProperties.sqlCmdRetrieve;
                sqlCmdUpdate = currentClassProperties.sqlCmdUpdate;
                sqlCmdDelete = currentClassProperties.sqlCmdDelete;
                identityName = currentClassProperties.identityName;
                ProcedurePropertyOrder = currentClassProperties.ProcedurePropertyOrder;
            }


        }//ORObject
        //================================================
        public ORStringException CurrentExeption
        {
            get { return _CurrentExeption; }
            set { _CurrentExeption=value; }
        }//CurrentExeption

        //================================================
        //Methods
        //

        private ArrayList LoadParamsOrder(string procedure)
        {
            // The empty list created here is replaced by the one DBEngine returns; execDB matches
            // its entries against "@" plus a column name, so they only match if they carry the
            // leading @.
            ArrayList tmpAL = new ArrayList();

            tmpAL = DB.LoadParamsList(procedure);

            return tmpAL;
        }

        //================================================
        public bool Create(params object[] param)
        {
            // Returns true on every path; callers check CurrentExeption to learn whether anything
            // failed.
            bool returnValue = true;
            object oItem = null;

            // With no arguments, parameter values come from the mapped properties through execDB;
            // with arguments, they go to the procedure as given and no property is read.
            if (param.Length == 0)
            {
                if (this.sqlCmdCreate.Length > 0) oItem = this.execDB(this.sqlCmdCreate, DBEngine.ReturnType.ExecuteScalar);
            }
            else
            {
                // This path does not reset CurrentExeption, so an error left by an earlier call
                // stays visible afterwards.
                if (this.sqlCmdCreate.Length > 0) oItem = this.DB.ExecStoredProcedure(this.sqlCmdCreate, DBEngine.ReturnType.ExecuteScalar, null, param);
            }


            // The scalar is taken as the new identity value; a null result, from an empty
            // procedure name or a failed execDB, leaves the identity property unchanged.
            if (oItem != null)
            {
                try
                {
                    if (identityName != null && identityName.Length > 0)
                    {
                        ORCore.ORItem _item = (ORCore.ORItem)propertys[identityName];
                        // Convert.ChangeType adapts the scalar to the property type, e.g. a
                        // decimal 42 returned by the procedure becomes int 42 for an int property;
                        // a value that cannot convert, or a missing identity entry, lands in the
                        // catch.
                        _item.PI.SetValue(this, Convert.ChangeType(oItem, _item.PI.PropertyType), null);
                    }
                }
                catch (Exception err)
                {
                    // The failure is wrapped with a hint about the identity field and recorded,
                    // not thrown.
                    CurrentExeption = new ORStringException(new Exception("Identity field on the OR class might be missing", err));
                }
            }

            return returnValue;
        }//Create

        //================================================
        public bool Retrieve(params object[] param)
        {
            // Uses the class retrieve procedure; an empty name loads nothing and leaves the
            // properties as they were.
            return Retrieve(this.sqlCmdRetrieve, param);
        }//hydrate

        /// <summary>
        /// The given procedure runs when its name is not empty, whether or not the class defines a
        /// retrieve procedure.
        /// </summary>
        public bool Retrieve(string sp,params object[] param)
        {
            bool returnValue = true;
            DataTable dt = null;

            // With no arguments, execDB builds the parameters from current property values, so key
            // properties must be set before this call.
            if (param.Length == 0)
            {
                if (sp.Length > 0) dt = (DataTable)this.execDB(sp, DBEngine.ReturnType.SqlDataAdapter);
            }
            else
            {
                if (sp.Length > 0) dt = (DataTable)this.DB.ExecStoredProcedure(sp, DBEngine.ReturnType.SqlDataAdapter, null, param);
            }

            // Only the first returned row is copied into this object; a null or empty table
            // changes nothing, and the method still returns true.
            fillData(dt);

            return returnValue;
        }//hydrate


        //================================================
        public bool Update(params object[] param)
        {
            // Returns true even when nothing runs or the call fails; on the no-argument path
            // failures are recorded in CurrentExeption by execDB.
            bool returnValue = true;

            if (param.Length == 0)
            {
                if (this.sqlCmdUpdate.Length > 0) this.execDB(this.sqlCmdUpdate, DBEngine.ReturnType.ExecuteNonQuery);
            }
            else
            {
                if (this.sqlCmdUpdate.Length > 0) this.DB.ExecStoredProcedure(this.sqlCmdUpdate, DBEngine.ReturnType.ExecuteNonQuery, null, param);
            }

            return returnValue;
        }//Update

        //================================================
        public bool Delete(params object[] param)
        {
            // Same pattern as Update with the delete procedure; whatever the call returns is
            // discarded.
            bool returnValue = true;

            if (param.Length == 0)
            {
                if (this.sqlCmdDelete.Length > 0) this.execDB(this.sqlCmdDelete, DBEngine.ReturnType.ExecuteNonQuery);
            }
            else
            {
                if (this.sqlCmdDelete.Length > 0) this.DB.ExecStoredProcedure(this.sqlCmdDelete, DBEngine.ReturnType.ExecuteNonQuery, null, param);
            }

            return returnValue;
        }//Delete


        //===================================================================================
        public static List<T> RetrieveList<T>(string storedProcedure, params object[] param) where T : ORCore, new()
        {
            // Returns an empty list, never null, when the procedure name is empty or no rows come
            // back.
            List<T> coll = new List<T>();

            if (storedProcedure.Length > 0)
            {
                // Arguments go straight to the procedure and no object's properties are read; the
                // SqlDataAdapter result is cast to DataTable.
                DataTable dt = (DataTable)DBEngine.Instance.ExecStoredProcedure(storedProcedure, DBEngine.ReturnType.SqlDataAdapter, null, param);

                
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            //T is a ORCore kind of object so it will have the .fillData(row) method to use;
                            T obj=new T();
                            // Each row gets a fresh object whose constructor resolves the class
                            // metadata, so fillData can map the row's columns; a conversion
                            // failure is recorded on that object's CurrentExeption, not reported
                            // by this method.
                            obj.fillData(row);
                            coll.Add(obj);
                        }
                    }
                }
            }

            return coll;
        }//RetrieveList

        //===================================================================================
        public static ArrayList RetrieveArrayList<T>(string storedProcedure, params object[] param) where T : ORCore, new()
        {
            // Same as RetrieveList but returns an untyped ArrayList holding T objects.
            ArrayList coll = new ArrayList();

            if (storedProcedure.Length > 0)
            {
                DataTable dt = (DataTable)DBEngine.Instance.ExecStoredProcedure(storedProcedure, DBEngine.ReturnType.SqlDataAdapter, null, param);


                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            //T is a ORCore kind of object so it will have the .fillData(row) method to use;
                            T obj = new T();
                            obj.fillData(row);
                            coll.Add(obj);
                        }
                    }
                }
            }

            return coll;
        }//RetrieveArrayList

        //===================================================================================
        public static Dictionary<string,T> RetrieveDictionary<T>(string storedProcedure, params object[] param)where T:ORCore ,new()
        {
            Dictionary<string, T> coll = new Dictionary<string, T>();

            if (storedProcedure.Length > 0)
            {
                // Rows are keyed by the identity property's value as a string, so T needs an
                // identity property for the lookup below to succeed.
                DataTable dt = (DataTable)DBEngine.Instance.ExecStoredProcedure(storedProcedure, DBEngine.ReturnType.SqlDataAdapter, null, param);


                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            //T is a ORCore kind of object so it will have the .fillData(row) method to use;
                            T obj = new T();
                            obj.fillData(row);
                            // The identity property is found by its property name; the indexer
                            // assignment after it lets a repeated key replace the earlier object,
                            // e.g. two rows with id 7 leave only the second.
                            PropertyInfo pi =typeof(T).GetProperty(obj.identityName);
                            coll[pi.GetValue(obj, null).ToString()] = obj;
                        }
                    }
                }
            }

            return coll;
        }//RetrieveList diccionary by identity column name

        //===================================================================================
        public static Hashtable RetrieveHashtable<T>(string storedProcedure, params object[] param)where T:ORCore ,new()
        {
            Hashtable coll = new Hashtable();

            if (storedProcedure.Length > 0)
            {
                // Same keying by identity value as RetrieveDictionary, into a non-generic
                // Hashtable; repeated keys likewise keep the last row.
                DataTable dt = (DataTable)DBEngine.Instance.ExecStoredProcedure(storedProcedure, DBEngine.ReturnType.SqlDataAdapter, null, param);


                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            //T is a ORCore kind of object so it will have the .fillData(row) method to use;
                            T obj = new T();
                            obj.fillData(row);
                            PropertyInfo pi = typeof(T).GetProperty(obj.identityName);
                            coll[pi.GetValue(obj, null).ToString()] = obj;
                        }
                    }
                }
            }
            
            return coll;
        }//RetrieveList Hashtable by identity column name


        //================================================
        private void fillData(DataRow row)
        {
            // Walks every mapped property and copies the matching column of the row; each property
            // has its own try, so one failure does not stop the rest.
            foreach (DictionaryEntry de in propertys)
            {
                try
                {
                    ORCore.ORItem _item = (ORCore.ORItem)de.Value;
                    // A column absent from the row makes the indexer throw, which the outer catch
                    // records; a DBNull value leaves the property at its current value.
                    if (row[_item.databaseName] != null)
                        if (row[_item.databaseName] != DBNull.Value)
                        {
                            try
                            {
                                // Direct assignment works when the column's runtime type matches
                                // the property type.
                                _item.PI.SetValue(this, row[_item.databaseName], null);
                            }
                            catch (Exception err)
                            {
                                // Falls back to Convert.ChangeType, e.g. an Int64 column value
                                // into an Int32 property.
                                try
                                {
                                    //some times we have differents types from the class and the group.. change them here
                                    _item.PI.SetValue(this, Convert.ChangeType(row[_item.databaseName], _item.PI.PropertyType), null);
                                    // After a successful conversion, continue skips the logging
                                    // and error recording that follow the inner catch.
                                    continue;
                                }
                                catch (Exception err2)
                                {
                                    // Debug.WriteLine output appears only in builds where DEBUG is
                                    // defined.
                                    System.Diagnostics.Debug.WriteLine("");
                                    System.Diagnostics.Debug.WriteLine("#ERR Retrieve ");
                                    System.Diagnostics.Debug.WriteLine("#ERR this.GetType().Name: " + this.GetType().Name);
                                    System.Diagnostics.Debug.WriteLine("#ERR classname: " + this.className);
                                    System.Diagnostics.Debug.WriteLine("#ERR RetrieveSP: " + this.sqlCmdRetrieve);
                                    System.Diagnostics.Debug.WriteLine("#ERR msg: " + err2.Message);
                                    System.Diagnostics.Debug.WriteLine("#ERR END ---------- ");

                                    this.CurrentExeption = new ORStringException(err2);
                                }

                                System.Diagnostics.Debug.WriteLine("");
                                System.Diagnostics.Debug.WriteLine("#ERR Retrieve ");
                                System.Diagnostics.Debug.WriteLine("#ERR this.GetType().Name: " + this.GetType().Name);
                                System.Diagnostics.Debug.WriteLine("#ERR classname: " + this.className);
                                System.Diagnostics.Debug.WriteLine("#ERR RetrieveSP: " + this.sqlCmdRetrieve);
                                System.Diagnostics.Debug.WriteLine("#ERR msg: " + err.Message);
                                System.Diagnostics.Debug.WriteLine("#ERR END ---------- ");
                                // Because this runs after the inner catch, a failed fallback
                                // leaves CurrentExeption holding the first assignment error.
                                this.CurrentExeption = new ORStringException(err);
                            }
                        }
                }
                catch (Exception err)
                {
                    System.Diagnostics.Debug.WriteLine("");
                    System.Diagnostics.Debug.WriteLine("#ERR Retrieve ");
                    System.Diagnostics.Debug.WriteLine("#ERR this.GetType().Name: " + this.GetType().Name);
                    System.Diagnostics.Debug.WriteLine("#ERR classname: " + this.className);
                    System.Diagnostics.Debug.WriteLine("#ERR RetrieveSP: " + this.sqlCmdRetrieve);
                    System.Diagnostics.Debug.WriteLine("#ERR msg: " + err.Message);
                    System.Diagnostics.Debug.WriteLine("#ERR END ---------- ");
                    // Reached when the row lookup itself fails, such as a mapped column the result
                    // set does not contain.
                    this.CurrentExeption = new ORStringException(err);
                }
            }

        }

        //================================================
        private void fillData(DataTable dt)
        {
            // Null and empty tables are ignored, leaving the object's properties unchanged.
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];
                    // Rows after the first are ignored.
                    this.fillData(dt.Rows[0]);
                }
            }
        }

        //================================================
        //================================================
        private object execDB(string sqlCmdString, DBEngine.ReturnType returnType)
        {
            // Reset so that CurrentExeption after this call describes only this call.
            CurrentExeption = null;
            object returnResult = null;
            // Parameter names are fetched from the database once per procedure name and then
            // reused from ProcedurePropertyOrder.
            ArrayList tmp = (ArrayList)ProcedurePropertyOrder[sqlCmdString];
            if (tmp == null) 
            {
                ProcedurePropertyOrder[sqlCmdString] = LoadParamsOrder(sqlCmdString);
                tmp = (ArrayList)ProcedurePropertyOrder[sqlCmdString];
            }
            
            // Values are placed by the running counter atrI rather than by parameter index; they
            // line up with the procedure's order only because the call is made when every
            // parameter found a property.
            object[] tempAtr = new object[tmp.Count];

            int atrI = 0;

            // A procedure with more parameters than the class has mapped properties cannot be
            // filled, e.g. 3 parameters against 2 properties goes straight to the else branch.
            if (propertys.Count >= tmp.Count)
            {
                //loop on sp params and find the class property value to send it to the database
                foreach (String tmpParamName in tmp)
                {
                    foreach (DictionaryEntry de in propertys)
                    {
                        ORCore.ORItem _item= (ORCore.ORItem)de.Value;
                        // Parameter @customerid matches a property whose lowercased column name is
                        // customerid; the first matching property wins and break moves on to the
                        // next parameter.
                        if (tmpParamName == "@"+_item.databaseName)
                        {
                            // Enum properties are sent as their Int32 value.
                            if (_item.PI.PropertyType.IsEnum)
                                tempAtr[atrI] = Convert.ToInt32(_item.PI.GetValue(this, null));
                            else
                                tempAtr[atrI] = _item.PI.GetValue(this, null);

                            

                            // A null property value is sent as DBNull.Value.
                            if (tempAtr[atrI] == null)
                            {
                                tempAtr[atrI] = DBNull.Value;
                            }
                            try
                            {
                                System.Diagnostics.Debug.WriteLine("@" + _item.databaseName + " = " + tempAtr[atrI].ToString());
                            }
                            catch (Exception) { }

                            atrI++;
                            break;
                        }
                    }


                }

                System.Diagnostics.Debug.WriteLine("INFO>> "+sqlCmdString + "  i == " + atrI.ToString() + " Sp count" + tmp.Count.ToString());
               
                // Example: parameters @id, @name and @email with properties for id and name only
                // gives atrI 2 against 3, so nothing runs and the else branch records "Only 2 of 3
                // have a value".
                if (atrI == tmp.Count)
                {
                    try
                    {
                        // ORException is caught first so its ORStringException keeps ErrNumber
                        // through the ORException overload; other exceptions get ErrNumber 0.
                        returnResult=this.DB.ExecStoredProcedure(sqlCmdString, returnType, null, tempAtr);
                    }
                    catch (ORException err)
                    {
                        // Every failure path removes the stored metadata for this class name
                        // through ORCoreClassTypes; this instance keeps its own references, and
                        // the method returns null.
                        ORCoreClassTypes.RemoveClassProperties(className);
                        System.Console.WriteLine("ERR=" + err.Message + System.Environment.NewLine + err.Source);
                        CurrentExeption = new ORStringException(err);
                    }
                    catch (Exception err)
                    {
                        ORCoreClassTypes.RemoveClassProperties(className);
                        System.Console.WriteLine("ERR=" + err.Message + System.Environment.NewLine + err.Source);
                        CurrentExeption = new ORStringException(err);
                    }
                }
                else
                {
                    ORCoreClassTypes.RemoveClassProperties(className);
                    CurrentExeption = new ORStringException(new Exception("Not all SP(" + sqlCmdString + ") params(" + tmp.Count.ToString() + ") got a value from the OR object. Only " + atrI.ToString() + " of " + tmp.Count.ToString() + " have a value "));
                    System.Console.WriteLine("ERR=" + CurrentExeption.Message + System.Environment.NewLine + CurrentExeption.Source);
                }
            }
            else
            {
                ORCoreClassTypes.RemoveClassProperties(className);
                CurrentExeption = new ORStringException(new Exception("SP(" + sqlCmdString + ") params(" + tmp.Count.ToString() + ") are more than the class OR properties(" + propertys.Count.ToString() + ")! "));
                System.Console.WriteLine("ERR=" + CurrentExeption.Message + System.Environment.NewLine + CurrentExeption.Source);
            }
            // Null whenever the procedure did not run or failed.
            return returnResult;

        }//execDB
    }

    //========================================================================
    //========================================================================
    public class ORException : Exception
    {
        /// <summary>
        /// Numeric code set only by the two constructors that take errNumber; the other
        /// constructors leave it 0.
        /// </summary>
        public Int16 ErrNumber = 0;

        public ORException(string message)
            : base(message)
        {
        }

        public ORException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public ORException(string message, Exception inner,Int16 errNumber)
            : base(message, inner)
        {
            ErrNumber = errNumber;
        }

        public ORException()
            : base()
        {
        }

        public ORException(string message, Int16 errNumber)
            : base(message)
        {
            ErrNumber = errNumber;
        }
    }//ORException

    /// <summary>
    /// Error numbers carried in ORException.ErrNumber.
    /// </summary>
    public static class ORErrorCode
    {
        /// <summary>
        /// ORErrorCode values are Int16 to fit ORException.ErrNumber.
        /// </summary>
        public const Int16 TSQLTransactionError = 1;
    }

    /// <summary>
    /// Holds the message, stack trace, source and number of an exception, and its inner chain, as
    /// plain settable properties.
    /// </summary>
    public class ORStringException
    {
        bool _HaveError = false;
        string _Message;
        string _StackTrace;
        string _Source;
        int _ErrNumber = 0;
        ORStringException _InnerExeption;

        public ORStringException()
        {

        }

        /// <summary>
        /// A null exception leaves HaveError false and every text field null.
        /// </summary>
        public ORStringException(Exception e)
        {
            if (e != null)
            {
                this.HaveError = true;
                this.StackTrace = e.StackTrace;
                this.Source = e.Source;
                this.Message = e.Message;

                if(e.InnerException != null)
                {
                    // Inner exceptions become a chain of ORStringException objects, one per level,
                    // through this same constructor.
                    this.InnerExeption = new ORStringException(e.InnerException);
                }
            }
        }

        /// <summary>
        /// Chosen by overload resolution when the argument's static type is ORException, as in
        /// execDB's first catch; it also copies ErrNumber.
        /// </summary>
        public ORStringException(ORException e)
        {
            if (e != null)
            {
                this.HaveError = true;
                this.StackTrace = e.StackTrace;
                this.Source = e.Source;
                this.ErrNumber = e.ErrNumber;
                this.Message = e.Message;

                if (e.InnerException != null)
                {
                    // InnerException is typed Exception, so the inner level goes through the
                    // Exception overload and its ErrNumber is not carried over.
                    this.InnerExeption = new ORStringException(e.InnerException);
                }
            }
        }

        /// <summary>
        /// Every field is set from the arguments as given, with no derivation from an exception.
        /// </summary>
        public ORStringException(bool haveError, string message, string stackTrace, string source, int errNumber, ORStringException innerExeption)
        {
            this.HaveError = haveError;
            this.StackTrace = stackTrace;
            this.Source = source;
            this.ErrNumber = errNumber;
            this.Message = message;
            this.InnerExeption = innerExeption;
        }

        public bool HaveError
        {
            get { return _HaveError; }
            set { _HaveError = value; }
        }

        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        public string StackTrace
        {
            get { return _StackTrace; }
            set { _StackTrace = value; }
        }

        public string Source
        {
            get { return _Source; }
            set { _Source = value; }
        }

        public int ErrNumber
        {
            get { return _ErrNumber; }
            set { _ErrNumber = value; }
        }

        public ORStringException InnerExeption
        {
            get { return _InnerExeption; }
            set { _InnerExeption = value; }
        }

    }
}
