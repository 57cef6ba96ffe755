/*
 * Page code-behind for a card reader page that exposes two static page methods to client script.
 * SignOut signs the current user out through UserManger and returns "ok". DummySignIn attempts a
 * login from the given RFID tag, then returns a SignInResponse whose fields are set to literal
 * values, whatever the login produced.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;


using Ixnerix.DataAccessLayer;
using Ixnerix.BusinessLogic;
using Ixnerix.BusinessLogic.TimeReport;
using Ixnerix.MessageSystem;

using MELVALIN.Site.Structure;

public partial class Ajax_cardreader_CardReader : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// WebMethod on a public static method of a Page makes it callable as an ASP.NET AJAX page
	/// method, and the return value is serialized for the client.
	/// </summary>
	[WebMethod]
	public static string SignOut()
	{
		Ixnerix.BusinessLogic.UserManger manager = new Ixnerix.BusinessLogic.UserManger();
		manager.SignOutUser();
		return "ok";
	}

	[WebMethod]
	public static Object DummySignIn(string rfidTag)
	{
		SignInResponse signInResponse = new SignInResponse();

		Ixnerix.BusinessLogic.UserManger UM = new Ixnerix.BusinessLogic.UserManger();
		String message = "";
		UM.LoginWebUserFromRfId(rfidTag, out message);

		signInResponse.message = "Du är nu instämplad";
		signInResponse.success = false;
		signInResponse.start = true;
		signInResponse.station = "stationen";
		signInResponse.schema = "schemat";
		signInResponse.eventName = "PassNamn";
		signInResponse.eventStart = "10:00";
		signInResponse.eventEnd = "20:00";

		return signInResponse;
	}

	/// <summary>
	/// The lower-case property names become the field names of the serialized object that client
	/// script reads.
	/// </summary>
	public class SignInResponse
	{
		public string message { get; set; }
		public bool success { get; set; }
		public bool start { get; set; }
		public string station { get; set; }
		public string schema { get; set; }
		public string eventName { get; set; }
		public string eventStart { get; set; }
		public string eventEnd { get; set; }
	}

}
