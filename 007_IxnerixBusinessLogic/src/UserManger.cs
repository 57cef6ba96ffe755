/*
 * Business layer over the data-access UserManager singleton for users and their time and salary
 * balances. Users are read through a shared cache and stored fields are decrypted on the way out,
 * while passwords are hashed and fields encrypted before writes, with the matching cache keys
 * cleared before each change. The login methods check the password, the active flag and the
 * company licence date, then write a forms authentication cookie that LoadUserTicket later reads
 * back into HttpContext.Current.User. The flex time and overtime methods work out minute deltas
 * from stamp, report, attest, delete or reset events and store them as history rows through the
 * data layer. The salary methods turn each user's dated salary rows into cached date ranges that
 * GetSalaryFromDate looks up by date.
 */
using MELVALIN.Serialize;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Security.Claims;
using System.Security.Principal;
using System.Web;
using System.Web.Caching;
using System.Web.Security;

namespace Ixnerix.BusinessLogic
{
    /// <summary>
    /// Instances keep no per-user state: the only fields are the cipher and the cache key prefix
    /// lists. A fresh instance, as RemoveOvertimeByEvent and GetCompanySalaryList create, behaves
    /// the same as an existing one.
    /// </summary>
    public class UserManger
    {
        /// <summary>
        /// Shared two-way cipher. UpdateUser uses EncryptToString for email, bank account and
        /// clearing number, and the readers use TryToDecryptString to turn them back into plain
        /// text.
        /// </summary>
        readonly SimpleAes twoWay = new SimpleAes();

        /// <summary>
        /// Per-user cache prefixes. ClearCache appends the user id and deletes each resulting key
        /// exactly; for example, user_ plus the id is the key RetriveUser writes.
        /// </summary>
        readonly List<string> userCacheKeyList = new List<string> { "user_", "userExtended_", "GetActiveUserWithActiveCompanyByUserId_" };
        /// <summary>
        /// Per-company keys that readers build as prefix plus company id with nothing after it, so
        /// ClearCache deletes them by exact name.
        /// </summary>
        readonly List<string> companyCacheKeyList = new List<string> { "RetriveSystemUserFromCompanyId_", "GetCompanySalaryList_", "GetUsersExtendedListFromCompanyId_" };
        /// <summary>
        /// Per-company keys that readers extend with more text, such as an optionalCacheKey suffix
        /// or _ plus a schema repeater id. ClearCache therefore removes every key that starts with
        /// prefix plus company id.
        /// </summary>
        readonly List<string> companyCacheStartsWithKeyList = new List<string> { "GetUserListFromCompanyId_", "GetUserAllListFromCompanyId_", "GetUserIdListFromSchemaRepeaterId_" };

        /// <summary>
        /// Called before writes that change users. The all-companies list is dropped on every call.
        /// A null or empty id skips its group, so CreateUser with no pkId yet clears only the
        /// company keys.
        /// </summary>
        void ClearCache(string userId, string companyId)
        {
            CacheManager.DeleteCache("GetUserListFromAllCompanys");

            if (!string.IsNullOrEmpty(userId))
            {
                foreach (string item in userCacheKeyList)
                {
                    CacheManager.DeleteCache(item + userId);
                }
            }
            if (!string.IsNullOrEmpty(companyId))
            {
                foreach (string item in companyCacheKeyList)
                {
                    CacheManager.DeleteCache(item + companyId);
                }

                foreach (string item in companyCacheStartsWithKeyList)
                {
                    CacheManager.DeleteCacheStartsWith(item + companyId);
                }
            }

        }



        public tblUsers RetriveUserFromUsernameOrTele(string userUsernameOrTele)
        {
            return UserManager.Instance.RetriveUserFromUsernameOrTele(userUsernameOrTele);
        }

        public List<tblUsers> ListUsersByEmailCheckUserName(string email)
        {
            return UserManager.Instance.ListUsersByEmailCheckUserName(email);
        }

        /// <summary>
        /// Reads the user_ plus id entry. On a miss, or when useCache is false, it loads the user
        /// from the data layer and writes it back under the same key, so passing false also
        /// refreshes the cache.
        /// </summary>
        public tblUsers RetriveUser(string id, bool useCache = true)
        {
            string cacheKey = "user_" + id;
            // The as cast yields null both for a missing entry and for an entry of another type,
            // and both count as a miss.
            var found = CacheManager.RetriveCache(cacheKey) as tblUsers;
            if (found == null || !useCache)
            {
                found = UserManager.Instance.RetriveUser(id);
                CacheManager.CreateCache(cacheKey, found);
            }

            // Returns null when no user was found. Otherwise the stored ciphertext fields come
            // back decrypted.
            return DecryptUser(found);
        }

        /// <summary>
        /// Builds the per-request current user from the stored user, with the cache allowed. It
        /// goes into HttpContext.Current.Items, so it lasts for this request only and, unlike
        /// SaveUserTicket, writes nothing to the response.
        /// </summary>
        public bool CreateWebUser(string userId)
        {
            tblUsers user = RetriveUser(userId);

            WebUser webUser = new WebUser
            {
                UserLevel = user.UserLevel,
                pkId = userId,
                UserName = user.UserName,
                FullName = user.FirstName + " " + user.LastName,
                CompanyId = user.FkCompanyId,
                canViewAllSchema = user.canViewAllSchema
            };

            HttpContext.Current.Items["currentUser"] = webUser;

            return true;
        }


        /// <summary>
        /// Same cache-then-load pattern as RetriveUser under its own key, which ClearCache removes
        /// through userCacheKeyList.
        /// </summary>
        public tblUsers GetActiveUserWithActiveCompanyByUserId(string id, bool useCache = true)
        {
            string cacheKey = "GetActiveUserWithActiveCompanyByUserId_" + id;
            var found = CacheManager.RetriveCache(cacheKey) as tblUsers;

            if (found == null || !useCache)
            {
                found = UserManager.Instance.GetActiveUserWithActiveCompanyByUserId(id);
                CacheManager.CreateCache(cacheKey, found);
            }

            return DecryptUser(found);

        }


        /// <summary>
        /// Decrypts stored fields in place and returns the same object. Each field is decrypted
        /// only when it looks encrypted, so a user that has already been decrypted passes through
        /// unchanged.
        /// </summary>
        tblUsers DecryptUser(tblUsers user)
        {
            if (user == null)
            {
                return null;
            }

            // A plain address contains @, so only a non-blank value without one is treated as
            // ciphertext.
            if (!string.IsNullOrWhiteSpace(user.Email) && !user.Email.Contains("@"))
            {
                user.Email = twoWay.TryToDecryptString(user.Email);
            }

            // Only the first extended row is handled. With no extended row, decryption stops after
            // the email.
            tblUsersExtended extUser = user.tblUsersExtended.FirstOrDefault();
            if (extUser == null)
            {
                return user;
            }

            // Plain account numbers are expected to be 30 characters or fewer. A short value is
            // left as it is, and a longer stored value goes through TryToDecryptString.
            if (!string.IsNullOrWhiteSpace(extUser.bankAccount))
            {
                if (extUser.bankAccount.Length > 30) //långt som en krypterad string
                {
                    extUser.bankAccount = twoWay.TryToDecryptString(extUser.bankAccount);
                }
            }

            // Same rule with a 10-character limit: a value of 10 characters or fewer is kept as it
            // is.
            if (!string.IsNullOrWhiteSpace(extUser.clearingNumber))
            {
                if (extUser.clearingNumber.Length > 10) //långt som en krypterad string
                {
                    extUser.clearingNumber = twoWay.TryToDecryptString(extUser.clearingNumber);
                }
            }


            return user;
        }

        /// <summary>
        /// Overload for callers that don't need the new id; the out value is discarded.
        /// </summary>
        public bool CreateUser(tblUsers newUser, string companyId)
        {
            string strEmpty;

            return this.CreateUser(newUser, companyId, out strEmpty);

        }

        /// <summary>
        /// Creates a user only while a web user is logged in, and passes that user's pkId along to
        /// the data layer. Without a logged-in user, the out id is empty, nothing is written and
        /// the result is false.
        /// </summary>
        public bool CreateUser(tblUsers newUser, string companyId, out string pkId)
        {

            // Runs before the logged-in check, so caches are cleared even when the method then
            // returns false. newUser.pkId may still be empty here, in which case only the company
            // keys are removed.
            ClearCache(newUser.pkId, companyId);

            if (Util.RetriveCurrentWebUser() != null)
            {
                // The plain password on newUser is replaced by its hash before the data layer sees
                // it, so the caller's object holds the hash afterwards.
                newUser.Password = PasswordHash.CreateHash(newUser.Password);
                return UserManager.Instance.CreateUser(newUser, companyId, Util.RetriveCurrentWebUser().pkId, out pkId);
            }
            else
            {
                pkId = "";
                return false;
            }

        }


