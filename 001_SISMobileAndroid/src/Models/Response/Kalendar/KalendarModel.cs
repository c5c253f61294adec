/*
 * KalendarModel pairs one Data record, an entry with start and end DateTime values, with a
 * KalendarSchedule. The schedule is built from arrays of years, months, days and weekdays, a list
 * of Times, and a Duration with its unit. The classes only hold values.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Kalendar
{
    public class KalendarModel
    {
        public Data Data { get; set; }
        public KalendarSchedule Schedule { get; set; }
    }
    public class Data
    {
        public List<string> Title { get; set; }
        public string Color { get; set; }
        public string Type { get; set; }
        public List<string> RazredOdjeljenje { get; set; }
        public int Id { get; set; }
        public int? CasGodine { get; set; }
        public bool Upozorenje { get; set; }
        /// <summary>
        /// Nullable bool, so null is a third state next to true and false.
        /// </summary>
        public bool? NijeOdrzan { get; set; }
        public DateTime PocetakCasa { get; set; }
        public DateTime KrajCasa { get; set; }
        public string Predmet { get; set; }
        public int PredmetId { get; set; }
        public int SmjerId { get; set; }
        public int RazredId { get; set; }
        public int SemestarId { get; set; }
        public string SvrhaPredmeta { get; set; }
        public int SvrhaPredmetaId { get; set; }
    }
    public class Times
    {
        public int Hour { get; set; }
        public int Minute { get; set; }
    }
    public class KalendarSchedule
    {
        public int[] Year { get; set; }
        public int[] Month { get; set; }
        public int[] DayOfMonth { get; set; }
        /// <summary>
        /// The property shares its name with System.DayOfWeek, but C# still resolves the element
        /// type to the enum, whose values run from Sunday (0) to Saturday (6).
        /// </summary>
        public DayOfWeek[] DayOfWeek { get; set; }
        public double Duration { get; set; }
        public string DurationUnit { get; set; }
        public List<Times> Times { get; set; }
    }
}
