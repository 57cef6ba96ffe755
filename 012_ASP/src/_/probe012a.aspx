<%@ Page Language="C#" %>
<script runat="server">
protected void Page_Load(object s, EventArgs e) {
    Response.ContentType = "text/plain";
    foreach (var p in System.IO.File.ReadAllLines("/tmp/w012a/ascx.txt")) {
        try { var t = System.Web.Compilation.BuildManager.GetCompiledType(p); Response.Write("OK " + p + "\n"); }
        catch (Exception ex) { Response.Write("FAIL " + p + " :: " + ex.Message.Replace("\n"," ") + "\n"); }
    }
}
</script>
