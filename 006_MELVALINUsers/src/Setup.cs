/*
 * Creates the tblUsers table in SQL Server, then generates its create, update, retrieve and delete
 * procedures through ORHelper. CreateDatabaseTabelAndProcedure runs the T-SQL batch from
 * sqlString. The batch selects '1' on success or the error message on failure. Only on '1' does it
 * call CreateORProcedures, which passes dropProcedureIfExists as false.
 */
using MELVALIN.Data.DataBase;
using System.Text;
using System.Diagnostics;
using MELVALIN.Data.DataBase.OR;

namespace MELVALIN.Users
{
    public static class Setup
    {
        #region private
        private static bool CreateORProcedures(bool dropProcedureIfExists)
        {
            string pkId = "pkId";

            string tableOrView = "tblUsers";
            // Keys are GUIDs, matching pkId varchar(36) with its newid() default.
            ORHelper.IdentityType it = ORHelper.IdentityType.UUID; // Guid

            ORHelper.GeneratORProcedureCreateFromDatatableExecSql(pkId,tableOrView,dropProcedureIfExists,it);
            ORHelper.GeneratORProcedureUpdateFromDatatableExecSql(pkId, tableOrView, dropProcedureIfExists);
            ORHelper.GeneratORProcedureRetriveFromDatatableExecSql(pkId, tableOrView, dropProcedureIfExists);
            ORHelper.GeneratORProcedureDeleteFromDatatableExecSql(pkId, tableOrView, dropProcedureIfExists);
            
            // Returns true whatever the ORHelper calls did.
            return true;
        }
        #endregion private
        

        public static bool CreateDatabaseTabelAndProcedure()
        {
            bool result = false;
            try
            {
                DBEngine en = DBEngine.Instance;
                string ms_sql = sqlString();
                
                // The batch's single selected value is compared as text; anything other than "1"
                // is error text from its CATCH block, such as when the table already exists, and
                // is logged.
                string res = (string)en.ExecTSQL(ms_sql, DBEngine.ReturnType.RTInt);

                if (res == "1")
                    result = true;
                else
                    System.Diagnostics.Debug.WriteLine("#ERR MELVALIN.User.Setup.CreateDatabaseTabel DB " + res);

            }
            catch (System.Exception ex)
            {
                Debug.WriteLine("#ERR MELVALIN.User.Setup.CreateDatabaseTabel" + ex.Message);
                result = false;
            }

            // Procedures are generated only after the table was created, so running this again
            // against an existing table returns false and generates none.
            if (result)
                CreateORProcedures(false);

            return result;
        }// end CreateDatabaseTabelAndProcedure

        private static string sqlString()
        {
            StringBuilder sb = new StringBuilder();
            // varchar(max) so the flag can also hold the full error message set in CATCH.
            sb.Append("DECLARE @SUCCESS varchar (max) ");
            sb.Append("SET @SUCCESS = '0' ");
            sb.Append("BEGIN TRY ");
            sb.Append("	CREATE TABLE [dbo].[tblUsers]( ");
            sb.Append("		[pkId] [varchar](36) NOT NULL CONSTRAINT [DF_tblUsers_pkId]  DEFAULT (newid()), ");
            // New users get level 100 when no UserLevel is supplied.
            sb.Append("		[UserLevel] [int] NULL CONSTRAINT [DF_tblUsers_UserLevel]  DEFAULT ((100)), ");
            sb.Append("		[UserName] [varchar](max) NOT NULL, ");
            sb.Append("		[Password] [varchar](50) NOT NULL, ");
            sb.Append("		[FirstName] [varchar](max) NULL, ");
            sb.Append("		[LastName] [varchar](max) NULL, ");
            sb.Append("		[Email] [varchar](max) NULL, ");
            sb.Append("		[ActiveToDate] [datetime] NULL, ");
            sb.Append("	 CONSTRAINT [PK_tblUsers] PRIMARY KEY CLUSTERED ");
            sb.Append("	( ");
            sb.Append("		[pkId] ASC ");
            sb.Append("	)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY] ");
            sb.Append("	) ON [PRIMARY] ");
            // Reached only if CREATE TABLE did not throw.
            sb.Append("	SET @SUCCESS = '1' ");
            sb.Append("END TRY ");
            sb.Append("BEGIN CATCH ");
            sb.Append("	SET	@SUCCESS = ERROR_MESSAGE()");
            sb.Append("END CATCH  ");
            // This select is the batch's only result, read by ExecTSQL.
            sb.Append("select @SUCCESS ");
            
            return sb.ToString();
        }
    }
}
