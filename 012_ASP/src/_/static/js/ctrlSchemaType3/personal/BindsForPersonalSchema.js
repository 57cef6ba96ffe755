// The schedule (ctrl/schema/ctrlSchemaType3), bundled by SchemaType1.aspx: BindsForPersonalSchema.
