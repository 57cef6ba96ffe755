/*
 * Holds stateless helpers for Swedish-language scheduling messages: SMS date and time-range text,
 * weekday index conversions, month boundaries and a message footer. It also has password
 * generation, password strength checking and an email format check. Most methods stand alone:
 * CreateSMSDateText builds on GetEventTime, GetEventTime relies on setDateString for zero padding,
 * and ValidatePassword relies on Contains and Cap. No fields are kept, so the methods can be
 * called in any order.
 */
using System;
using System.Text.RegularExpressions;
using System.Net.Mail;
using System.Security.Cryptography;

namespace Ixnerix.Common
{
    public static class Util
    {
        /// <summary>
        /// Builds "&lt;weekday&gt;en &lt;long date&gt; kl: HH:mm-HH:mm" in the current culture,
        /// with "en" appended to the weekday name and the last five characters cut from the long
        /// date. Where the culture's long date pattern ends in a space and a four-digit year, that
        /// cut removes the year.
        /// </summary>
        public static string CreateSMSDateText(DateTime eventStartDate, TimeSpan eventStartTime, TimeSpan eventEndTime)
        {
            string longDate = eventStartDate.ToLongDateString();
            return String.Format("{0}en {1} kl: {2}", eventStartDate.ToString("dddd", System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat), longDate.Substring(0, longDate.Length - 5), Util.GetEventTime(eventStartTime, eventEndTime));
        }

        /// <summary>
        /// Each run of non-word characters first becomes one underscore. Accented letters count as
        /// word characters in .NET regex, so they survive that step and are then mapped to plain
        /// letters: "Åsa Öberg!" becomes "Åsa_Öberg_" and then "Asa_Oberg_". Letters outside these
        /// sets, such as æ or ñ, stay as they are, and null input throws.
        /// </summary>
        public static string StripSwedishCharsAndMakeAlphaNumeric(string inputText)
        {
            // make alphanumeric
            inputText = Regex.Replace(inputText, @"\W+", "_");
            inputText = Regex.Replace(inputText, "[áàäâãå]", "a");
            inputText = Regex.Replace(inputText, "[ÁÀÄÂÃÅ]", "A");
            inputText = Regex.Replace(inputText, "[óòöôõ]", "o");
            inputText = Regex.Replace(inputText, "[ÓÒÖÔÕ]", "O");
            inputText = Regex.Replace(inputText, "[éèëê]", "e");
            inputText = Regex.Replace(inputText, "[ÉÈËÊ]", "E");
            inputText = Regex.Replace(inputText, "[úùüû]", "u");
            inputText = Regex.Replace(inputText, "[ÚÙÜÛ]", "U");
            inputText = Regex.Replace(inputText, "[íìïî]", "i");
            inputText = Regex.Replace(inputText, "[ÍÌÏÎ]", "I");

            return inputText;
        }

        public static string GetRandomPassword()
        {
            string randomPassword = "";
            int num = 0;
            do
            {
                byte[] randomBytes = new byte[16];
                // A new generator is created and disposed on each pass of the loop.
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                {
                    rng.GetBytes(randomBytes);
                }
                // Thirty-two lowercase hex characters from 16 cryptographically random bytes, the
                // size of a GUID. The loop retries while the text parses as an int.
                randomPassword = BitConverter.ToString(randomBytes).Replace("-", "").ToLowerInvariant();
            } while (int.TryParse(randomPassword, out num));

            return randomPassword;
        }

        /// <summary>
        /// Subtracts Day-1 days, so the 17th goes back 16 days to the 1st; the time of day and Kind
        /// are kept.
        /// </summary>
        public static DateTime GetFirstDayOfMonth(DateTime dtDate)
        {
            DateTime dtFrom = dtDate;

            dtFrom = dtFrom.AddDays(-(dtFrom.Day - 1));

            return dtFrom;
        }

        /// <summary>
        /// Uses the current local year; a month outside 1 to 12 makes the DateTime constructor
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        public static DateTime GetFirstDayOfMonth(int iMonth)
        {
            DateTime dtFrom = new DateTime(DateTime.Now.Year, iMonth, 1); 

            // The date is already the 1st, so this subtracts zero days.
            dtFrom = dtFrom.AddDays(-(dtFrom.Day - 1));

            return dtFrom;
        }