        /// <summary>
        /// Saves a user and the stored first extended row while a web user is logged in. It returns
        /// false without a logged-in user, or when the new hash is longer than 100 characters.
        /// </summary>
        public bool UpdateUser(tblUsers user, string companyId)
        {
            // Cache keys are cleared first, even on the paths that return false below.
            ClearCache(user.pkId, companyId);

            if (Util.RetriveCurrentWebUser() != null)
            {
                // Loaded straight from the data layer rather than the cache. This way the
                // comparison below sees the stored hash, and ext is the stored row that gets
                // updated.
                tblUsers stored = UserManager.Instance.RetriveUser(user.pkId);
                tblUsersExtended ext = stored.tblUsersExtended.FirstOrDefault();
                // A password equal to the stored value is the existing hash sent back, so it is
                // not hashed a second time. A blank value is likewise passed through without
                // hashing.
                if (!string.IsNullOrWhiteSpace(user.Password) && user.Password != stored.Password)
                {
                    user.Password = PasswordHash.CreateHash(user.Password);
                    // Returns before anything is written; the cache was already cleared above.
                    if (user.Password.Length > 100)
                    {
                        return false;
                    }
                }
                // An email containing @ is plain and gets encrypted. One without @ is taken as
                // already encrypted and stored as given.
                if (user.Email != null && user.Email.Contains("@"))
                {
                    user.Email = twoWay.EncryptToString(user.Email);
                }

                // Only these seven fields are copied from the incoming first extended row onto the
                // stored one, so the other stored fields stay. First() requires the incoming user
                // to carry at least one extended row whenever a stored one exists.
                if (ext != null)
                {
                    ext.cellPhone = user.tblUsersExtended.First().cellPhone;
                    ext.color = user.tblUsersExtended.First().color;
                    // Bank and clearing numbers are encrypted on every save. DecryptUser later
                    // decides by length whether to decrypt them.
                    ext.bankAccount = twoWay.EncryptToString(user.tblUsersExtended.First().bankAccount);
                    ext.clearingNumber = twoWay.EncryptToString(user.tblUsersExtended.First().clearingNumber);
                    ext.hourSalery = user.tblUsersExtended.First().hourSalery;
                    ext.timeBank = user.tblUsersExtended.First().timeBank;
                    ext.timeBankLastUpdate = user.tblUsersExtended.First().timeBankLastUpdate;
                }

                // The data layer receives the user and the separately merged extended row,
                // together with the logged-in user's pkId.
                return UserManager.Instance.UpdateUser(user, ext, companyId, Util.RetriveCurrentWebUser().pkId);
            }

            return false;
        }

        /// <summary>
        /// Creates a clock-in user with a new GUID id and a generated password. The plain password
        /// is returned through the out parameter, while only its hash is stored. Company and
        /// employee group are linked by entity key, from companyId and from user.FkEmployeeGroup.
        /// </summary>
        public bool CreateStafftimeUsers(tblUsers user, string companyId, out string password, out string pkId)
        {
            pkId = Guid.NewGuid().ToString();
            password = Common.Util.GetRandomPassword();
            // UserName is StaffTimer_ plus the new GUID, so each created user gets its own name.
            // ActiveToDate is 50 years from now, and the login count and work minutes start at
            // zero.
            tblUsers newUser = new tblUsers
            {
                pkId = pkId,
                FirstName = user.FirstName,
                LastName = user.LastName,
                UserName = "StaffTimer_" + pkId,
                Password = PasswordHash.CreateHash(password),
                UserLevel = (int)Constants.UserLevel.TimeUser,
                //Init
                Comments = "Skapad via stämpelklockan",
                LastLogin = new DateTime(2001, 1, 1),
                workMinutesPerDay = 0,
                ActiveToDate = DateTime.Now.AddYears(50),
                LoginCount = 0,
                PersonalNumber = user.PersonalNumber,
                tblCompanyReference = { EntityKey = new EntityKey("IxnerixEntities.tblCompany", "pkId", companyId) },
                tblEmployeeGroupReference = { EntityKey = new EntityKey("IxnerixEntities.tblEmployeeGroup", "pkId", user.FkEmployeeGroup) },
            };

            // Both the incoming user and the built user are passed to the data layer; no cache key
            // is cleared here.
            return DataAccessLayer.UserManager.Instance.CreateStafftimeUsers(user, newUser, companyId, pkId);

        }

        /// <summary>
        /// Hashes the new password before storing it. Unlike UpdateUser, no logged-in user is
        /// required and no cache key is cleared.
        /// </summary>
        public bool ChangeUserPswrd(string userId, string newPswrd)
        {
            newPswrd = PasswordHash.CreateHash(newPswrd);

            return UserManager.Instance.ChangeUserPswrd(userId, newPswrd);
        }

        /// <summary>
        /// Clears the user and company caches, then passes the schema ids to the data layer.
        /// </summary>
        public bool CreateUserSchemaView(string userId, string[] schemaIds, string companyId)
        {
            ClearCache(userId, companyId);

            return UserManager.Instance.CreateUserSchemaView(userId, schemaIds);
        }

