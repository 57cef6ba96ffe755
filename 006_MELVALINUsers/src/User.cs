/*
 * Represents a user record whose properties are read from and written to the database through the
 * inherited ORCore operations, which call the stored procedures named in the class attribute.
 * UpdatePassword needs Pkid set. It reloads the row, checks the old password against the stored
 * hash and saves a hash of the new one. Login fills Username and Password, loads the row through a
 * dedicated login procedure, and checks the supplied password against the loaded Password. A
 * static helper asks the database whether a username exists, passing a pkId along with it.
 */
using MELVALIN.Data.DataBase;
using MELVALIN.Data.DataBase.OR;
using Ixnerix.BusinessLogic;


namespace MELVALIN.Users
{
    /// <summary>
    /// Properties marked ORAttribute or ORIdentityField are the persisted columns, with Pkid as the
    /// identity.
    /// </summary>
    [ORDatabaseProperties(SqlCmdRetrieve = "spORtblUsersRetrieve", SqlCmdCreate = "spORtblUsersCreate", SqlCmdUpdate = "spORtblUsersUpdate", SqlCmdDelete = "spORtblUsersDelete")]
    public class User : ORCore
    {
        private string _Pkid;
        /// <summary>
        ///  ::: Not Allow Null database Type = System.String
        /// </summary>
        [ORIdentityField]
        public string Pkid
        {
            get { return _Pkid; }
            set { _Pkid = value; }
        }

        private int _Userlevel;
        /// <summary>
        /// database Type = System.Int32
        /// </summary>
        [ORAttribute]
        public int Userlevel
        {
            get { return _Userlevel; }
            set { _Userlevel = value; }
        }

        private string _Username;
        /// <summary>
        ///  ::: Not Allow Null database Type = System.String
        /// </summary>
        [ORAttribute]
        public string Username
        {
            get { return _Username; }
            set { _Username = value; }
        }

        private string _Password;
        /// <summary>
        ///  ::: Not Allow Null database Type = System.String
        /// </summary>
        [ORAttribute]
        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }

        private string _Firstname;
        /// <summary>
        /// database Type = System.String
        /// </summary>
        [ORAttribute]
        public string Firstname
        {
            get { return _Firstname; }
            set { _Firstname = value; }
        }

        private string _Lastname;
        /// <summary>
        /// database Type = System.String
        /// </summary>
        [ORAttribute]
        public string Lastname
        {
            get { return _Lastname; }
            set { _Lastname = value; }
        }

        private string _Email;
        /// <summary>
        /// database Type = System.String
        /// </summary>
        [ORAttribute]
        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }

        /// <summary>
        /// Being a value type, an unset value is DateTime.MinValue rather than null.
        /// </summary>
        private System.DateTime _Activetodate;
        /// <summary>
        /// database Type = System.DateTime
        /// </summary>
        [ORAttribute]
        public System.DateTime Activetodate
        {
            get { return _Activetodate; }
            set { _Activetodate = value; }
        }
        
        #region Extended properties

        /// <summary>
        /// Change the password og an user where pkId is set Sets CurrentExc
        /// </summary>
        /// <param name="newPass"></param>
        /// <param name="oldPass"></param>
        /// <returns></returns>
        public bool UpdatePassword(string newPass, string oldPass)
        {
            // With no identity there is no row to reload, so the method returns false before
            // touching the database.
            if (string.IsNullOrEmpty(this.Pkid))
                return false;
            // Reloading replaces Password with the stored value, which is the hash the old
            // password is validated against.
            this.Retrieve();
            if (PasswordHash.ValidatePassword(oldPass, this.Password))
            {
                // Only the hash of the new password is stored, and Update writes it back under the
                // same Pkid.
                this.Password = PasswordHash.CreateHash(newPass);
                this.Update();
            }
            else
                return false;

            // Success is judged by the exception ORCore recorded, so a failed Update returns false
            // even when the old password matched.
            if (this.CurrentExeption == null)
                return true;

            return false; 
        }

        public bool Login()
        {
            // Uses the current fields, so Password must hold the plain password, not a hash, when
            // this overload is called.
            return Login(this.Username, this.Password);
        }

        public bool Login(string username,string password) 
        {

            if(!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
            {
                // Both fields are set before the login retrieve. Afterwards, the plain password
                // argument is compared with whatever Password holds once the retrieve has run.
                this.Password = password;
                this.Username = username;
                this.Retrieve("spORTblusersLogin");

                // A null Pkid after the retrieve means no matching user row was loaded.
                if(this.Pkid != null && PasswordHash.ValidatePassword(password, this.Password))
                    return true;
            }

            return false; 
        }

        #endregion Extended properties

        #region static

        public static bool DoseUserNameExsists(string username, string pkId)
        {
            // The result is cast to int, and only a value of exactly 1 counts as existing. Any
            // other value gives false.
            return (int)MELVALIN.Data.DataBase.DBEngine.Instance.ExecStoredProcedure("spORTblusersUserExsists", DBEngine.ReturnType.RTInt, null, username, pkId) == 1;
        }


        #endregion
    }
}
