// Stand-in iikoFront host: the cashier's screen. Keeps every text shown and answers yes/no popups with the cashier's answer.
using System;
using System.Collections.Generic;
using Resto.Front.Api.UI;

namespace Resto.Front.Host
{
    public class ViewManager : IViewManager
    {
        /// <summary>The cashier's answer to yes/no popups.</summary>
        public bool YesNoAnswer { get; set; } = true;

        /// <summary>Progress messages and popup questions, in the order they were shown.</summary>
        public List<string> Shown { get; } = new List<string>();

        public void ChangeProgressBarMessage(string message)
        {
            Show(message);
        }

        public bool ShowYesNoPopup(string title, string message)
        {
            Show(title + ": " + message + " -> " + (YesNoAnswer ? "yes" : "no"));
            return YesNoAnswer;
        }

        private void Show(string text)
        {
            lock (Shown)
            {
                Shown.Add(text);
            }
            Console.WriteLine("[screen] " + text);
        }
    }
}