        /// <summary>
        /// Sets a user's time bank minutes and date, saves them through UpdateUser and, if that
        /// save succeeds, writes a history row with the old and new values. Returns false without a
        /// logged-in user, for an unknown user, or when the save fails.
        /// </summary>
        public bool UpdateUserTimebankAndHistory(string userId, DateTime date, int minutes)
        {
            if (Util.RetriveCurrentWebUser() != null)
            {
                tblUsers user = RetriveUser(userId);
                if (user != null)
                {
                    // UpdateUser clears caches for the logged-in user's company, not for the
                    // edited user's FkCompanyId.
                    string sessionCompanyId = Util.RetriveCurrentWebUser().CompanyId;

                    // First() requires the user to have an extended row.
                    tblUsersExtended ext = user.tblUsersExtended.First();
                    if (ext != null)
                    {
                        // The old values are captured before the row is changed, because the same
                        // object is modified next.
                        int oldMinutes = ext.timeBank;
                        DateTime oldDate = ext.timeBankLastUpdate;

                        user.tblUsersExtended.First().timeBank = minutes;
                        user.tblUsersExtended.First().timeBankLastUpdate = date;

                        // The user came from RetriveUser, so its bank and clearing numbers are
                        // plain here, and UpdateUser encrypts them again on save.
                        bool saved = this.UpdateUser(user, sessionCompanyId);

                        if (saved)
                        {

                            // History is written only after a successful save, so a failed save
                            // leaves no history row.
                            return this.CreateUserTimebankHistory(userId, minutes, date, oldMinutes, oldDate);
                        }

                    }
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Builds a history row that links the edited user and the logged-in user by entity key. It
        /// needs a logged-in user, which UpdateUserTimebankAndHistory checks before calling.
        /// </summary>
        private bool CreateUserTimebankHistory(string userId, int newMinutes, DateTime newDate, int oldMinutes, DateTime oldDate)
        {
            tblUsersTimebankHistory item = new tblUsersTimebankHistory
            {
                createdDate = DateTime.Now,
                oldDate = oldDate,
                oldValue = oldMinutes,
                newDate = newDate,
                newValue = newMinutes,
                tblUsersReference = { EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId", userId) },
                tblUsersCreatedByReference = { EntityKey = new EntityKey("IxnerixEntities.tblUsers", "pkId", Util.RetriveCurrentWebUser().pkId) }

            };

            return UserManager.Instance.CreateUserTimebankHistory(item);

        }




        /// <summary>
        /// Clears the user and company caches, then removes the user's schema views.
        /// </summary>
        public bool DeleteUserSchemaView(string userId, string companyId)
        {
            ClearCache(userId, companyId);

            return UserManager.Instance.DeleteUserSchemaView(userId);
        }

        /// <summary>
        /// Clears the user and company caches before the delete, so no stale cached copy of the
        /// user stays behind.
        /// </summary>
        public bool DeleteUser(string userId, string companyId)
        {
            ClearCache(userId, companyId);

            return UserManager.Instance.DeleteUser(userId, companyId);
        }

        public bool SetUserUnionDealFk(string userId, string fkUnionDealId, string companyId)
        {

            ClearCache(userId, companyId);
            // Besides the user and company keys, this removes every cached entry whose key starts
            // with GetEventFromDateIdAndCompanyForSalary_ plus the company id.
            CacheManager.DeleteCacheStartsWith("GetEventFromDateIdAndCompanyForSalary_" + companyId);

            return UserManager.Instance.SetUserUnionDealFk(userId, fkUnionDealId);

        }



        // The LostPasswordService
        public bool ChangePswrdLink(string username)
        {

            // Sends a password reset link by SMS, email or both. It returns true on every path,
            // including unknown usernames, inactive users and logged exceptions, so the caller
            // can't tell from the result whether the username exists.
            try
            {
                var UserMgr = new UserManager(); // tjuvar min egna metod
                MessageManager messageMngr = MessageManager.Instance; // och meddelandehanteraren 

                // HÄMTA USER OCH USERDATA 
                // Hämta user på username med denna
                if (UserMgr.GetUserByUserLogin(username) == null)
                {
                    // returnera true, så att det ser ut som om mail och sms hanterats fastän det inte var en giltig användare.
                    return true;
                }

                // The login lookup runs a second time to get the id. The user is then loaded
                // through RetriveUser, so the email is already decrypted when it is used below.
                string userId = UserMgr.GetUserByUserLogin(username).pkId;
                var user = RetriveUser(userId);


                if (user != null)
                {
                    if (user.IsActive)
                    {
                        // Mobilnummer, om det inte finns får vi ett tomt värde, inget tel.nummer helt enkelt
                        string userTel = "";
                        bool hasTel = false; // Om denna är false så skickar vi inget sms
                        if (!string.IsNullOrEmpty(user.CellPhone))
                        {
                            userTel = user.CellPhone;
                            hasTel = true;
                        }

                        // emailadress
                        string userMail = "";
                        bool hasMail = false;                    // Samma här... false = skicka inget mail
                        if (!string.IsNullOrEmpty(user.Email))
                        {
                            userMail = user.Email;
                            hasMail = true;
                        }

                        // Generera länkens uniq-url i form av tokens

                        string userGenToken = "";
                        var jwt = new JwtManager();
                        userGenToken = jwt.GenerateToken(user.pkId, 20);
                        // A JWT is made of dot-separated parts. Each dot is replaced by $ before
                        // the token goes into the reset URL, so code that reads the link receives
                        // $ where the token had dots.
                        userGenToken = userGenToken.Replace(".", "$");


                        // Skapa och sätt ihop lösenordslänken med hjälp av tokenSetter
                        string passwordUrl = ConfigurationManager.AppSettings["resetPasswordUrl"];
                        // The configured resetPasswordUrl is used as a bare prefix, so it has to
                        // end exactly where the token should start.
                        passwordUrl = passwordUrl + userGenToken;

                        //Skapa en tiny-url från den setterade nya

                        Uri uriCreateTinyUrl = new Uri(ConfigurationManager.AppSettings["LinkShortenerUrl"] + Uri.EscapeDataString(passwordUrl));
                        WebClient wc = new WebClient();
                        // The request goes to LinkShortenerUrl plus the escaped reset link, and
                        // the response body is used unchanged as the link in the message. A
                        // failing request throws into the catch below, and no message is sent.
                        string smallUrlEnd = wc.DownloadString(uriCreateTinyUrl);


                        //SMS//  Skapa textmeddelandet, för länk SMS:et
                        string smsMsg;
                        smsMsg = "Återställning av lösenord för på ixnerix.se" + Environment.NewLine +
                                    Environment.NewLine +
                                    "Användarnamn: " + username + Environment.NewLine +
                                    Environment.NewLine +
                                    "Klicka på länken för att återställa ditt lösenord." + Environment.NewLine +
                                    smallUrlEnd + Environment.NewLine +
                                    Environment.NewLine +
                                    "Vänliga hälsningar," + Environment.NewLine +
                                    "Exempelföretaget AB";

                        // Brödtext för mail:et
                        string mailHtml;
                        // The mail body is the same plain text as the SMS.
                        mailHtml = smsMsg;


                        DateTime sendDate = DateTime.Now;
                        // One message object carries both the phone number and the email, each of
                        // which may be empty when the user has none.
                        var emailAndSmsMessage = messageMngr.GenerateMessageObjectForSending(
                            userTel,
                            "Återställning av lösenord",
                            smsMsg,
                            null,
                            MessageManager.MessageTypesId.LOST_PASSWORD,
                            user.FkCompanyId,
                            sendDate,
                            userMail,
                            mailHtml);

                        // hasMail and hasTel are passed in so that a channel without an address or
                        // number is left out.
                        messageMngr.SendMessageStaticFooter(emailAndSmsMessage, hasMail, hasTel, false);

                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged together with the username and then falls through to the
                // return true below.
                DBErrorLog.Log(null, "ChangePswrdLink", ex, username);
            }

            return true;

        }



        /// <summary>
        /// Checks credentials for the app without writing a cookie. When the password matches, the
        /// out level and id are filled even if the method then returns false for an inactive user
        /// or an expired licence, and reason holds the message. An unknown user or a wrong password
        /// returns false with all outs empty.
        /// </summary>
        public bool LoginAppUser(string username, string password, out string reason, out string userLevel, out string userId)
        {
            reason = "";
            userLevel = "";
            userId = "";

            var user = RetriveUserFromUsernameOrTele(username);

            if (user != null && PasswordHash.ValidatePassword(password, user.Password))
            {
                userLevel = user.UserLevel.ToString();
                userId = user.pkId;

                if (!user.IsActive)
                {
                    reason = "Din användare är inte aktiv.";
                    return false;
                }

                if (!string.IsNullOrEmpty(user.FkCompanyId))
                {
                    var company = CompanyManager.Instance.GetCompanyById(user.FkCompanyId);
                    var isInternal = EmployeeGroupDB.Instance.GetIsInternal(user.FkEmployeeGroup);
                    if (company != null)
                    {
                        // The licence counts as expired when the date part of activeToDate is
                        // before today. For example, an end on the 10th blocks logins from the
                        // 11th, while the 10th itself still passes. Users in an internal employee
                        // group are exempt, and administrators get an extra contact line added to
                        // reason.
                        if (company.activeToDate != null && company.activeToDate.Value.Date < System.DateTime.Now.Date && !isInternal)
                        {
                            reason = "Licensen för företaget dit din användare är kopplad är inte aktiv.";
                            if (user.UserLevel != null)
                            {
                                if (user.UserLevel.Value == (int)Constants.UserLevel.Administrator)
                                {
                                    reason += "<br />Om ni vill aktivera licensen igen, kontakta Exempelföretaget på sales@company.example eller ring 08-000 00 00.";
                                }
                            }
                            return false;
                        }
                    }
                }

                return true;
            }



            return false;
        }



        /// <summary>
        /// Overload that discards reason.
        /// </summary>
        public bool LoginWebUser(string username, string password, int expirationInMin, bool isPersistent)
        {
            string strEmpty = "";

            return LoginWebUser(username, password, expirationInMin, isPersistent, out strEmpty);
        }

        /// <summary>
        /// Password login for the website. On success it writes a forms authentication ticket valid
        /// for expirationInMin minutes from now. It returns false for inactive users, expired
        /// licences, bad credentials or any exception.
        /// </summary>
        public bool LoginWebUser(string username, string password, int expirationInMin, bool isPersistent, out string reason)
        {
            reason = "";

            try
            {
                var user = RetriveUserFromUsernameOrTele(username);

                if (user != null)
                {
                    if (PasswordHash.ValidatePassword(password, user.Password))
                    {
                        // Runs right after the password matches and before the active and licence
                        // checks, so logins refused by those checks are counted too.
                        UserManager.Instance.UpdateLoginCount(user);
                        if (!user.IsActive)
                        {

                            reason = "Din användare är inte aktiv.";
                            return false;
                        }

                        if (!string.IsNullOrEmpty(user.FkCompanyId))
                        {

                            var company = CompanyManager.Instance.GetCompanyById(user.FkCompanyId);
                            var isInternal = EmployeeGroupDB.Instance.GetIsInternal(user.FkEmployeeGroup);

                            if (company != null)
                            {
                                if (company.activeToDate != null && company.activeToDate.Value.Date < System.DateTime.Now.Date && !isInternal)
                                {
                                    reason = "Licensen för företaget dit din användare är kopplad är inte aktiv.";
                                    if (user.UserLevel != null)
                                    {
                                        if (user.UserLevel.Value == (int)Constants.UserLevel.Administrator)
                                        {
                                            reason += "<br />Om ni vill aktivera licensen igen, kontakta Exempelföretaget på sales@company.example eller ring 08-000 00 00.";
                                        }
                                    }

                                    return false;
                                }
                            }
                        }

                        // The ticket carries the user's own FkCompanyId and canViewAllSchema.
                        return SaveUserTicket(1, user, DateTime.Now, DateTime.Now.AddMinutes(expirationInMin), isPersistent);
                    }
                    else
                    {
                        // Logging of a failed password depends on the LoginErrorLog app setting. A
                        // missing or non-boolean value makes bool.Parse throw, and the outer catch
                        // logs that.
                        if (bool.Parse(ConfigurationManager.AppSettings["LoginErrorLog"]))
                        {
                            string errorDescr = string.Format("{0} skrev fel lösenord.", user.FullName);
                            DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "LoginWebUser", errorDescr, new Exception(), username);
                        }
                    }
                }
                else
                {
                    // For an unknown user the same setting is read inside its own try, so a parse
                    // failure here is dropped silently and the method returns false.
                    try
                    {

                        if (bool.Parse(ConfigurationManager.AppSettings["LoginErrorLog"]))
                        {
                            string errorDescr = string.Format("En användare försökte logga in med användarnamnet: {0}.", username);
                            DBErrorLog.Log(null, GetType().FullName, "LoginWebUser", errorDescr, new ArgumentNullException(), "Användare");
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception from the steps above ends here and the method returns false.
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "LoginWebUser", ex, username);
            }




            return false;
        }

        /// <summary>
        /// Writes the ticket without checking a password, the active flag or the licence; the
        /// caller supplies a user it has already identified.
        /// </summary>
        public bool LoginWebUserWithSSN(tblUsers user, int expirationInMin, bool isPersistent)
        {
            return SaveUserTicket(1, user, System.DateTime.Now, System.DateTime.Now.AddMinutes(expirationInMin), isPersistent);
        }

        /// <summary>
        /// Login by RFID tag. There is no password, and the ticket lasts 5 minutes and is not
        /// persistent. The active and licence checks match LoginWebUser, except that the licence
        /// check doesn't look at the employee group's internal flag. Any exception returns false
        /// without logging.
        /// </summary>
        public bool LoginWebUserFromRfId(string rfId, out string reason)
        {
            reason = "";
            try
            {
                var user = UserManager.Instance.GetUserByRfId(rfId);
                if (user != null)
                {
                    if (!user.IsActive)
                    {
                        reason = "Din användare är inte aktiv.";
                        return false;
                    }

                    if (!string.IsNullOrEmpty(user.FkCompanyId))
                    {
                        var company = CompanyManager.Instance.GetCompanyById(user.FkCompanyId);
                        if (company != null)
                        {
                            if (company.activeToDate != null && company.activeToDate.Value.Date < System.DateTime.Now.Date)
                            {
                                reason = "Licensen för företaget dit din användare är kopplad är inte aktiv.";
                                if (user.UserLevel != null)
                                {
                                    if (user.UserLevel.Value == (int)Constants.UserLevel.Administrator)
                                    {
                                        reason += "<br />Om ni vill aktivera licensen igen, kontakta Exempelföretaget på sales@company.example eller ring 08-000 00 00.";
                                    }
                                }

                                return false;
                            }
                        }
                    }

                    return SaveUserTicket(1, user, System.DateTime.Now, System.DateTime.Now.AddMinutes(5), false);
                }
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }



        /// <summary>
        /// Returns false for a null user without building a ticket. Otherwise it uses the user's
        /// own company and canViewAllSchema.
        /// </summary>
        public bool SaveUserTicket(int version, tblUsers user, DateTime issuedate, DateTime expiration, bool isPersistent)
        {
            return (user != null) && SaveUserTicket(version, user, issuedate, expiration, isPersistent, user.FkCompanyId, user.canViewAllSchema);
        }
        /// <summary>
        /// Encrypts a forms authentication ticket carrying the user's data and adds it as the forms
        /// cookie on the current response. companyId and canViewAllSchema may differ from the
        /// user's own values. On any exception the attempt is logged, the user is signed out and
        /// false is returned.
        /// </summary>
        public bool SaveUserTicket(int version, tblUsers user, DateTime issuedate, DateTime expiration, bool isPersistent, string companyId, bool? canViewAllSchema)
        {
            bool returnValue = true;

            try
            {
                string userName = user.FirstName + " " + user.LastName;
                // The JSON array keeps a fixed order: level, id, user name, full name, company id,
                // then the view-all flag. LoadUserTicket passes this string to new WebUser, so any
                // change in order or count has to match what that constructor reads.
                List<object> cookieData = new List<object>
                {
                    user.UserLevel,
                    user.pkId,
                    user.UserName,
                    userName,
                    companyId
                };
                // A null flag is stored as true.
                if (canViewAllSchema != null)
                {
                    cookieData.Add(canViewAllSchema.Value);
                }
                else
                {
                    cookieData.Add(true);
                }

                string userData = cookieData == null ? "" : cookieData.SerializeJson();
                // The ticket's name is the full name, not UserName.
                string ticket = FormsAuthentication.Encrypt(new FormsAuthenticationTicket(version, userName,
                    issuedate, expiration, isPersistent, userData));
                HttpCookie cookie = new HttpCookie(FormsAuthentication.FormsCookieName, ticket);

                // A persistent cookie expires in six months, whatever the ticket's own expiration.
                // A non-persistent one gets no Expires and ends with the browser session.
                if (isPersistent)
                {
                    cookie.Expires = DateTime.Now.AddMonths(6);
                }


                HttpContext.Current.Response.Cookies.Add(cookie);



            }
            catch (Exception ex)
            {
                DBErrorLog.Log(null, "UserManager", "SaveUserTicket", "Problem log in", ex, version, user, issuedate, expiration, isPersistent, companyId);
                try
                {
                    SignOutUser();
                }
                catch (Exception ex2)
                {
                    DBErrorLog.Log(null, "UserManager", "SaveUserTicket - SignOutUser", "Problem log in", ex2, version, user, issuedate, expiration, isPersistent, companyId);
                }
                returnValue = false;
            }

            return returnValue;
        }



        /// <summary>
        /// Restores the current principal from the forms cookie. A missing or unreadable ticket
        /// signs the user out instead.
        /// </summary>
        public void LoadUserTicket()
        {
            FormsAuthenticationTicket ticket = readTicket();

            if (ticket != null)
            {
                try
                {
                    // An exception while building WebUser from the ticket data signs the user out
                    // rather than leaving a partly set principal.
                    HttpContext.Current.User = new WebUser(ticket.UserData);
                }
                catch (Exception)
                {
                    SignOutUser();
                }
            }
            else
            {
                SignOutUser();
            }
        }

        /// <summary>
        /// Returns the decrypted ticket from the request's forms cookie. It returns null when there
        /// is no cookie, when its value is empty, or when decryption fails.
        /// </summary>
        FormsAuthenticationTicket readTicket()
        {
            FormsAuthenticationTicket ticket = null;

            HttpContext context = HttpContext.Current;

            HttpCookie cookie = null;
            string cookieTxt = string.Empty;

            cookie = context.Request.Cookies[FormsAuthentication.FormsCookieName];
            cookieTxt = cookie == null ? string.Empty : cookie.Value;

            try
            {
                if (!string.IsNullOrEmpty(cookieTxt))
                {
                    // FormsAuthentication.Decrypt throws on data it can't read. That case is
                    // logged and signs the user out here, and LoadUserTicket then signs out again
                    // because the result is null.
                    ticket = FormsAuthentication.Decrypt(cookieTxt);
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, "FormsAuthenticationTicket", ex);
                SignOutUser();
            }

            return ticket;
        }




        /// <summary>
        /// Clears forms authentication, expires the auth and session cookies, and abandons the
        /// session. LoadUserTicket, readTicket and SaveUserTicket all call it when they fail.
        /// </summary>
        public void SignOutUser()
        {
            FormsAuthentication.SignOut();

            HttpContext context = HttpContext.Current;


            try
            {
                // Only cookies the browser sent are looked at, so a cookie missing from the
                // request is not expired here.
                foreach (string key in context.Request.Cookies.AllKeys)
                {
                    try
                    {
                        // Setting Expires ten days in the past on the response cookie tells the
                        // browser to delete it. Each key has its own try, so one failure doesn't
                        // stop the rest.
                        if (key == ".IXNERIX" || key == "ASP.NET_SessionId")
                            context.Response.Cookies[key].Expires = DateTime.Now.AddDays(-10);
                    }
                    catch (Exception exkey)
                    {
                        DBErrorLog.Log("UserManager", "SignOutUser", exkey);
                    }


                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log("UserManager", "SignOutUser", ex);
            }
            // Session can be null, for example in a handler without session state, so Abandon is
            // called only when a session exists.
            if (context.Session != null)
            {
                context.Session.Abandon();
            }


        }






        /// <summary>
        /// Resolves the user ids linked to a schema repeater against the company's cached user
        /// list. Ids not found there are dropped, and the result keeps the order of the id list.
        /// The id list itself is read from the data layer on every call.
        /// </summary>
        public List<tblUsers> GetUserListFromSchemaRepeaterId(string schemaRepeaterId, string companyId)
        {
            string cacheKey = "GetUserIdListFromSchemaRepeaterId_" + companyId + "_" + schemaRepeaterId;
            var found = HttpContext.Current.Cache[cacheKey];
            List<string> userIds = UserManager.Instance.GetUserIdListFromSchemaRepeaterId(schemaRepeaterId);
            List<tblUsers> users = new List<tblUsers>();
            // Comes from the cache when possible, with emails already decrypted, so the returned
            // users are the cached objects.
            var userList = GetUserListFromCompanyId(companyId);
            foreach (string userId in userIds)
            {
                var repUser = userList.FirstOrDefault(x => x.pkId == userId);
                if (repUser != null)
                {
                    users.Add(repUser);
                }

            }

            return users;
        }


        /// <summary>
        /// Cached per company. On a hit, the value is read once more through CacheManager.
        /// </summary>
        public List<tblUsers> RetriveSystemUserFromCompanyId(string companyId)
        {
            string cacheKey = "RetriveSystemUserFromCompanyId_" + companyId;
            var found = HttpContext.Current.Cache[cacheKey] as List<tblUsers>;

            if (found == null)
            {
                found = UserManager.Instance.RetriveSystemUserFromCompanyId(companyId);
                CacheManager.CreateCache(cacheKey, found);
            }
            else
            {
                found = (List<tblUsers>)CacheManager.RetriveCache(cacheKey);
            }

            return found;

        }

        /// <summary>
        /// The cross-company user list is cached with the extra arguments 10 and Normal priority,
        /// and every ClearCache call deletes it.
        /// </summary>
        public List<tblUsers> GetUserListFromAllCompanys()
        {

            string cacheKey = "GetUserListFromAllCompanys";
            var found = HttpContext.Current.Cache[cacheKey] as List<tblUsers>;
            if (found == null)
            {
                found = UserManager.Instance.GetUserListFromAllCompanys();

                CacheManager.CreateCache(cacheKey, found, 10, CacheItemPriority.Normal);
            }
            return found;
        }

        /// <summary>
        /// Cached per company and suffix. Emails are decrypted before caching, so the cache holds
        /// plain emails. Returns null after logging on any exception, so callers have to handle
        /// null.
        /// </summary>
        public List<DataAccessLayer.tblUsers> GetSchemaSetterAndAdminListFromCompanyId(string companyId, string optionalCacheKey = "")
        {
            try
            {

                string cacheKey = "GetSchemaSetterAndAdminListFromCompanyId_" + companyId + optionalCacheKey;
                var found = (List<tblUsers>)CacheManager.RetriveCache(cacheKey);

                if (found == null)
                {
                    found = UserManager.Instance.GetSchemaSetterAndAdminListFromCompanyId(companyId);

                    foreach (var fu in found)
                    {
                        // Every non-blank email goes through TryToDecryptString here, without the
                        // @ test that DecryptUser uses.
                        if (!string.IsNullOrWhiteSpace(fu.Email))
                        {
                            fu.Email = twoWay.TryToDecryptString(fu.Email);
                        }
                    }


                    CacheManager.CreateCache(cacheKey, found);
                    return found;
                }
                else
                {
                    return found;
                }
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex);
                return null;
            }

        }

        /// <summary>
        /// Same caching and email decryption as GetSchemaSetterAndAdminListFromCompanyId, but with
        /// no catch. ClearCache removes every suffix variant by prefix. Bank fields on the extended
        /// rows are left as stored.
        /// </summary>
        public List<DataAccessLayer.tblUsers> GetUserListFromCompanyId(string companyId, string optionalCacheKey = "")
        {
            string cacheKey = "GetUserListFromCompanyId_" + companyId + optionalCacheKey;
            var found = (List<tblUsers>)CacheManager.RetriveCache(cacheKey);

            if (found == null)
            {
                found = UserManager.Instance.GetUserListFromCompanyId(companyId);

                foreach (var item in found)
                {
                    if (!string.IsNullOrWhiteSpace(item.Email))
                    {
                        item.Email = twoWay.TryToDecryptString(item.Email);
                    }
                }

                CacheManager.CreateCache(cacheKey, found);

            }

            return found;
        }

        /// <summary>
        /// Cached like GetUserListFromCompanyId, but emails stay exactly as stored.
        /// </summary>
        public List<DataAccessLayer.tblUsers> GetUserAllListFromCompanyId(string companyId, string optionalCacheKey = "")
        {
            string cacheKey = "GetUserAllListFromCompanyId_" + companyId + optionalCacheKey;
            var found = (List<tblUsers>)CacheManager.RetriveCache(cacheKey);

            if (found == null)
            {
                found = UserManager.Instance.GetUserAllListFromCompanyId(companyId);
                CacheManager.CreateCache(cacheKey, found);
            }

            return found;
        }

        public int GetCountOfUserName(string userName)
        {
            // Count of users with this user name, straight from the data layer with no caching.
            return UserManager.Instance.GetCountOfUserName(userName);
        }

        /// <summary>
        /// Single-day window: stop is start plus one day, so a start at midnight covers that
        /// calendar day.
        /// </summary>
        public int GetCountOfLogedinUserByDate(string companyId, DateTime start)
        {
            return UserManager.Instance.GetCountOfLogedinUserByDate(companyId, start, start.AddDays(1));
        }

        public int GetCountOfLogedinUserByDate(string companyId, DateTime start, DateTime stop)
        {
            return UserManager.Instance.GetCountOfLogedinUserByDate(companyId, start, stop);
        }

        // Job Warnings -----------------------------------------------------------------------
        public bool CreateJobWarning(tblUserJobWarnings warning)
        {
            // The job warning methods pass straight through to the data layer with no caching.
            return UserManager.Instance.CreateJobWarning(warning);
        }

        public List<tblUserJobWarnings> GetUserJobWarningsByUserId(string userId)
        {
            return UserManager.Instance.GetUserJobWarningsByUserId(userId);
        }

        public bool DeleteJobWarning(string warningId)
        {
            return UserManager.Instance.DeleteJobWarning(warningId);
        }
        // (END) Job Warnings ------------------------------------------------------------------------------

        // RefreshToken -----------------------------------------------------------------------
        public string CreateOrUpdateUserRefreshToken(string userId)
        {
            // The refresh token methods pass straight through to the data layer with no caching.
            return UserManager.Instance.CreateOrUpdateUserRefreshToken(userId);
        }

        public List<pGetUserRefreshToken_Result> GetUserRefreshToken(string userId)
        {
            return UserManager.Instance.GetUserRefreshToken(userId);
        }

        public bool DeleteUserRefreshToken(string userId)
        {
            return UserManager.Instance.DeleteUserRefreshToken(userId);
        }
        // (END) RefreshToken ------------------------------------------------------------------------------
        // Flex Time ---------------------------------------------------------------------------
        public object CreateOrUpdateFlexTime(string userId, string eventId, int flexSaldo, string modifiedBy, int triggerId)
        {
            // Clears the user's flex caches, then stores flexSaldo minutes for the event with the
            // current time. Returns the data layer's result, or -1 after logging if anything
            // throws, including a null user from RetriveUser.
            try
            {
                var user = RetriveUser(userId);
                var companyId = user.FkCompanyId;

                List<string> cacheClearList = new List<string>();
                cacheClearList.Add("FlexTimeList_" + userId);
                cacheClearList.Add("ListFlexTimeHistoryByFlexId" + userId);
                // The company list key with the flextid suffix is removed by exact name here, not
                // by prefix.
                cacheClearList.Add("GetUserAllListFromCompanyId_" + companyId + "flextid");

                foreach (string item in cacheClearList)
                {
                    CacheManager.DeleteCache(item);
                }



                return UserManager.Instance.CreateOrUpdateFlexTime(userId, eventId, flexSaldo, DateTime.Now, modifiedBy, triggerId);
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex);
                return -1;
            }
        }

        public List<tblFlexTime> ListFlexTimes(string userId)
        {
            // History-free list of the user's flex records, read straight from the data layer.
            return UserManager.Instance.ListFlexTimes(userId);
        }

        public tblFlexTime GetFlexTimeByUserId(string userId)
        {
            return UserManager.Instance.GetFlexTimeByUserId(userId);
        }

        /// <summary>
        /// Passes the flex user string to the data layer, then clears the company user list and
        /// every user_ entry. Returns false after logging on failure.
        /// </summary>
        public bool UpdateFlexUsers(string usersWithFlex, string companyId)
        {
            try
            {
                UserManager.Instance.UpdateFlexUsers(usersWithFlex, companyId);
                CacheManager.DeleteCache("GetUserListFromCompanyId_" + companyId);
                CacheManager.DeleteCacheStartsWith("user_");    // RetriveUser's copies still hold the old HasFlex
                return true;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex, usersWithFlex);
                return false;
            }
        }

        public List<tblFlexTimeHistory> ListFlexTimeHistoryByFlexId(int flexTimeId, string userId)
        {
            return UserManager.Instance.ListFlexTimeHistoryByFlexId(flexTimeId, userId);
        }

        public void CallFlexSaldo(tblEvent currentEvent, string currentUserId, int triggerId)
        {
            // Entry point for an event change that has neither a stamp nor an attest row.
            FlexSaldo(currentEvent, currentUserId, triggerId);
        }
        public void CallFlexSaldo(tblStaffTime staffTime, string currentUserId, int triggerId)
        {
            // A stamp without an event is ignored. Otherwise the event is reloaded by the stamp's
            // event id, so FlexSaldo works on the full event record.
            if (staffTime.tblEvent == null)
            {
                return;
            }
            var currentEvent = EventDB.Instance.RetriveEvent(staffTime.tblEvent.pkId);
            this.FlexSaldo(currentEvent, currentUserId, triggerId, staffTime);
        }
        public void CallFlexSaldo(tblAttestedTimes attestedTimes, string currentUserId, int triggerId)
        {
            if (attestedTimes.tblEvent == null)
            {
                return;
            }
            // Same reload for an attest row, which is passed as the fifth argument.
            var currentEvent = EventDB.Instance.RetriveEvent(attestedTimes.tblEvent.pkId);

            this.FlexSaldo(currentEvent, currentUserId, triggerId, null, attestedTimes);
        }

        /// <summary>
        /// Applies a reset to each user with trigger Nollställt and returns each FlexSaldo result
        /// in input order. A null entry means flex is off for that user's company or that the call
        /// failed. An exception in the loop logs and returns null for the whole list.
        /// </summary>
        public List<object> CallFlexSaldo(List<string> userIdList, string currentUserId, int resetAction)
        {
            try
            {
                List<object> resultList = new List<object>();

                foreach (var item in userIdList)
                {
                    resultList.Add(FlexSaldo(item, currentUserId, (int)Constants.FlexTimeTrigger.Nollställt, resetAction));
                }

                return resultList;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex);
                return null;
            }
        }


        /// <summary>
        /// Computes the flex minutes caused by one event change and stores them through
        /// CreateOrUpdateFlexTime. User, event and company come from the stamp when one is given,
        /// and from the event otherwise. Nothing is stored when the company's UseFlexSaldo setting
        /// is missing, null or false, and exceptions are logged and swallowed.
        /// </summary>
        void FlexSaldo(tblEvent currentEvent, string currentUserId, int triggerId, tblStaffTime staffTime = null, tblAttestedTimes attestedTimes = null)
        {
            try
            {
                int result = 0;
                List<int> flexStartTriggerList = new List<int> { (int)Constants.FlexTimeTrigger.Inloggad, (int)Constants.FlexTimeTrigger.StämplatIn, (int)Constants.FlexTimeTrigger.StämplatUt };
                string userId, eventId, companyId;
                if (staffTime != null)
                {
                    userId = staffTime.FkUserId;
                    eventId = staffTime.tblEvent.pkId;
                    companyId = staffTime.FkComapnyId;
                }
                else
                {
                    userId = currentEvent.FkUserId;
                    eventId = currentEvent.pkId;
                    companyId = currentEvent.FKCompanyId;
                }

                var flexUseSetting = CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(companyId, (int)Constants.CompanySettings.UseFlexSaldo);

                // The first test short-circuits on a null setting, so .Value is read only when the
                // setting holds a value.
                if ((flexUseSetting == null ? true : !flexUseSetting.val_bool.HasValue) || (!flexUseSetting.val_bool.Value))
                {
                    return;
                }

                // Each trigger chooses how the delta is found. Any other trigger gives 0, which is
                // still stored below.
                switch (triggerId)
                {
                    case (int)Constants.FlexTimeTrigger.StämplatIn:
                    case (int)Constants.FlexTimeTrigger.StämplatUt:
                        result = FlexSaldoInOrOut(staffTime, currentEvent, triggerId);
                        break;
                    case (int)Constants.FlexTimeTrigger.Rapporterat:
                        if (staffTime != null)
                        {
                            // Reported time is the desired minutes minus the event type's time
                            // unit; for example, 480 desired and a 450 unit give 30.
                            result = (staffTime.DesiredWorkingTotalMinutes) - (currentEvent.tblEventType.TimeUnit);
                        }
                        else
                        {
                            // Without a stamp the report is undone by storing the negative of what
                            // earlier report rows for this event stored.
                            result = RemoveAttestOrReportFlexSaldo(userId, eventId, triggerId);
                        }
                        break;
                    case (int)Constants.FlexTimeTrigger.Attesterat:
                        if (attestedTimes != null)
                        {
                            // With an attest row the delta is the attested length against the
                            // original length; without one, earlier attest rows are reversed.
                            result = FlexSaldoAttestTimes(currentEvent, attestedTimes);
                        }
                        else
                        {
                            result = RemoveAttestOrReportFlexSaldo(userId, eventId, triggerId);
                        }
                        break;
                    case (int)Constants.FlexTimeTrigger.TagitBortTid:
                        // Deleting time reverses every history row of the event, whatever its
                        // trigger.
                        result = DeleteEventChangeFlexSaldo(userId, eventId);
                        break;
                    default:
                        result = 0;
                        break;
                }
                //ta bort om det finns ett givet värde (och inte login)
                if ((staffTime != null) || (attestedTimes != null))
                {
                    // For report and attest computed from a stamp or attest row, minutes already
                    // stored for this event are subtracted so that only the change is written. For
                    // example, attest gives 60 and the event's history sums to 20, so 40 is
                    // written. Triggers in flexStartTriggerList keep their full value.
                    if (!flexStartTriggerList.Contains(triggerId))
                    {
                        var removeThis = ValueToRemove(userId, eventId);
                        result = (result - removeThis);
                    }
                }


                // The result is stored even when it is 0.
                CreateOrUpdateFlexTime(userId, eventId, result, currentUserId, triggerId);






            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex);
            }
        }

        /// <summary>
        /// Minutes gained by stamping, where an early stamp-in or a late stamp-out counts as
        /// positive. For example, stamping in at 07:50 for an 08:00 start gives +10, and stamping
        /// out at 17:20 after a 17:00 end gives +20. A missing stamp time, another trigger or an
        /// error gives 0.
        /// </summary>
        int FlexSaldoInOrOut(tblStaffTime item, tblEvent currentEvent, int triggerId)
        {
            try
            {
                TimeSpan diff = new TimeSpan(0, 0, 0);

                if (triggerId == (int)Constants.FlexTimeTrigger.StämplatIn)
                {
                    if (item.DateIn != null)
                    {
                        diff = currentEvent.WorkStartDateTime - (DateTime)item.DateIn.Value; //nytid av
                    }

                }
                else if (triggerId == (int)Constants.FlexTimeTrigger.StämplatUt)
                {
                    if (item.DateOut != null)
                    {
                        diff = ((DateTime)item.DateOut.Value - currentEvent.WorkEndDateTime);
                    }

                }

                // Floor rounds down, so -4.5 minutes becomes -5 while +4.5 becomes 4.
                return (int)Math.Floor(diff.TotalMinutes);
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the difference in minutes between the attested length and the original scheduled
        /// length, each minus its break. For example, attested 08:00–17:00 with a 60-minute break
        /// is 480, and original 08:00–16:00 with a 60-minute break is 420, so the result is 60.
        /// With no event type or no attest row the result is 0.
        /// </summary>
        int FlexSaldoAttestTimes(tblEvent currentEvent, tblAttestedTimes attestedTimes)
        {
            try
            {
                int result = 0;

                if (currentEvent.tblEventType != null && attestedTimes != null)
                {
                    TimeSpan newSchema;

                    TimeSpan newBreak = new TimeSpan(0, 0, 0, 0, 0);
                    // The break for the new time comes from the event type, while the original
                    // break below comes from the attest row.
                    if (currentEvent.tblEventType.BreakInMinutes != null)
                    {
                        newBreak = TimeSpan.FromMinutes(currentEvent.tblEventType.BreakInMinutes.Value);
                    }


                    // An end that is not after the start is read as running past midnight: 22:00
                    // to 06:00 gives 24h minus 16h, which is 8h. Equal times give 24 hours.
                    if (attestedTimes.attestedEndTime > attestedTimes.attestedStartTime)
                    {
                        newSchema = attestedTimes.attestedEndTime - attestedTimes.attestedStartTime;
                    }
                    else
                    {
                        newSchema = new TimeSpan(24, 0, 0) - (attestedTimes.attestedStartTime - attestedTimes.attestedEndTime);
                    }

                    if (newBreak > new TimeSpan(0, 0, 0))
                    {
                        newSchema -= newBreak;
                    }


                    TimeSpan originalSchema;

                    TimeSpan originalBreak = TimeSpan.FromMinutes(attestedTimes.originalBreakInMinutes);

                    // Same past-midnight rule for the original scheduled times.
                    if (attestedTimes.originalSchehmaEndTime > attestedTimes.originalSchemaStartTime)
                    {
                        originalSchema = attestedTimes.originalSchehmaEndTime - attestedTimes.originalSchemaStartTime;
                    }
                    else
                    {
                        originalSchema = new TimeSpan(24, 0, 0) - (attestedTimes.originalSchemaStartTime - attestedTimes.originalSchehmaEndTime);
                    }

                    if (originalBreak > new TimeSpan(0, 0, 0))
                    {
                        originalSchema -= originalBreak;
                    }

                    // Floor of the minute difference, so a negative fraction rounds toward the
                    // more negative value.
                    result = (int)Math.Floor(newSchema.TotalMinutes - originalSchema.TotalMinutes);

                }




                return result;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex);
                return 0;
            }
        }

        /// <summary>
        /// Sum of the history minutes already stored for this event, across all triggers. Returns 0
        /// without a flex record, with no matching rows, or on error.
        /// </summary>
        int ValueToRemove(string userId, string eventId)
        {
            try
            {
                var flextime = this.GetFlexTimeByUserId(userId);
                if (flextime == null)
                {
                    return 0;
                }

                var flexTimeId = flextime.pkId;

                var resultList = this.ListFlexTimeHistoryByFlexId(flexTimeId, userId).Where(e => !string.IsNullOrWhiteSpace(e.fkEventId) && e.fkEventId == eventId).ToList();

                return resultList.Any() ? resultList.Sum(e => e.flexSaldo) : 0;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex);
                return 0;
            }
        }

        /// <summary>
        /// Negative of all history minutes of the event; for example, rows of 30 and -10 give -20.
        /// </summary>
        int DeleteEventChangeFlexSaldo(string userId, string eventId)
        {
            var found = this.FlexTimeHistoryList(userId).Where(e => e.fkEventId == eventId).ToList();

            if (found.Any())
            {
                return -found.Sum(e => e.flexSaldo);
            }

            return 0;
        }

        /// <summary>
        /// Negative of the rows for this event and this trigger only. Returns 0 when nothing
        /// matches or on error.
        /// </summary>
        int RemoveAttestOrReportFlexSaldo(string userId, string eventId, int flexTimeTriggerId)
        {
            try
            {
                var found = this.FlexTimeHistoryList(userId).Where(e => e.fkEventId == eventId && e.fkTriggerId == flexTimeTriggerId).ToList();

                if (found.Any())
                {
                    return -found.Sum(e => e.flexSaldo);
                }

                return 0;
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex);
                return 0;
            }
        }

        /// <summary>
        /// Resets or adjusts a user's balance without an event. resetAction chooses the reset
        /// delta, and for trigger Ändrat newFlexSaldo is added to it. For example, a balance of 90
        /// with Nollställ and Ändrat with 30 stores -60. Returns null when flex is off for the
        /// company or on error.
        /// </summary>
        public object FlexSaldo(string userId, string currentUserId, int triggerId, int resetAction, int newFlexSaldo = 0)
        {
            try
            {
                var user = RetriveUser(userId);
                var companyId = user.FkCompanyId;
                var flexUseSetting = CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(companyId, (int)Constants.CompanySettings.UseFlexSaldo);

                // Same three off cases as in the event FlexSaldo: a missing setting, no value, or
                // false.
                if (flexUseSetting == null ? true : (!flexUseSetting.val_bool.HasValue) ? true : !flexUseSetting.val_bool.Value)
                {
                    return null;
                }
                int saldoValue;

                switch (resetAction)
                {

                    case (int)Constants.FlexTimeReset.Nollställ:
                        saldoValue = ResetFlexSaldo(userId);
                        break;
                    case (int)Constants.FlexTimeReset.MaxMinSaldo:
                        saldoValue = ResetFlexSaldo(userId, companyId);
                        break;
                    default:
                        saldoValue = 0;
                        break;
                }
                if (triggerId == (int)Constants.FlexTimeTrigger.Ändrat)
                {
                    saldoValue += newFlexSaldo;
                }

                // Stored with an empty event id, so ValueToRemove and the event-based reversals
                // never pick it up.
                return CreateOrUpdateFlexTime(userId, "", saldoValue, currentUserId, triggerId);
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName, ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the delta that brings the balance to zero; for example, a balance of 90 returns
        /// -90. Without a flex record it returns 0.
        /// </summary>
        int ResetFlexSaldo(string userId)
        {
            var flextime = this.GetFlexTimeByUserId(userId);
            if (flextime != null)
            {
                return -flextime.flexSaldo;
            }

            return 0;
        }

        /// <summary>
        /// Returns the delta that clamps the balance into the company's MinSaldo and MaxSaldo
        /// settings. A balance within range, or no settings, returns 0. For example, max 480 and a
        /// balance of 600 return -120, and min -120 and a balance of -300 return 180. Max is
        /// checked first.
        /// </summary>
        int ResetFlexSaldo(string userId, string companyId)
        {
            var flextime = this.GetFlexTimeByUserId(userId);

            var maxFlexSaldoSetting = CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(companyId, (int)Constants.CompanySettings.MaxSaldo);
            var minFlexSaldoSetting = CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(companyId, (int)Constants.CompanySettings.MinSaldo);

            if (maxFlexSaldoSetting != null)
            {
                if (maxFlexSaldoSetting.val_int != null)
                {
                    if (flextime.flexSaldo > (maxFlexSaldoSetting.val_int.Value))
                    {
                        return (-flextime.flexSaldo) + maxFlexSaldoSetting.val_int.Value;
                    }
                }
            }
            if (minFlexSaldoSetting != null)
            {
                if (minFlexSaldoSetting.val_int != null)
                {
                    if (flextime.flexSaldo < (minFlexSaldoSetting.val_int.Value))
                    {
                        return (-flextime.flexSaldo) + minFlexSaldoSetting.val_int.Value;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns all history rows of the user's flex record, or null when the user has no flex
        /// record.
        /// </summary>
        List<tblFlexTimeHistory> FlexTimeHistoryList(string userId)
        {
            var flextime = this.GetFlexTimeByUserId(userId);
            if (flextime == null)
            {
                return null;
            }

            var flexTimeId = flextime.pkId;

            return this.ListFlexTimeHistoryByFlexId(flexTimeId, userId);
        }

        // (END) Flex Time ------------------------------------------------------------------------------
        // Over Time ------------------------------------------------------------------------------

        public bool CreateOrUpdateOvertime(string pkUserId, string eventId, tblEventClass eventClass, int triggerId)
        {
            // Stores overtime for an event class: factor times the class's time unit, minus the
            // overtime already stored for this event and user among the rows
            // ListOvertimeByCompanyId returns for 500. For example, factor 1.5 on 120 minutes
            // gives 180, and with 60 already stored 120 is written. A result of zero or less
            // writes nothing and returns false, and a null class also returns false.
            if (eventClass != null)
            {
                // The int cast drops any fraction of the product.
                var newOvertimeMinutes = (int)(eventClass.factor * (SchemaManager.Instance.ClassTimeUnit(eventClass.StartTime, eventClass.EndTime)));
                var overtimeList = this.ListOvertimeByCompanyId(Util.RetriveCurrentWebUser().CompanyId, 500);
                if (overtimeList != null && overtimeList.Any())
                {
                    var orgOvertime = overtimeList.Where(o => o.fkEventId == eventId && o.fkUserId == pkUserId).Sum(o => o.overtimeHistorySaldo);

                    newOvertimeMinutes = (newOvertimeMinutes - orgOvertime);
                }

                if (newOvertimeMinutes <= 0)
                {
                    return false;
                }

                return UserManager.Instance.CreateOrUpdateOvertime(pkUserId, eventId, newOvertimeMinutes, Util.RetriveCurrentWebUser().pkId, triggerId);

            }
            return false;
        }

        public bool CreateOrUpdateOvertime(string pkUserId, string eventId, int overtimeSaldo, int triggerId)
        {
            // Stores the given saldo as it is, with the logged-in user's pkId.
            return UserManager.Instance.CreateOrUpdateOvertime(pkUserId, eventId, overtimeSaldo, Util.RetriveCurrentWebUser().pkId, triggerId);
        }

        public bool CreateOrUpdateOvertimeForAbsence(string pkUserId, string eventId, int saldo)
        {
            // Same write with trigger Kompledighet; saldo is stored exactly as passed.
            return UserManager.Instance.CreateOrUpdateOvertime(pkUserId, eventId, saldo, Util.RetriveCurrentWebUser().pkId, (int)Constants.OvertimeTrigger.Kompledighet);
        }

        public bool RemoveAbsenceAndReturnOvertime(string eventId, string userId, string currentUserId, DateTime currentDate)
        {
            return UserManager.Instance.RemoveAbsenceAndReturnOvertime(eventId, userId, currentUserId, currentDate);
        }

        /// <summary>
        /// Writes the negative of the overtime stored for this event and user, which cancels it;
        /// for example, 120 stored leads to -120 written. A null event id returns false.
        /// </summary>
        public bool RemoveOvertimeByEvent(string pkUserId, string eventId, int triggerId)
        {
            if (eventId != null)
            {

                var overtimeSaldo = 0;

                //Check if a created schedule exists on this event if that is the case substract the old overtime
                var overtimeList = new UserManger().ListOvertimeByCompanyId(Util.RetriveCurrentWebUser().CompanyId, 500);
                if (overtimeList != null && overtimeList.Any())
                {
                    var orgOvertime = overtimeList.Where(o => o.fkEventId == eventId && o.fkUserId == pkUserId).Sum(o => o.overtimeHistorySaldo);

                    overtimeSaldo = (overtimeSaldo - orgOvertime);
                }

                return UserManager.Instance.CreateOrUpdateOvertime(pkUserId, eventId, overtimeSaldo, Util.RetriveCurrentWebUser().pkId, triggerId);
            }

            return false;

        }

        /// <summary>
        /// Stores the change from orgOvertimeSaldo to newOvertimeSaldo, and stores the full new
        /// value when org is below 1. The trigger stays ÖvertidKomptid unless org is non-zero and
        /// the change is non-zero, in which case it is Ändrat. For example, org 0 and new 90 give
        /// 90, org 60 and new 90 give 30 with Ändrat, and org 60 and new 40 give -20 with Ändrat.
        /// </summary>
        public bool CreateOrUpdateOvertimeSaldo(string pkUserId, string eventId, int newOvertimeSaldo, int orgOvertimeSaldo)
        {
            try
            {
                int overtimeResult = 0;
                int triggerId = (int)Constants.OvertimeTrigger.ÖvertidKomptid;

                if (orgOvertimeSaldo < 1)
                {
                    overtimeResult = newOvertimeSaldo;
                }
                else
                {
                    overtimeResult = newOvertimeSaldo - orgOvertimeSaldo;
                }



                if (orgOvertimeSaldo == 0 && overtimeResult > 0)
                {
                    triggerId = (int)Constants.OvertimeTrigger.ÖvertidKomptid;
                }

                if (orgOvertimeSaldo != 0 && overtimeResult > 0)
                {
                    triggerId = (int)Constants.OvertimeTrigger.Ändrat;
                }
                if (orgOvertimeSaldo != 0 && overtimeResult < 0)
                {
                    triggerId = (int)Constants.OvertimeTrigger.Ändrat;
                }



                // A result of 0 is still written, with trigger ÖvertidKomptid.
                return CreateOrUpdateOvertime(pkUserId, eventId, overtimeResult, triggerId);
            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), "CreateOrUpdateOvertimeSaldo", ex, pkUserId, eventId, newOvertimeSaldo, orgOvertimeSaldo);
                return false;
            }
        }

        /// <summary>
        /// Sets the balance to newOvertimeSaldo by storing the difference; for example, old 300 and
        /// new 240 store -60 with Ändrat and no event.
        /// </summary>
        public bool ChangeOvertimeSaldoForUser(string userId, int newOvertimeSaldo, string currentUserId)
        {
            var oldSaldo = this.RetrieveOvertimeByUserId(userId).saldo;
            var overtimeResult = newOvertimeSaldo - oldSaldo;

            return UserManager.Instance.CreateOrUpdateOvertime(userId, "", overtimeResult, currentUserId, (int)Constants.OvertimeTrigger.Ändrat);
        }

        public RetriveOvertimeByUserId_Result RetrieveOvertimeByUserId(string userId, int amountOfRows = 0)
        {
            // amountOfRows is passed through unchanged, with 0 as the default.
            return UserManager.Instance.RetrieveOvertimeByUserId(userId, amountOfRows);
        }

        public List<ListOvertimeByCompanyId_Result> ListOvertimeByCompanyId(string companyId, int amountOfRows)
        {
            return UserManager.Instance.ListOvertimeByCompanyId(companyId, amountOfRows);
        }

        public int DeleteOvertimeByEventId(string eventId, string userId, string currentUserId)
        {
            // Returns the data layer's count as it is.
            return UserManager.Instance.DeleteOvertimeByEventId(eventId, userId, currentUserId);
        }



        // (END) Over Time ------------------------------------------------------------------------------

        public List<tblUsersExtendedHistory> XXGetUserHistoryByCompanyId(string companyId)
        {
            // Passes straight through to the data layer.
            return UserManager.Instance.XXGetUserHistoryByCompanyId(companyId);

        }

        //SALARY///////////////////
        public bool UpdateSalary(tblUsersSalary sItem, string companyId)
        {
            // Each salary write drops the company salary list so that GetCompanySalaryList
            // rebuilds it on the next read.
            CacheManager.DeleteCache("GetCompanySalaryList_" + companyId);
            return UserManager.Instance.UpdateSalary(sItem);
        }

        public bool CreateSalary(tblUsersSalary sItem, string companyId)
        {
            CacheManager.DeleteCache("GetCompanySalaryList_" + companyId);
            return UserManager.Instance.CreateSalary(sItem);
        }

        public bool DeleteSalary(string pkid, string companyId)
        {
            CacheManager.DeleteCache("GetCompanySalaryList_" + companyId);
            return UserManager.Instance.DeleteSalary(pkid);
        }

        public List<tblUsersSalary> GetUserSalaryByCompanyId(string companyId)
        {
            // Uncached raw salary rows; GetCompanySalaryList builds its periods from them.
            return UserManager.Instance.GetUserSalaryByCompanyId(companyId);
        }

        /// <summary>
        /// One salary period for one user, where DateEnd is the last day included. IsMonthly holds
        /// the text "Månad" or "Tim", which GetSalaryFromDate compares against.
        /// </summary>
        public class SalaryHelperItem
        {
            public string GuidId { get; set; }
            public DateTime DateStart { get; set; }

            public DateTime DateEnd { get; set; }
            public string UserId { get; set; }
            public decimal HourSalary { get; set; }

            public decimal? Salary { get; set; }

            public string IsMonthly { get; set; }
        }

        /// <summary>
        /// Builds one period per user and start date, caches the list per company and returns it.
        /// </summary>
        public List<SalaryHelperItem> GetCompanySalaryList(string companyId)
        {
            string cacheKey = "GetCompanySalaryList_" + companyId;

            var found = CacheManager.RetriveCache(cacheKey) as List<SalaryHelperItem>;

            if (found == null)
            {
                // The rows are grouped by user next, and each group is sorted by modifiedDate
                // ascending.
                found = new List<SalaryHelperItem>();
                //STEG 1
                var orderByModifiedDate = new UserManger().GetUserSalaryByCompanyId(companyId).GroupBy(u => u.fkUserId).ToList();

                //STEG 2
                foreach (var ev in orderByModifiedDate)
                {

                    var eventInsideList = ev.ToList().OrderBy(x => x.modifiedDate).ToArray();

                    for (int i = 0; i < eventInsideList.Length; i++)
                    {
                        var currentItem = eventInsideList[i];
                        tblUsersSalary nextItem = null;
                        // The next row of the same user ends the current period one day before it
                        // starts. For example, rows on days D and D+30 give a period from D to
                        // D+29, and the last row runs to a fixed far-future end date.
                        if (eventInsideList.Length > (i + 1))
                        {
                            nextItem = eventInsideList[i + 1];
                        }

                        // Formatting to yyyy-MM-dd and parsing back drops the time of day, so
                        // DateStart and DateEnd are both at midnight.
                        var startDate = currentItem.modifiedDate.ToString("yyyy-MM-dd");
                        var endDate = "";

                        var hourSalary = currentItem.hourSalary;
                        var salary = currentItem.salary;


                        if (nextItem == null)
                        {
                            endDate = new DateTime(2100, 1, 1).ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            endDate = nextItem.modifiedDate.AddDays(-1).ToString("yyyy-MM-dd");
                        }

                        DateTime sDate = DateTime.Parse(startDate);
                        // Two rows of one user on the same day share one item, and the later row
                        // overwrites it because the rows are in ascending order.
                        var finalItem = found.Find(x => x.DateStart == sDate && x.UserId == currentItem.fkUserId);

                        if (finalItem == null)
                        {
                            finalItem = new SalaryHelperItem();
                            found.Add(finalItem);
                        }

                        finalItem.DateStart = sDate;
                        finalItem.DateEnd = DateTime.Parse(endDate);
                        finalItem.HourSalary = hourSalary;

                        // StandardWorkHours falls back to 168 when it is unset; the setting is
                        // read again for every row.
                        var standardHoursInWeekSetting = CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(companyId, (int)Constants.CompanySettings.StandardWorkHours);
                        int hoursWeek = 168;
                        if (standardHoursInWeekSetting != null && standardHoursInWeekSetting.val_int != null)
                        {
                            hoursWeek = standardHoursInWeekSetting.val_int.Value;
                        }
                        // With no explicit salary, a monthly row divides hourSalary by the hours
                        // figure rounded to two decimals, so 33600 over 168 gives 200. An hourly
                        // row uses hourSalary as it is.
                        if (!salary.HasValue)
                        {

                            if (currentItem.isMonthly)
                            {
                                finalItem.Salary = Math.Round(hourSalary / hoursWeek, 2);

                            }
                            else
                            {
                                finalItem.Salary = hourSalary;
                            }
                        }
                        else
                        {
                            finalItem.Salary = salary;
                        }


                        // The text is what GetSalaryFromDate compares, so it has to stay "Månad"
                        // for monthly rows.
                        finalItem.IsMonthly = currentItem.isMonthly ? "Månad" : "Tim";
                        finalItem.UserId = currentItem.fkUserId;
                        finalItem.GuidId = currentItem.pkId;
                    }

                }

                CacheManager.CreateCache(cacheKey, found);
            }

            return found;
        }

        /// <summary>
        /// Returns a user's salary on a date from the cached periods, or defaultSalary when no
        /// period covers that date.
        /// </summary>
        public decimal GetSalaryFromDate(DateTime date, string userId, decimal defaultSalary, string companyId)
        {
            var standardHoursInWeekSetting = CompanyManager.Instance.GetCompanySettingsMappingByCompanyIdAndSettingId(companyId, (int)Constants.CompanySettings.StandardWorkHours);

            int hoursWeek = 168;


            // DateEnd is midnight of the last day, so a date with a time of day on that last day
            // falls after DateEnd.
            var found = this.GetCompanySalaryList(companyId).FirstOrDefault(x => date >= x.DateStart && date <= x.DateEnd && x.UserId == userId);

            if (found != null)
            {
                // When Salary is absent it is recomputed here the same way as in
                // GetCompanySalaryList.
                if (!found.Salary.HasValue)
                {
                    if (standardHoursInWeekSetting != null)
                    {
                        if (standardHoursInWeekSetting.val_int != null)
                        {
                            hoursWeek = standardHoursInWeekSetting.val_int.Value;
                        }
                    }
                    if (found.IsMonthly == "Månad")
                    {
                        return Math.Round(found.HourSalary / hoursWeek, 2);
                    }
                    else
                    {
                        return found.HourSalary;
                    }
                }
                else
                {
                    return found.Salary.Value;
                }


            }


            return defaultSalary;
        }
    }
}
