// Stand-in for the Prime31 Android plug-ins: the Etcetera alert dialog and the Play Games sign-in
// service. No dialog is drawn and no server is asked: an alert stays open until AnswerAlert,
// and sign-in signs a local player in.
using System;
using UnityEngine;

namespace Prime31
{
    public static class EtceteraAndroid
    {
        internal static string openButton;

        public static void showAlert(string title, string message, string positiveButton)
        {
            openButton = positiveButton;
            Debug.Log("Alert: " + title + " - " + message + " [" + positiveButton + "]");
        }
    }

    public static class EtceteraAndroidManager
    {
        public static Action<string> alertButtonClickedEvent;
        public static Action alertCancelledEvent;

        /// <summary>Answers the open alert with a button's text, or cancels it when the text is null.</summary>
        public static void AnswerAlert(string button)
        {
            if (EtceteraAndroid.openButton == null) { Debug.Log("No alert is open"); return; }
            EtceteraAndroid.openButton = null;
            if (button == null) alertCancelledEvent?.Invoke();
            else alertButtonClickedEvent?.Invoke(button);
        }
    }

    public static class PlayGameServices
    {
        static string player;

        public static bool isSignedIn() { return player != null; }

        public static void authenticate()
        {
            player = Environment.UserName;
            Debug.Log("Play Games: signed in as " + player);
            GPGManager.authenticationSucceededEvent?.Invoke(player);
        }

        public static void signOut()
        {
            player = null;
            Debug.Log("Play Games: signed out");
            GPGManager.userSignedOutEvent?.Invoke();
        }

        public static void showAchievements() { Debug.Log("Play Games: achievements of " + player); }

        public static void showSnapshotList(int maxSnapshots, string title, bool allowAddButton, bool allowDelete)
        {
            Debug.Log("Play Games: " + title + " (" + maxSnapshots + " at most, add " + allowAddButton + ", delete " + allowDelete + ")");
        }
    }

    public static class GPGManager
    {
        public static Action<string> authenticationSucceededEvent;
        public static Action<string> authenticationFailedEvent;
        public static Action userSignedOutEvent;
    }
}
