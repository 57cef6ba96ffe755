/*
 * Attribute holding four command texts, one each for create, retrieve, update and delete. Each
 * property is a plain get/set over a private field. It declares no AttributeUsage, so the default
 * targets and single-use rule apply.
 */
using System;

namespace MELVALIN.Data.DataBase.OR
{
    /// <summary>
    /// This attribute is for adding stored procedures names onto an object that is being worked with by the generick OR framework
    /// </summary>
    public class ORDatabasePropertiesAttribute : Attribute
    {
        /// <summary>
        /// All four fields start as empty strings, so a command that is never set reads back as ""
        /// rather than null.
        /// </summary>
        private string sqlCmdCreate = "";
        private string sqlCmdRetrieve = "";
        private string sqlCmdUpdate = "";
        private string sqlCmdDelete = "";

        /// <summary>
        /// The setter stores whatever it is given, null included, with no checks or trimming; the
        /// other three setters behave the same way.
        /// </summary>
        public string SqlCmdCreate
        {
            get
            {
                return sqlCmdCreate;
            }
            set
            {
                sqlCmdCreate = value;
            }
        }

        public string SqlCmdRetrieve
        {
            get
            {
                return sqlCmdRetrieve;
            }
            set
            {
                sqlCmdRetrieve = value;
            }
        }

        public string SqlCmdUpdate
        {
            get
            {
                return sqlCmdUpdate;
            }
            set
            {
                sqlCmdUpdate = value;
            }
        }

        public string SqlCmdDelete
        {
            get
            {
                return sqlCmdDelete;
            }
            set
            {
                sqlCmdDelete = value;
            }
        }

    }

}
