/*
 * Keeps one shared, lazily filled list of the seven Swedish day names, numbered Monday 0 through
 * Sunday 6, and filters it by number. The getter fills the list under a lock and returns the
 * shared list itself, not a copy.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ixnerix.Common
{
	public static class WeekDays
	{
		private static List<Day> daysOfWeek = new List<Day>();
		private static readonly object daysOfWeekLock = new object();
		public static List<Day> WeekDaysList
		{
			get
			{
				lock(daysOfWeekLock){
				// Any list whose count is not seven, including one assigned through the setter,
				// gets the seven days appended to it on the next read.
				if(daysOfWeek.Count == 7){
					return daysOfWeek;
				}

				daysOfWeek.Add(new Day(0, "Måndag"));
				daysOfWeek.Add(new Day(1, "Tisdag"));
				daysOfWeek.Add(new Day(2, "Onsdag"));
				daysOfWeek.Add(new Day(3, "Torsdag"));
				daysOfWeek.Add(new Day(4, "Fredag"));
				daysOfWeek.Add(new Day(5, "Lördag"));
				daysOfWeek.Add(new Day(6, "Söndag"));
				
				return daysOfWeek;
				}
			}
			set
			{
				daysOfWeek = value;
			}
		}

		public static List<Day> GetListByDayZeroBasedIndex(int index)
		{
			List<WeekDays.Day> tmpWeekDays = WeekDays.WeekDaysList;

			List<WeekDays.Day> weekDays = new List<Day>();
			
			// Returns a new list of the entries whose DayNumber equals index: one entry for 0 to 6
			// in the default list, none otherwise.
			return tmpWeekDays.Where(day => day.DayNumber == index).ToList();
		}
		
		public class Day
		{
			private int dayNumber;
			private string dayName;

			public Day(int parDayNumber, string parDayName)
			{
				dayNumber = parDayNumber;
				dayName = parDayName;
			}

			public int DayNumber { get { return dayNumber; } set { dayNumber = value; } }
			public string DayName { get { return dayName; } set { dayName = value; } }
			
		}
	}
}
