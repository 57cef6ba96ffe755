using System.IO;
using NUglify;

/// <summary>
/// Minifies a JavaScript file for the bundles (static/js/js.aspx, SchemaType1.js.aspx);
/// the work is handed on to NUglify. On errors the source is returned unminified. Each file ends with a semicolon, as
/// the bundles put the files one after another.
/// </summary>
public class JavaScriptMinifier
{
    public string MinifyFromSource(string path)
    {
        string source = File.ReadAllText(path);
        UglifyResult result = Uglify.Js(source, new NUglify.JavaScript.CodeSettings { TermSemicolons = true });
        return result.HasErrors ? source : result.Code;
    }
}
