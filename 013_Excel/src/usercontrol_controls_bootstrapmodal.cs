public partial class usercontrol_controls_bootstrapmodal : System.Web.UI.UserControl {
    /// <summary>
    /// Title and Body keep their values in ViewState so they survive postbacks; reading a property
    /// that was never set stores an empty string and returns it.
    /// </summary>
    public string Title {
        get {
            if (this.ViewState["Title"] == null) {
                this.ViewState["Title"] = "";
            }
            return (string)this.ViewState["Title"];
        }
        set {
            this.ViewState["Title"] = value;
        }
    }
    public string Body {
        get {
            if (this.ViewState["Body"] == null) {
                this.ViewState["Body"] = "";
            }
            return (string)this.ViewState["Body"];
        }
        set {
            this.ViewState["Body"] = value;
        }
    }
}
