// The wish and needs calendar (ctrl/schema/ctrlSchemaType1).
