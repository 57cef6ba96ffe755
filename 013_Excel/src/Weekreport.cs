/*
 * Carries one week of time report data as plain strings, with no parsing or checks. Besides the
 * week start, a selection, a date and a user id, it holds seven numbered day slots. Each slot has
 * an id, a day value, a start and an end.
 */
using System.Web;

public class WeekReport
{
    public string weekstart {get;set;}
    public string select{get;set;}
    /// <summary>
    /// Every day from day1 to day7 repeats the same four fields: pkId, the day value, start and
    /// end.
    /// </summary>
    public string day1pkId{get;set;}
    public string day1{get;set;}
    public string day1start{get;set;}
    public string day1end{get;set;}
    public string day2pkId {get;set;}
    public string day2{get;set;}
    public string day2start{get;set;}
    public string day2end{get;set;}
    public string day3pkId{get;set;}
    public string day3{get;set;}
    public string day3start{get;set;}
    public string day3end{get;set;}
    public string day4pkId{get;set;}
    public string day4{get;set;}
    public string day4start{get;set;}
    public string day4end{get;set;}
    public string day5pkId{get;set;}
    public string day5{get;set;}
    public string day5start{get;set;}
    public string day5end{get;set;}
    public string day6pkId{get;set;}
    public string day6{get;set;}
    public string day6start{get;set;}
    public string day6end{get;set;}
    public string day7pkId{get;set;}
    public string day7{get;set;}
    public string day7start{get;set;}
    public string day7end{get;set;}
    public string date{get;set;}
    public string userid { get; set; }

}
