/*
 * Pairs a store of sites with an array of user-control names; neither is created here, so both
 * stay null until assigned.
 */
using MELVALIN.Data.XML;

namespace MELVALIN.Site.Structure
{
    class System : XmlDataManagerItem
    {
        private XmlDataManager<Site> sites;

        private string[] userControls;

        public MELVALIN.Data.XML.XmlDataManager<Site> Sites
        {
            get { return sites; }
            set { sites = value; }
        }

        public string[] UserControls
        {
            get { return userControls; }
            set { userControls = value; }
        }


    }
}
