// Stand-in for the Android platform: the text watcher events of Android.Text.
using System;

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
    }
}
