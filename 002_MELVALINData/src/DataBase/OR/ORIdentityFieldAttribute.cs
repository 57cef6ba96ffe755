using System;


namespace MELVALIN.Data.DataBase.OR
{
	/// <summary>
	/// This property is for mapping onto the identity field of a database table
	/// </summary>
	public class ORIdentityFieldAttribute : System.Attribute
	{
		/// <summary>
		/// Left empty unless set, for example by the generated [ORIdentityField] usage, which sets
		/// no column name.
		/// </summary>
		string columnName = "";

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
	
	
	}
	
}
