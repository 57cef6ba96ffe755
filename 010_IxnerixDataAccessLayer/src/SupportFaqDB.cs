/*
 * Adds, lists and deletes FAQ entries through the shared singleton, and each call uses its own
 * short-lived entity context. Entries are listed per language code and sorted by subject. Failures
 * are logged; the list method then returns null and the other two return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq;
using System.Data.Objects;

namespace Ixnerix.DataAccessLayer
{
    public class SupportFaqDB
    {
        private static SupportFaqDB _instance = new SupportFaqDB();

        private SupportFaqDB()
        {
        }

        public static SupportFaqDB Instance  
        {
            get
            {
                return _instance;
            }
        }


        public bool CreateFaqPost(tblFaq faq)
        {
            bool isSucess = true;
            try
            { 
                using (IxnerixEntities objDataBase = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // A new entity is built from the subject, body, user level and language code
                    // of faq, with 0 passed as the key, so the caller's own object is not added to
                    // this context.
                    tblFaq faqModel = tblFaq
                        .CreatetblFaq(0,faq.Subject,faq.Body,faq.UserLevel,faq.langCode);
                    objDataBase.AddTotblFaq(faqModel);
                    objDataBase.SaveChanges();
                }

            }
            catch (Exception ex)
            {
                isSucess = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName,
                "CreateFaqPost", ex, new object[] {faq});
                
            }
            return isSucess;
        }

        public List<tblFaq> GetFaqList(string langCode)
        {
            // Null signals a failed query, while a language with no entries yields an empty list.
            List<tblFaq> list = null;
            try
            {
                using (IxnerixEntities objDataBase = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // Matching is exact equality on langCode, so "en" does not match "en-US".
                    list = objDataBase.tblFaq.Where(s=>s.langCode==langCode).OrderBy(s=>s.Subject).ToList();
                }

            }
            catch (Exception ex)
            {
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName,
                "GetFaqList", ex,new object[]{langCode});

            }
            return list;
        }

        public bool DeleteFaqPost(int pkId)
        {
            bool isSucess = true;
            try
            {
                using (IxnerixEntities objDataBase = IxnerixEntitiesFactory.CreateIxnerixEntities())
                {
                    // FirstOrDefault returns null when no row has this key.
                    tblFaq faq = objDataBase.tblFaq.FirstOrDefault(s => s.PkId == pkId);
                    // A missing id is not treated as an error: nothing is deleted and the method
                    // still returns true, so true does not prove that a row was removed.
                    if (faq != null)
                    {
                        objDataBase.DeleteObject(faq);
                        objDataBase.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                isSucess = false;
                DBErrorLog.Log(Util.RetriveCurrentWebUser(), GetType().FullName,
                "DeleteFaqPost", ex, new object[] {pkId});
            }
            return isSucess;
        }
        
    }
}
