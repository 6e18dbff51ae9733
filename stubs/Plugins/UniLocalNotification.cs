// Stand-in for the UniLocalNotification plug-in (local push notifications): records what was asked and prints it.
using System.Collections.Generic;
using UnityEngine;

public static class UniLocalNotification
{
    // Every call, in order, e.g. "Register 3600 ポケファーム: message".
    public static readonly List<string> Requests = new List<string>();
    // The notifications registered and not cancelled.
    public static readonly List<string> Pending = new List<string>();

    public static void Initialize()
    {
        Record("Initialize");
    }

    public static void Register(int seconds, string message, string title)
    {
        string n = seconds + " " + title + ": " + message;
        Pending.Add(n);
        Record("Register " + n);
    }

    public static void CancelAll()
    {
        Pending.Clear();
        Record("CancelAll");
    }

    static void Record(string what)
    {
        Requests.Add(what);
        Debug.Log("[LocalNotification] " + what);
        System.Console.Error.WriteLine("[LocalNotification] " + what);
    }
}
