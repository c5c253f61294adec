// Stand-in for Xamarin.Plugin.Calendar: Models.EventCollection, the events of each day.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Xamarin.Plugin.Calendar.Models
{
    public class EventCollection : Dictionary<DateTime, ICollection>
    {
        /// <summary>
        /// Only Add and Clear raise this event here. The plugin's collection also raises it on
        /// Remove and when an entry is set through the indexer.
        /// </summary>
        public event EventHandler CollectionChanged;

        public new void Add(DateTime key, ICollection value)
        {
            base.Add(key, value);
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public new void Clear()
        {
            base.Clear();
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
