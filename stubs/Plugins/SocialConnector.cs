// Stand-in for the SocialConnector plug-in (the phone's share sheet): records what was shared and prints it.
using System.Collections.Generic;
using UnityEngine;

namespace SocialConnector
{
    public static class SocialConnector
    {
        public static readonly List<string> Shared = new List<string>();

        public static void Share(string text, string url, string imagePath)
        {
            string s = text + " | " + url + " | " + imagePath;
            Shared.Add(s);
            Debug.Log("[Share] " + s);
            System.Console.Error.WriteLine("[Share] " + s);
        }
    }
}
