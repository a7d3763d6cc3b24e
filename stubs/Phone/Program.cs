// The host's part on the phone stand-in: starts the app on Device, prints the screen after each command and takes
// the user's commands, one a line, from standard input (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;

static class Program
{
    static int toasts, intents;
    static readonly string Here = Environment.CurrentDirectory; // the app's working directory becomes "/"

    static void Main()
    {
        Console.OutputEncoding = new System.Text.UTF8Encoding(false);
        Do(() => { Device.Launch(typeof(Park.Droid.ParkApplication).Assembly); Device.RunUntilIdle(); });
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            if (w[0] == "quit") break;
            Do(() => Command(w));
            Print();
        }
    }

    static void Do(Action action)
    {
        try { action(); }
        catch (Exception e)
        {
            if (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Console.WriteLine("! " + e.GetType().Name + ": " + e.Message);
            Console.Error.WriteLine(e);
        }
    }

    /// <summary>"-" names the screen's list that has no id.</summary>
    static int ListId(string name) => name == "-" ? View.NoId : Device.Id(name);

    static double D(string s) => double.Parse(s, CultureInfo.InvariantCulture);

    static void Command(string[] w)
    {
        string Rest(int from) => string.Join(" ", w.Skip(from));
        switch (w[0])
        {
            case "tap": Device.Tap(Device.Id(w[1])); break;
            case "type": Device.Type(Device.Id(w[1]), Rest(2)); break;
            case "item": Device.Item(ListId(w[1]), int.Parse(w[2])); break;
            case "hold": Device.Hold(ListId(w[1]), int.Parse(w[2])); break;
            case "pick": Device.Pick(Device.Id(w[1]), int.Parse(w[2])); break;
            case "button": Device.Button(Rest(1)); break;
            case "time": var t = w[1].Split(':'); Device.Time(int.Parse(t[0]), int.Parse(t[1])); break;
            case "back": Device.Back(); break;
            case "gps": Device.SetLocation(D(w[1]), D(w[2]), w[3], w[4], w[5], Rest(6)); Device.RunUntilIdle(); break;
            case "photo": Device.Photo(System.IO.Path.Combine(Here, Rest(1))); break;
            case "marker": Device.Marker(int.Parse(w[1])); break;
            case "window": Device.Window(); break;
            case "mapclick": Device.MapClick(D(w[1]), D(w[2])); break;
            case "mapdouble": Device.MapDouble(D(w[1]), D(w[2])); break;
            case "notify": Device.Notify(int.Parse(w[1])); break;
            case "start": Device.Start(w[1], w.Skip(2).ToArray()); break;
            default: Console.WriteLine("? commands: tap ID | type ID TEXT | item ID N | hold ID N | pick ID N | button TEXT | time HH:mm | back"
                + " | gps LAT LNG PROVINCE CITY DISTRICT ADDRESS | photo FILE | marker N | window | mapclick LAT LNG | mapdouble LAT LNG"
                + " | notify N | start ACTIVITY [KEY=VALUE ...] | quit   (ID - : the list without id)"); break;
        }
    }

    static void Print()
    {
        var top = Device.TopActivity;
        Console.WriteLine("==== " + (top == null ? "(no screen)" : top.GetType().Name + "  " + Caption(top)));
        if (top != null) Views(top.FindViewById(Android.Resource.Id.Content), "  ");
        var map = Device.Map;
        if (map != null)
        {
            for (int i = 0; i < map.Markers.Count; i++)
                Console.WriteLine("  marker " + i + ": " + map.Markers[i].Title + " (z " + map.Markers[i].ZIndex + ", " + Drawable(map.Markers[i].Icon?.ResourceId) + ") @ " + map.Markers[i].Position?.Latitude + "," + map.Markers[i].Position?.Longitude);
            if (map.ShownInfoWindow != null) { Console.WriteLine("  info window:"); Views(map.ShownInfoWindow.View, "    "); }
        }
        foreach (var d in Device.Dialogs.Where(d => d.IsShowing && (d.Context == top || !(d.Context is Activity))).ToList())
        {
            Console.WriteLine("  [dialog] " + Device.DialogTitle(d) + (Device.DialogMessage(d) == null ? "" : ": " + Device.DialogMessage(d))
                + string.Concat(Device.DialogButtons(d).Select(b => "  [" + b + "]")));
            Views(d.FindViewById(Android.Resource.Id.Content), "    ");
        }
        lock (Device.Toasts) { foreach (var t in Device.Toasts.Skip(toasts)) Console.WriteLine("  (toast) " + t); toasts = Device.Toasts.Count; }
        lock (Device.Notifications)
            for (int i = 0; i < Device.Notifications.Count; i++)
                Console.WriteLine("  (notification " + i + ") " + Device.Notifications[i].Extras.GetString("android.title") + ": " + Device.Notifications[i].Extras.GetString("android.text"));
        lock (Device.SentIntents) { foreach (var i in Device.SentIntents.Skip(intents)) Console.WriteLine("  (intent sent) " + i); intents = Device.SentIntents.Count; }
    }

    static string Drawable(int? id) =>
        typeof(Park.Droid.Resource.Drawable).GetFields().FirstOrDefault(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == id)?.Name;

    static string Caption(Activity a)
    {
        try { return (a.FindViewById(Device.Id("TxtCaptionView")) as TextView)?.Text ?? a.Title; }
        catch (ArgumentException) { return a.Title; }
    }

    /// <summary>Each shown view with an id, and list rows.</summary>
    static void Views(View v, string indent)
    {
        if (v == null || v.Visibility != ViewStates.Visible) return;
        var name = Device.IdName(v.Id);
        if (v is AdapterView list)
        {
            if (name != null || v is ListView)
            {
                Console.WriteLine(indent + (name ?? "-") + " " + v.GetType().Name + (v is Spinner s ? " = " + s.SelectedItem : " (" + list.ChildCount + " rows)"));
                if (!(v is Spinner))
                    for (int i = 0; i < list.ChildCount; i++) Console.WriteLine(indent + "  [" + i + "] " + string.Join(" | ", Texts(list.GetChildAt(i))));
            }
            return;
        }
        if (name != null)
            Console.WriteLine(indent + name + " " + v.GetType().Name + (v is TextView t ? " \"" + t.Text + "\"" : "")
                + (v is CompoundButton c ? (c.Checked ? " [x]" : " [ ]") : "") + (v.Enabled ? "" : " (disabled)"));
        if (v is ViewFlipper f) { Views(f.CurrentView, indent); return; }
        if (v is ViewGroup g) for (int i = 0; i < g.ChildCount; i++) Views(g.GetChildAt(i), indent);
    }

    static IEnumerable<string> Texts(View v)
    {
        if (v == null || v.Visibility != ViewStates.Visible) yield break;
        if (v is TextView t && t.Text != "") yield return t.Text;
        if (v is ViewGroup g) for (int i = 0; i < g.ChildCount; i++) foreach (var s in Texts(g.GetChildAt(i))) yield return s;
    }
}
