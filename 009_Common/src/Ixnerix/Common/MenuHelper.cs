/*
 * Supplies a shared lookup from lowercase menu item keys to icon class names. ClassList builds the
 * table on first read through MenuNameToSpriteClass. After that it returns the same instance on
 * every read, unless a caller replaces it through the setter.
 */
using System.Collections.Generic;

namespace Ixnerix.Common
{
    public class MenuHelper
    {
        /// <summary>
        /// The field is static, so one table is shared by every caller in the process.
        /// </summary>
        private static Dictionary<string, string> _ClassList;
        public static Dictionary<string, string> ClassList
        {
            get
            {
                // Assigning null through the setter makes the next read rebuild the default table.
                if (_ClassList == null)
                {
                    _ClassList = MenuNameToSpriteClass();
                }
                return _ClassList;
            }
            set { _ClassList = value; }
        }


        /// <summary>
        /// Lookups use the default case-sensitive comparer, so callers must pass keys exactly as
        /// written here. Several keys share a value such as time or calendar, but a repeated key
        /// would make this initializer throw ArgumentException on the first read of ClassList.
        /// </summary>
        private static Dictionary<string, string> MenuNameToSpriteClass()
        {
            return new Dictionary<string, string>
                       {
                           {"schemavy","calendar"},
                           {"fasta_tider","calendar_view_day"},
                           {"rullande_personer", "group_link"},
                           {"rullande_veckor","table_multiple"},
                           {"onskeschema", "wishlist_add"},
                           {"tidrapport","time"},
                           {"projektrapport","time_add"},
                           {"mina_pass","date"},
                           {"hantera_behov", "to_do_list_cheked_1"},
                           {"mata_in_omsattning","coins_add"},
                           {"ekonomisk_rapport","table_money"},
                           {"faktureringsunderlag","client_account_template"},
                           {"tidsammanstallning","time_go"},
                           {"attestera_tider","document_mark_as_final"},
                           {"attestera_projekttid","document_mark_as_final"},
                           {"personal","user"},
                           {"personalgrupper", "group"},
                           {"grupper","group"},
                           {"kostnadsstalle","report"},
                           {"schema","calendar_view_month"},
                           {"passmallar","time"},
                           {"ekonomiska_grupper","account_balances"},
                           {"tidsregler___avtal","profiles"},
                           {"tillgangliga_moduler","cog_add"},
                           {"installningar","cog_edit"},
                           {"kunder", "reseller_account"},
                           {"projekt","reseller_account_template"},
                           {"projektaktiviteter", "reseller_programm"},
                           {"handelselogg","action_log"},
                           {"sms_logg", "phone"},
                           {"vanliga_fragor","help"},
                           {"start","house"},
                           {"personalschema", "calendar"},
                           {"personalliggare","book"},
                           {"mina_tider","date"},
                           {"ekonomi","coins"},
                           {"meddelande", "email"},
                           {"kontoinstallningar", "cog_edit"},
                           {"flextid","time"},
                           {"komptid","time"},
                           {"komptidrapport","time"},
                           {"kompetens", "document_mark_as_final"}
                           
                       };
          
        }
    }
}
