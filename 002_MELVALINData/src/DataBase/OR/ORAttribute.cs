using System;


namespace MELVALIN.Data.DataBase.OR
{
	/// <summary>
	/// This property is for mapping onto a field in the database table
	/// </summary>
	public class ORAttribute : System.Attribute
	{
        /// <summary>
        /// Left empty unless set; the generated classes use [OR] without a column name.
        /// </summary>
        string columnName = "";
        /// <summary>
        /// Defaults to true, so columns allow nulls unless marked otherwise.
        /// </summary>
        bool alowNull = true;
        /// <summary>
        /// get or set database column name
        /// </summary>
        public string ColumnName
        {
            get
            {
                return columnName;
            }
            set
            {
                columnName = value;
            }
        }
        /// <summary>
        /// get or set alow Null flag in database
        /// </summary>
        public bool AlowNull
        {
            get
            {
                return alowNull;
            }
            set
            {
                alowNull = value;
            }
        }

	}
}
