using Xunit;

namespace Jobs.Tests
{
    /// <summary>
    /// The site's client script and styles: the master page loads the bundles, and the handlers that bundle the libraries
    /// (copied from npm by the build) and the project's own files answer with them.
    /// </summary>
    public class ClientScriptTests
    {
        [Fact]
        public void ThePagesLoadTheScriptAndStyleBundlesThatTheHandlersServe()
        {
            var b = new Browser().Get("");
            Assert.Contains("src=\"/static/js/js.aspx\"", b.Html);
            Assert.Contains("href=\"/static/css/css.aspx\"", b.Html);

            string js = b.Get("static/js/js.aspx").Html;
            Assert.Contains("jQuery JavaScript Library v1.7.2", js);
            Assert.Contains("function OpenDialog(", js);                    // core/Dialog.js, minified by the handler
            Assert.Contains("contextMenu", js);                             // the plugin stand-in of stubs/ClientScript
            Assert.Contains(".ui-dialog", b.Get("static/css/css.aspx").Html);  // the jQuery UI theme beside the site's own
            Assert.Contains("Touch Punch", b.Get("static/js/ctrlSchemaType3/SchemaType1.aspx").Html);
            Assert.Contains("SlickGrid", b.Get("static/js/slickgrid/jsSlickGrid.aspx").Html);
        }
    }
}