        /// <summary>
        /// Follows the same year and month-range rule as GetFirstDayOfMonth(int).
        /// </summary>
        public static DateTime GetLastDayOfMonth(int iMonth)
        {
            DateTime dtFrom = new DateTime(DateTime.Now.Year, iMonth, 1); 

            dtFrom = dtFrom.AddMonths(1);
            // From the 1st of the next month, stepping back that month's day number (1) lands on
            // the last day: April 1 becomes May 1, then April 30.
            dtFrom = dtFrom.AddDays(-dtFrom.Day);

            return dtFrom;
        }

        public static DateTime GetLastDayOfMonth(DateTime dtDate)
        {
            DateTime dtFrom = dtDate;

            // AddMonths clamps to the end of a shorter month, and subtracting the resulting day
            // still returns the input month's last day. The 31st moved into a 28-day month becomes
            // the 28th, and minus 28 days gives the 31st again; the 15th becomes the next month's
            // 15th, minus 15 gives the last day. The time of day carries through.
            dtFrom = dtFrom.AddMonths(1);
            dtFrom = dtFrom.AddDays(-dtFrom.Day);

            return dtFrom;
        }

        /// <summary>
        /// Estimates strength as a brute-force time. The pool is the sum of the sizes of the
        /// classes present (10 digits, 26 lowercase, 26 uppercase, 17 symbols), raised to the
        /// password length. Characters outside those classes add length but nothing to the pool,
        /// and null throws in Contains.
        /// </summary>
        public static bool ValidatePassword(string password)
        {
            string[] rejectPasswords = {"password", "pass", "1234", "1246"};
            string validNumericSpace = "0123456789";
            string validAlphaLowercase = "abcdefghijklmnopqrstuvwxyz";
            string validAlphaUppercase = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            string validSymbols = @"!.@$£#*()%~<>{}[]";

            int iPossibilities = 0;

            // letters and numbers
            if (Contains(password, validNumericSpace) > 0) iPossibilities += 10;
            if (Contains(password, validAlphaLowercase) > 0) iPossibilities += 26;
            if (Contains(password, validAlphaUppercase) > 0) iPossibilities += 26;
            if (Contains(password, validSymbols) > 0) iPossibilities += validSymbols.Length;

            // total combinations = pow(possibilities,pass length) e.g. (26, 8)
            double combinations = Math.Pow(iPossibilities,
                                       password.Length);

            //traverse array of rejection passwords for rejects
            foreach (string rejectPassword in rejectPasswords)
            {
                if (password == rejectPassword)
                {
                    // An exact match gets a fixed small count that rounds to a score of 0, and the
                    // != 75000 check below then skips the length bonus.
                    combinations = 75000; // if it was in the reject array it's some value <85000
                }
            }

            // days to crack @ 200 bill/sec
            // speed * 2 (on average)
            double days = combinations / 200 / 2 / 86400;

            int yearsToCrack = 365;
            // The score is the percentage of a year that the average crack takes, capped at 100,
            // so passing without the bonus needs at least 292 days. "abcdefgh" gives 26^8 ≈
            // 2.09e11 combinations, about 6,040 days, so it caps at 100.
            double score = Cap(Math.Round((days / yearsToCrack) * 100), 100);

            // length * 5% bonus
            if (combinations != 75000)
            {
                // Adds length*5 only when the score is below that amount, so any non-rejected
                // password of 16 or more characters reaches 80. "ab1" (pool 36, 46,656
                // combinations) scores 0, gets 15 and fails. An empty password gives Math.Pow(0,0)
                // = 1, with score and bonus both 0.
                if (score < (password.Length * 5)) score += password.Length * 5;
            }
            // a score below 80 is not considered strong enough..
            if (score < 80) return false;
            return true;
        }

        /// <summary>
        /// Returns max when number exceeds it, otherwise number unchanged.
        /// </summary>
        private static double Cap(double number, double max)
        {
            if (number > max)
            {
                return max;
            }
            return number;
        }

        /// <summary>
        /// Counts the positions in password whose character appears in validChars, so repeated
        /// characters count again; callers only check whether the result is above zero.
        /// </summary>
        private static int Contains(string password,
                                        string validChars)
        {
            // loop through password and determin score
            int iReturn = 0;
            for (int i = 0; i < password.Length; i++)
            {
                string singleChar = password.Substring(i, 1);
                if (validChars.IndexOf(singleChar) > -1)
                {
                    iReturn++;
                }
            }
            return iReturn;
        }

