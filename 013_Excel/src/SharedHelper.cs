using Ixnerix.Common;

namespace CommonHelper
{
    public static class SharedHelper
    {
        /// <summary>
        /// tblEventTypeClassification ids under the names the salary code uses; the ids that also
        /// stand in Constants.EventTypeClassification are taken from there.
        /// </summary>
        public enum EventTypeClassification
        {
            Ledighet = (int)Constants.EventTypeClassification.TIME_OFF,
            Semester = (int)Constants.EventTypeClassification.HOLIDAY,
            Overtid = 19,
            Flextid = 20,
            BortkomTidF = 21,
            Rengöringsdag = 22
        }
    }
}
