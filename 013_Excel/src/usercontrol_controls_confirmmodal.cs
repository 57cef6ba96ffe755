public partial class usercontrol_controls_confirmmodal : System.Web.UI.UserControl {
    /// <summary>
    /// Kept in ViewState so it persists across postbacks; when unset, the getter stores
    /// "confirmDelete" as the default and returns it.
    /// </summary>
    public string ClickEvent {
        get {
            if (this.ViewState["ClickEvent"] == null) {
                this.ViewState["ClickEvent"] = "confirmDelete";
            }
            return (string)this.ViewState["ClickEvent"];
        }
        set {
            this.ViewState["ClickEvent"] = value;
        }
    }
    /// <summary>
    /// An unset value reads as an empty string, which is then saved in ViewState.
    /// </summary>
    public string OnClientClick {
        get {
            if (this.ViewState["OnClientClick"] == null) {
                this.ViewState["OnClientClick"] = "";
            }
            return (string)this.ViewState["OnClientClick"];
        }
        set {
            this.ViewState["OnClientClick"] = value;
        }
    }
    /// <summary>
    /// Like OnClientClick, defaults to an empty string that is stored on first read.
    /// </summary>
    public string ArgumentName {
        get {
            if (this.ViewState["ArgumentName"] == null) {
                this.ViewState["ArgumentName"] = "";
            }
            return (string)this.ViewState["ArgumentName"];
        }
        set {
            this.ViewState["ArgumentName"] = value;
        }
    }
}
