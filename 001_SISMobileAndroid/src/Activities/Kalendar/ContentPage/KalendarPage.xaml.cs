/*
 * Backs a month calendar page with a view model that loads events for the visible month. Changing
 * Month or Year, and constructing the model, each start VratiKalendar without awaiting it. That
 * method queries the calendar endpoint for the selected school's whole month, groups the returned
 * entries by day into EventModel lists and replaces the contents of Events. The allowed date range
 * covers the current school year, from 1 September to 31 August, derived from today's half-year.
 * SelectedDate, MinimumDate, MaximumDate and Culture raise PropertyChanged through SetProperty so
 * the bound control refreshes.
 */
using SISMobileAndroid.Activities.Main;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Constants;
using SISMobileAndroid.Models.Response.Kalendar;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Plugin.Calendar.Models;
using System.Windows.Input;

namespace SISMobileAndroid.Activities.Kalendar.ContentPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [DesignTimeVisible(true)]
    public partial class KalendarPage : Xamarin.Forms.ContentPage
    {
        public KalendarPage()
        {
            InitializeComponent();
        }
    }

    public class KalendarViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Each read builds a new Command around DayTapped, which only writes the tapped date to
        /// the console.
        /// </summary>
        public ICommand DayTappedCommand
        {
            get
            {
                return new Command<DateTime>(DayTapped);
            }
        }

        private int month { get; set; } = DateTime.Now.Month;
        private int year { get; set; } = DateTime.Now.Year;

        /// <summary>
        /// The computed minimum and maximum dates replace the field defaults; the load started here
        /// is not awaited, so Events is filled later.
        /// </summary>
        public KalendarViewModel()
        {
            Culture = System.Globalization.CultureInfo.DefaultThreadCurrentCulture;
            MinimumDate = GetMinimumDate();
            MaximumDate = GetMaximumDate();
            Events = new EventCollection();
            var task = VratiKalendar();
        }

        public async Task<bool> VratiKalendar()
        {
            ClientRequest request = new ClientRequest("kalendar", RestSharp.Method.GET);

            // The request spans the whole shown month, from day 1 to DaysInMonth, so a leap-year
            // February ends on day 29; datumOd is kept to match the answer against the month shown
            // when it arrives.
            string datumOd = new DateTime(Year, Month, 1).ToString("yyyy-MM-dd");
            string datumDo = new DateTime(Year, Month, DateTime.DaysInMonth(Year, Month)).ToString("yyyy-MM-dd");

            // Every load, including the one started by the constructor, reads the school from
            // MainActivity.Instance, which must already hold a selected school.
            request.AddParameter("skolaId", MainActivity.Instance.odabranaSkola.Id, RestSharp.ParameterType.QueryStringWithoutEncode);
            // QueryStringWithoutEncode appends values as they are, which suits the plain
            // yyyy-MM-dd strings.
            request.AddParameter("datumOd", datumOd, RestSharp.ParameterType.QueryStringWithoutEncode);
            request.AddParameter("datumDo", datumDo, RestSharp.ParameterType.QueryStringWithoutEncode);
            request.AddParameter("razredId", null, RestSharp.ParameterType.QueryStringWithoutEncode);
            request.AddParameter("predmetId", null, RestSharp.ParameterType.QueryStringWithoutEncode);
            request.AddParameter("svrhaPredmetaId", null, RestSharp.ParameterType.QueryStringWithoutEncode);
            request.AddParameter("razrednoOdjeljenje", false, RestSharp.ParameterType.QueryStringWithoutEncode);
            request.AddParameter("ucenikId", null, RestSharp.ParameterType.QueryStringWithoutEncode);
            request.AddParameter("sve", true, RestSharp.ParameterType.QueryStringWithoutEncode);
            request.AddParameter("neradniDani", false, RestSharp.ParameterType.QueryStringWithoutEncode);

            var response = await request.ExecuteAsync();
            // A month change sets Year and Month, each starting a load: only the shown month's answer counts.
            if (response.IsOkNotEmpty() && datumOd == new DateTime(Year, Month, 1).ToString("yyyy-MM-dd"))
            {
                List<KalendarModel> kalendar = JsonConvert.DeserializeObject<List<KalendarModel>>(response.Content);
                Dictionary <DateTime, List<EventModel>> dictionaryKalendar = new Dictionary<DateTime, List<EventModel>>();

                foreach(KalendarModel model in kalendar)
                {
                    // The server's month counts from 0, hence the +1: Month[0] = 0 gives January.
                    // Only the first element of each date array is used.
                    DateTime datum = new DateTime(model.Schedule.Year[0], model.Schedule.Month[0]+1, model.Schedule.DayOfMonth[0]);
                    EventModel eventModel = new EventModel();
                    eventModel.Name = model.Data.Title[0];

                    // Only the three known types set a Description; an entry of any other type
                    // keeps its title with a null Description.
                    if (model.Data.Type == "neradniDan")
                    {
                        eventModel.Description = "Neradni dan";
                    }
                    else if (model.Data.Type == "cas")
                    {
                        eventModel.Description = model.Data.RazredOdjeljenje[0] + ", " + model.Data.PocetakCasa.ToString("HH:mm");
                    }
                    else if (model.Data.Type == "dogadjaj")
                    {
                        eventModel.Description = model.Data.RazredOdjeljenje[0];
                    }

                    // Entries on the same day are collected in one list, kept in response order.
                    if (!dictionaryKalendar.ContainsKey(datum))
                    {
                        List<EventModel> list = new List<EventModel>();
                        list.Add(eventModel);

                        dictionaryKalendar.Add(datum, list);
                    }
                    else
                    {
                        dictionaryKalendar[datum].Add(eventModel);
                    }
                }

               
                // Events is cleared before refilling so days from the previously shown month do
                // not linger.
                Events.Clear();
                foreach (KeyValuePair<DateTime, List<EventModel>> kvp in dictionaryKalendar)
                {    
                        Events.Add(kvp.Key, kvp.Value);                
                }

                // Returns false once the events are applied, and true when the response was not
                // OK, was empty or belonged to an earlier month; the setters and constructor
                // ignore the result.
                return false;
            }
            else
            {
                return true;
            }
        }

        public Xamarin.Plugin.Calendar.Models.EventCollection Events { get; }

        /// <summary>
        /// Setting Month or Year raises no PropertyChanged; it only starts a reload for the new
        /// month.
        /// </summary>
        public int Month
        {
            get { return month; }
            set
            {
                month = value;
                var task = VratiKalendar();
            }
        }
        public int Year
        {
            get { return year; }
            set
            {
                year = value;
                var task = VratiKalendar();
            }
        }

        //1=prvo, 2=drugo
        public int Polugodiste(DateTime datum)
        {
            if (datum.Month >= 9)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }

        /// <summary>
        /// In the first half-year the school year began this September, otherwise last September;
        /// e.g. in March the minimum is 1 September of the previous year.
        /// </summary>
        public DateTime GetMinimumDate()
        {
            DateTime currentDate = DateTime.Now;
            
            if (Polugodiste(currentDate) == 1)
            {
                return new DateTime(currentDate.Year, 9, 1);
            }
            else
            {
                return new DateTime(currentDate.Year-1, 9, 1);
            }
        }

        /// <summary>
        /// Mirrors GetMinimumDate: the range ends on 31 August of the following year for a
        /// first-half date, or of the current year in the second half.
        /// </summary>
        public DateTime GetMaximumDate()
        {
            DateTime currentDate = DateTime.Now;

            if (Polugodiste(currentDate) == 1)
            {
                return new DateTime(currentDate.Year+1, 8, 31);
            }
            else
            {
                return new DateTime(currentDate.Year, 8, 31);
            }
        }

        private DateTime _selectedDate = DateTime.Today;
        public DateTime SelectedDate
        {
            get { return _selectedDate; }
            set { SetProperty(ref _selectedDate, value); }
        }

        private DateTime _minimumDate = new DateTime(2019, 4, 29);
        public DateTime MinimumDate
        {
            get { return _minimumDate; }
            set { SetProperty(ref _minimumDate, value); }
        }

        private DateTime _maximumDate = DateTime.Today.AddMonths(5);
        public DateTime MaximumDate
        {
            get { return _maximumDate; }
            set { SetProperty(ref _maximumDate, value); }
        }

        private CultureInfo _culture = CultureInfo.InvariantCulture;
        public CultureInfo Culture
        {
            get { return _culture; }
            set { SetProperty(ref _culture, value); }
        }

        static void DayTapped(DateTime date)
        {
            Console.WriteLine(string.Format("Received tap event from date: {0}", date));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Skips the assignment and the notification when the value is equal; CallerMemberName
        /// fills in the calling property's name for the event.
        /// </summary>
        void SetProperty<TData>(ref TData storage, TData value, [System.Runtime.CompilerServices.CallerMemberName]string propertyName = "")
        {
            if (storage.Equals(value))
            {
                return;
            }

            storage = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
    public class EventModel
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