        /// <summary>
        /// Maps DayOfWeek (Sunday = 0) to a Monday-first index, Monday 0 through Sunday 6; values
        /// outside the enum fall to 0.
        /// </summary>
        public static int GetDayIndexMondayZeroBased(DayOfWeek day)
        {
            switch (day)
            {
                case DayOfWeek.Sunday:
                    return 6;
                case DayOfWeek.Monday:
                    return 0;
                case DayOfWeek.Tuesday:
                    return 1;
                case DayOfWeek.Wednesday:
                    return 2;
                case DayOfWeek.Thursday:
                    return 3;
                case DayOfWeek.Friday:
                    return 4;
                case DayOfWeek.Saturday:
                    return 5;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Takes a Sunday-first index, as in DayOfWeek's own numbering, not the Monday-first index
        /// from GetDayIndexMondayZeroBased; feeding one into the other shifts the day by one.
        /// Anything outside 0 to 6 gives Sunday.
        /// </summary>
        public static DayOfWeek GetDayOfWeekFromDayIndex(int dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case 0:
                    return DayOfWeek.Sunday;
                case 1:
                    return DayOfWeek.Monday;
                case 2:
                    return DayOfWeek.Tuesday;
                case 3:
                    return DayOfWeek.Wednesday;
                case 4:
                    return DayOfWeek.Thursday;
                case 5:
                    return DayOfWeek.Friday;
                case 6:
                    return DayOfWeek.Saturday;
                default:
                    return DayOfWeek.Sunday;
            }
        }

        /// <summary>
        /// Uses Sunday-first numbering: 0 is Söndag and 6 is Lördag. Any other number returns null.
        /// </summary>
        public static string GetDayNameFromDayOfWeek(int dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case 0:
                    return "Söndag";
                case 1:
                    return "Måndag";
                case 2:
                    return "Tisdag";
                case 3:
                    return "Onsdag";
                case 4:
                    return "Torsdag";
                case 5:
                    return "Fredag";
                case 6:
                    return "Lördag";
            }


            return null;
        }

        /// <summary>
        /// Hours is only the hour component, so whole days in the span are dropped and seconds are
        /// ignored: 9 h 5 min gives "09:05". A null argument throws InvalidOperationException at
        /// .Value.
        /// </summary>
        public static String GetEventTime(TimeSpan? time)
        {
            string tmpHours = setDateString(time.Value.Hours);

            string tmpMinutes = time.Value.Minutes > 0 ? ":" + setDateString(time.Value.Minutes) : ":00";

            return String.Format("{0}{1}", tmpHours, tmpMinutes);
        }

        /// <summary>
        /// Formats both ends the same way, so 8:30 and 17:00 give "08:30-17:00"; a null argument at
        /// either end throws.
        /// </summary>
        public static String GetEventTime(TimeSpan? startTime, TimeSpan? endTime)
        {
            string startHours = setDateString(startTime.Value.Hours);

            string startMinute = startTime.Value.Minutes > 0 ? ":" + setDateString(startTime.Value.Minutes) : ":00";

            string endHours = setDateString(endTime.Value.Hours);

            string endMinute = endTime.Value.Minutes > 0 ? ":" + setDateString(endTime.Value.Minutes) : ":00";

            return String.Format("{0}{1}-{2}{3}", startHours, startMinute, endHours, endMinute);
        }

        /// <summary>
        /// Pads values below 10 with one leading zero, so 7 becomes "07".
        /// </summary>
        private static string setDateString(int num)
        {
            if (num < 10)
                return "0" + num.ToString();

            return num.ToString();
        }


        /// <summary>
        /// Produces two line breaks, a Swedish closing greeting line, the user name line only when
        /// one is given, and then the company name.
        /// </summary>
        public static string GetMessageFooter(string companyName, string userName = null)
        {
            if (userName == null)
                return Environment.NewLine + Environment.NewLine + "Vänliga hälsningar," + Environment.NewLine + companyName;

            return Environment.NewLine + Environment.NewLine + "Vänliga hälsningar," + Environment.NewLine + userName + Environment.NewLine + companyName;
        }
        /// <summary>
        /// Null or empty input is rejected before the MailAddress constructor, which throws other
        /// exception types for it. Other text counts as valid whenever MailAddress can parse it.
        /// Only FormatException is caught, so any other exception reaches the caller.
        /// </summary>
        public static bool IsValidEmail(string emailaddress)
        {
            if (!string.IsNullOrEmpty(emailaddress))
            {
                try
                {
                    MailAddress m = new MailAddress(emailaddress);

                    return true;
                }
                catch (FormatException)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

    }

    
}
