// Stand-in for DDay.iCal (the iCalendar library, not served; Ical.Net does not restore for net48). It holds only
// the members 013_Excel's IxbeDex.IcsHandler (ics.ashx) calls and writes the calendar as RFC 5545 text itself:
// CRLF line ends, TEXT values escaped, lines folded at 75 octets, DTSTAMP/CREATED/LAST-MODIFIED in UTC and
// DTSTART/DTEND as floating local times (the feed names its time zone in X-WR-TIMEZONE).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DDay.iCal
{
    public interface ICalendarProperty
    {
        string Name { get; set; }
        object Value { get; set; }
    }

    public class CalendarProperty : ICalendarProperty
    {
        public CalendarProperty() { }

        public CalendarProperty(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }

    public interface IICalendar
    {
        string Method { get; set; }
        string Scale { get; set; }
        string ProductID { get; set; }
        string Version { get; set; }
        IList<ICalendarProperty> Properties { get; }
        IList<Event> Events { get; }
        T Create<T>() where T : Event, new();
    }

    public class iCalendar : IICalendar
    {
        private readonly List<ICalendarProperty> properties = new List<ICalendarProperty>();
        private readonly List<Event> events = new List<Event>();

        public string Method { get; set; }
        public string Scale { get; set; }
        public string ProductID { get; set; }
        public string Version { get; set; }
        public IList<ICalendarProperty> Properties { get { return properties; } }
        public IList<Event> Events { get { return events; } }

        /// <summary>Makes a component and adds it to the calendar.</summary>
        public T Create<T>() where T : Event, new()
        {
            var item = new T();
            events.Add(item);
            return item;
        }
    }

    public enum EventStatus { Tentative, Confirmed, Cancelled }

    public class iCalDateTime
    {
        public iCalDateTime(DateTime value) { Value = value; }

        public DateTime Value { get; private set; }
    }

    public class Event
    {
        private readonly List<ICalendarProperty> properties = new List<ICalendarProperty>();

        /// <summary>
        /// UID and DTStamp start out null in this stub, so an event whose caller never sets them is
        /// written with no UID or DTSTAMP line; DDay.iCal gives every new event a new GUID as its
        /// UID and the current time as its DTSTAMP.
        /// </summary>
        public string UID { get; set; }
        public string Summary { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        public EventStatus? Status { get; set; }
        public int Sequence { get; set; }
        public iCalDateTime DTStart { get; set; }
        public iCalDateTime DTEnd { get; set; }
        public iCalDateTime DTStamp { get; set; }
        public iCalDateTime Created { get; set; }
        public iCalDateTime LastModified { get; set; }
        public IList<ICalendarProperty> Properties { get { return properties; } }

        /// <summary>The same value as DTStart.</summary>
        public iCalDateTime Start
        {
            get { return DTStart; }
            set { DTStart = value; }
        }

        /// <summary>The same value as DTEnd.</summary>
        public iCalDateTime End
        {
            get { return DTEnd; }
            set { DTEnd = value; }
        }

        public void AddProperty(string name, string value)
        {
            properties.Add(new CalendarProperty(name, value));
        }
    }
}

namespace DDay.iCal.Serialization.iCalendar
{
    public class iCalendarSerializer
    {
        private StringBuilder text;

        public string SerializeToString(IICalendar calendar)
        {
            text = new StringBuilder();
            Line("BEGIN", "VCALENDAR");
            Line("VERSION", calendar.Version);
            Line("PRODID", calendar.ProductID);
            Line("CALSCALE", calendar.Scale);
            Line("METHOD", calendar.Method);
            foreach (var property in calendar.Properties)
                Line(property.Name, Text(property.Value));
            foreach (var evt in calendar.Events)
            {
                Line("BEGIN", "VEVENT");
                Line("UID", Text(evt.UID));
                Line("DTSTAMP", Utc(evt.DTStamp));
                Line("CREATED", Utc(evt.Created));
                Line("LAST-MODIFIED", Utc(evt.LastModified));
                Line("DTSTART", Local(evt.DTStart));
                Line("DTEND", Local(evt.DTEnd));
                Line("SUMMARY", Text(evt.Summary));
                Line("DESCRIPTION", Text(evt.Description));
                Line("LOCATION", Text(evt.Location));
                if (evt.Status != null)
                    Line("STATUS", evt.Status.Value.ToString().ToUpperInvariant());
                Line("SEQUENCE", evt.Sequence.ToString(CultureInfo.InvariantCulture));
                foreach (var property in evt.Properties)
                    Line(property.Name, Text(property.Value));
                Line("END", "VEVENT");
            }
            Line("END", "VCALENDAR");
            return text.ToString();
        }

        /// <summary>Writes "NAME:value" (nothing for a missing value), folded so no line passes 75 octets.</summary>
        private void Line(string name, string value)
        {
            if (value == null)
                return;
            string line = name + ":" + value;
            int octets = 0;
            var start = 0;
            for (int i = 0; i < line.Length; i++)
            {
                int width = char.IsHighSurrogate(line[i]) ? 4 : Encoding.UTF8.GetByteCount(line[i].ToString());
                // a continuation line starts with one space, which counts against its 75
                if (octets + width > 75)
                {
                    text.Append(line, start, i - start).Append("\r\n ");
                    start = i;
                    octets = 1;
                }
                octets += width;
                if (char.IsHighSurrogate(line[i]))
                    i++;
            }
            text.Append(line, start, line.Length - start).Append("\r\n");
        }

        /// <summary>RFC 5545 TEXT: backslash, semicolon and comma escaped, line breaks as \n.</summary>
        private static string Text(object value)
        {
            if (value == null)
                return null;
            return value.ToString().Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,")
                .Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
        }

        private static string Utc(iCalDateTime value)
        {
            if (value == null)
                return null;
            return value.Value.ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
        }

        private static string Local(iCalDateTime value)
        {
            if (value == null)
                return null;
            if (value.Value.Kind == DateTimeKind.Utc)
                return Utc(value);
            return value.Value.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);
        }
    }
}
