/*
 * Extends the absence entity with a derived absence id and a display string built from its start
 * and stop times.
 */
using System;
using System.Data;
using Ixnerix.Common;

namespace Ixnerix.DataAccessLayer
{
    public partial class tblEventAbsence
    {
        public int FkAbsenceId 
        {
            get
            {
                // If the related absence isn't loaded, the id is parsed from the first key value
                // of the reference's entity key.
                if (tblAbsence != null)
                    return tblAbsence.pkId;
                else
                    return Int32.Parse(this.tblAbsenceReference.EntityKey.EntityKeyValues[0].Value.ToString());
            }
            // Assignments are ignored.
            set
            {

            }
        }

        public string DisplayDate
        {
            get
            {
                return Ixnerix.Common.Util.GetEventTime(this.startTime, this.stopTime);
            }
        }
    }
}
