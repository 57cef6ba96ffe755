namespace Resources
{
    /// <summary>
    /// The texts of App_GlobalResources/ctrlContextMenuBookableItemSchema.resx, compiled into the
    /// web assembly, under the names the context-menu markup reads.
    /// </summary>
    public class ctrlContextMenuBookableItemSchema
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Ixnerix.Web.src.App_GlobalResources.ctrlContextMenuBookableItemSchema", typeof(ctrlContextMenuBookableItemSchema).Assembly);
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string txtbookdriver { get { return ResourceManager.GetString("txtbookdriver", Culture); } }
        public static string txtremovefromevent { get { return ResourceManager.GetString("txtremovefromevent", Culture); } }
        public static string txtswitchdriver { get { return ResourceManager.GetString("txtswitchdriver", Culture); } }
        public static string txtbookasself { get { return ResourceManager.GetString("txtbookasself", Culture); } }
        public static string txtdriverinfo { get { return ResourceManager.GetString("txtdriverinfo", Culture); } }
        public static string txtdrivershasevents { get { return ResourceManager.GetString("txtdrivershasevents", Culture); } }
        public static string txtsendmessage { get { return ResourceManager.GetString("txtsendmessage", Culture); } }
        public static string txtdeleteevent { get { return ResourceManager.GetString("txtdeleteevent", Culture); } }
        public static string txtaddevent { get { return ResourceManager.GetString("txtaddevent", Culture); } }
        public static string txteditevent { get { return ResourceManager.GetString("txteditevent", Culture); } }
        public static string txteventcount { get { return ResourceManager.GetString("txteventcount", Culture); } }
        public static string txtsave { get { return ResourceManager.GetString("txtsave", Culture); } }
    }
}
