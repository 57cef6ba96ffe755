//------------------------------------------------------------------------------
// Control fields of ctrl_taxi_ctrlSchemaTaxiUsers (the markup at ~/ctrl/taxi/ctrlSchemaTaxiUsers.ascx).
//------------------------------------------------------------------------------

public partial class ctrl_taxi_ctrlSchemaTaxiUsers
{
    protected global::ctrl_schema_ctrlSchemaType3 ctrlSchemaUser1;
    protected global::ctrl_inner_ctrlTaxiSchemaPicker ctrlTaxiSchemaPicker1;
}
