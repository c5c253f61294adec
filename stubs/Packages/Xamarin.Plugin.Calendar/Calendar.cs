// Stand-in for Xamarin.Plugin.Calendar: Controls.Calendar, a month view (buttons for the month change and
// the days) that marks the days with events and shows the selected day's events through EventTemplate.
using System;
using System.Globalization;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Plugin.Calendar.Models;

namespace Xamarin.Plugin.Calendar.Controls
{
    public class Calendar : ContentView
    {
        public static readonly BindableProperty EventsProperty = BindableProperty.Create(nameof(Events), typeof(EventCollection), typeof(Calendar), null,
            propertyChanged: (b, o, n) => ((Calendar)b).PromijeniDogadjaje((EventCollection)o, (EventCollection)n));
        public static readonly BindableProperty CultureProperty = Svojstvo(nameof(Culture), typeof(CultureInfo), CultureInfo.InvariantCulture);
        public static readonly BindableProperty MonthProperty = Svojstvo(nameof(Month), typeof(int), DateTime.Today.Month, BindingMode.TwoWay);
        public static readonly BindableProperty YearProperty = Svojstvo(nameof(Year), typeof(int), DateTime.Today.Year, BindingMode.TwoWay);
        public static readonly BindableProperty SelectedDateProperty = Svojstvo(nameof(SelectedDate), typeof(DateTime), DateTime.Today, BindingMode.TwoWay);
        public static readonly BindableProperty DayTappedCommandProperty = Svojstvo(nameof(DayTappedCommand), typeof(ICommand), null);
        public static readonly BindableProperty MinimumDateProperty = Svojstvo(nameof(MinimumDate), typeof(DateTime), DateTime.MinValue);
        public static readonly BindableProperty MaximumDateProperty = Svojstvo(nameof(MaximumDate), typeof(DateTime), DateTime.MaxValue);
        public static readonly BindableProperty EventTemplateProperty = Svojstvo(nameof(EventTemplate), typeof(DataTemplate), null);

        readonly Label naslov = new Label();
        readonly StackLayout dani = new StackLayout();
        readonly StackLayout dogadjaji = new StackLayout();

        public Calendar()
        {
            var zaglavlje = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { new Button { Text = "<", Command = PrevMonthCommand }, naslov, new Button { Text = ">", Command = NextMonthCommand } } };
            Content = new StackLayout { Children = { zaglavlje, dani, dogadjaji } };
            Prikazi();
        }

        public EventCollection Events { get => (EventCollection)GetValue(EventsProperty); set => SetValue(EventsProperty, value); }
        public CultureInfo Culture { get => (CultureInfo)GetValue(CultureProperty); set => SetValue(CultureProperty, value); }
        public int Month { get => (int)GetValue(MonthProperty); set => SetValue(MonthProperty, value); }
        public int Year { get => (int)GetValue(YearProperty); set => SetValue(YearProperty, value); }
        public DateTime SelectedDate { get => (DateTime)GetValue(SelectedDateProperty); set => SetValue(SelectedDateProperty, value); }
        public ICommand DayTappedCommand { get => (ICommand)GetValue(DayTappedCommandProperty); set => SetValue(DayTappedCommandProperty, value); }
        public DateTime MinimumDate { get => (DateTime)GetValue(MinimumDateProperty); set => SetValue(MinimumDateProperty, value); }
        public DateTime MaximumDate { get => (DateTime)GetValue(MaximumDateProperty); set => SetValue(MaximumDateProperty, value); }
        public DataTemplate EventTemplate { get => (DataTemplate)GetValue(EventTemplateProperty); set => SetValue(EventTemplateProperty, value); }

        public ICommand PrevMonthCommand => new Command(() => PomjeriMjesec(-1));
        public ICommand NextMonthCommand => new Command(() => PomjeriMjesec(1));

        // A finger on a day of the grid: selects it (within MinimumDate..MaximumDate), shows its
        // month and runs DayTappedCommand.
        void TapDay(DateTime date)
        {
            if (date.Date < MinimumDate.Date || date.Date > MaximumDate.Date)
            {
                return;
            }
            SelectedDate = date.Date;
            Year = date.Year;
            Month = date.Month;
            DayTappedCommand?.Execute(date.Date);
        }

        static BindableProperty Svojstvo(string ime, Type tip, object pocetna, BindingMode nacin = BindingMode.OneWay)
        {
            return BindableProperty.Create(ime, tip, typeof(Calendar), pocetna, nacin, propertyChanged: (b, o, n) => ((Calendar)b).Prikazi());
        }

        void PomjeriMjesec(int pomak)
        {
            var prvi = new DateTime(Year, Month, 1).AddMonths(pomak);
            if (prvi > MaximumDate || prvi.AddMonths(1) <= MinimumDate)
            {
                return;
            }
            Year = prvi.Year;
            Month = prvi.Month;
        }

        void PromijeniDogadjaje(EventCollection stari, EventCollection novi)
        {
            if (stari != null)
            {
                stari.CollectionChanged -= DogadjajiPromijenjeni;
            }
            if (novi != null)
            {
                novi.CollectionChanged += DogadjajiPromijenjeni;
            }
            Prikazi();
        }

        void DogadjajiPromijenjeni(object sender, EventArgs e)
        {
            Prikazi();
        }

        void Prikazi()
        {
            naslov.Text = new DateTime(Year, Month, 1).ToString("MMMM yyyy", Culture);
            // A row of buttons a week: a day with events is marked *, the selected day [ ].
            dani.Children.Clear();
            StackLayout sedmica = null;
            // Lists only the days of the shown month, with no days from the months on either side.
            // The first row is therefore as short as the number of days before the week's first
            // day.
            for (var dan = new DateTime(Year, Month, 1); dan.Month == Month; dan = dan.AddDays(1))
            {
                if (sedmica == null || dan.DayOfWeek == (Culture ?? CultureInfo.CurrentCulture).DateTimeFormat.FirstDayOfWeek)
                {
                    sedmica = new StackLayout { Orientation = StackOrientation.Horizontal };
                    dani.Children.Add(sedmica);
                }
                var datum = dan;
                string tekst = dan.Day + (Events != null && Events.ContainsKey(dan) ? "*" : "");
                sedmica.Children.Add(new Button { Text = dan == SelectedDate.Date ? "[" + tekst + "]" : tekst, Command = new Command(() => TapDay(datum)) });
            }
            dogadjaji.Children.Clear();
            if (Events == null || EventTemplate == null || !Events.TryGetValue(SelectedDate.Date, out var dana))
            {
                return;
            }
            foreach (var dogadjaj in dana)
            {
                var pogled = (View)EventTemplate.CreateContent();
                pogled.BindingContext = dogadjaj;
                dogadjaji.Children.Add(pogled);
            }
        }
    }
}
