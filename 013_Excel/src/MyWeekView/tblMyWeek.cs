/*
 * Data record keyed by PkMyWeekId through [Key], holding a staff id, Calval and a description.
 */
using System.ComponentModel.DataAnnotations;

namespace MyWeekView
{
    public class tblMyWeek
    {
        [Key]
        public int PkMyWeekId { get; set; }

        public int FkStaffId { get; set; }
        public int Calval { get; set; }

        public string Description { get; set; }
    }
}
