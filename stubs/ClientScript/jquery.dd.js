// Stand-in for the jQuery plugin jquery.dd / msDropDown (image drop-downs), which the npm registry does not serve.
// The project's own script calls none of its members, so it defines none; js.aspx / SchemaType1.aspx bundle this file by path.
