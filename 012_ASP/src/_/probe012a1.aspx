<%@ Page Language="C#" %>
<script runat="server">
protected void Page_Load(object s, EventArgs e) {
    Response.ContentType = "text/plain";
    foreach (var p in System.IO.File.ReadAllLines("/tmp/w012a/ascx1.txt")) {
        try { var t = System.Web.Compilation.BuildManager.GetCompiledType(p); Response.Write("OK " + p + "\n"); }
        catch (Exception ex) { Response.Write("FAIL " + p + " :: " + ex.ToString().Substring(0, Math.Min(3000, ex.ToString().Length)) + "\n"); var ce = ex as System.Web.HttpCompileException; if (ce != null) foreach (System.CodeDom.Compiler.CompilerError er in ce.Results.Errors) Response.Write(er.ToString() + "\n"); }
    }
}
</script>
