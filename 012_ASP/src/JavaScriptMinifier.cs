using System.IO;
using NUglify;

/// <summary>
/// Minifies a JavaScript file for the bundles (static/js/js.aspx, SchemaType1.js.aspx);
/// the work is handed on to NUglify. On errors the source is returned unminified.
/// </summary>
public class JavaScriptMinifier
{
    public string MinifyFromSource(string path)
    {
        string source = File.ReadAllText(path);
        UglifyResult result = Uglify.Js(source);
        return result.HasErrors ? source : result.Code;
    }
}
