/*
 * Checks the device services that the menu and the expansion-download scene start: local
 * reminders, push set-up, rating-prompt analytics, design-event joining and the expansion-file
 * check. Each test uses ServicesTest's scene tooling, driving it through OpenMenu and through
 * FrameLoop, which sends the pause, focus and quit messages and steps frames for a given number of
 * seconds. The constructor clears scheduled notifications and marks external storage as present,
 * so every test starts with no reminders and a readable expansion location unless it turns that
 * off itself.
 */
using System.IO;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class DeviceServicesTests : ServicesTest
{
    public DeviceServicesTests()
    {
        // xUnit creates a new instance for each test, so this reset runs before every one; without
        // it, reminders left by one test would be counted in the next.
        NotificationManager.CancelAll();
        // The flag is static and the storage test turns it off, so it is set back here for every
        // test.
        GooglePlayDownloader.ExternalStorageAvailable = true;
    }

    [Fact]
    public void LocalRemindersAreScheduledOnPauseOrQuitAndCancelledOnResuming()
    {
        OpenMenu();

        FrameLoop.SendApplicationPause(true);
        Assert.Equal(3, NotificationManager.Scheduled.Count);
        Assert.Equal(System.TimeSpan.FromDays(15), NotificationManager.Scheduled[2].Delay);

        // Resuming sends both the unpause and the focus message before the list must be empty.
        FrameLoop.SendApplicationPause(false);
        FrameLoop.SendApplicationFocus(true);
        Assert.Empty(NotificationManager.Scheduled);

        // Pausing and then quitting still leaves exactly three reminders, so the quit does not add
        // a second set on top of the pause's set.
        FrameLoop.SendApplicationPause(true);
        FrameLoop.SendApplicationQuit();
        Assert.Equal(3, NotificationManager.Scheduled.Count);
    }

    [Fact]
    public void PushIsInitialisedWithTheOpenedNotificationHandler()
    {
        // These statics may already have been set by an earlier test's OpenMenu, so they are
        // cleared first; the asserts then show that this opening did the set-up.
        OneSignal.Initialized = false;
        OneSignal.NotificationOpenedHandler = null;
        OpenMenu();

        Assert.True(OneSignal.Initialized);
        Assert.Equal(OneSignalScript.APP_ID, OneSignal.AppId);
        Assert.Equal(OneSignal.OSInFocusDisplayOption.None, OneSignal.InFocusDisplayOption);
        // The handler the menu registered is run with an empty result and must return true.
        Assert.True(OneSignal.OpenNotification(new OSNotificationOpenedResult()));
    }

    [Fact]
    public void EachRatingPromptAnswerBecomesItsAnalyticsEvent()
    {
        OpenMenu();
        UniRate rate = Object.FindObjectOfType<UniRate>();

        rate.RaiseUserAttemptToRate();
        rate.RaiseUserDeclinedToRate();
        rate.RaiseUserWantReminderToRate();

        // Each answer follows its own Prompt event, so the expected list has three Prompts between
        // the answers; events of other categories are left out by the POPUPRATE prefix.
        Assert.Equal(new[] { "POPUPRATE:Prompt", "POPUPRATE:AttemptToRate", "POPUPRATE:Prompt", "POPUPRATE:DeclinedToRate", "POPUPRATE:Prompt", "POPUPRATE:WantReminderToRate" },
            GameAnalytics.DesignEvents.Where(e => e.StartsWith("POPUPRATE")));
    }

    [Fact]
    public void AnalyticsEventsDropNullParts()
    {
        // A null part is dropped together with its separator, so A, B, null, D gives A:B:D and not
        // A:B::D.
        RAnalytics.DesignEvents("A", "B", null, "D");
        RAnalytics.DesignEvents("A", "B", "C");
        Assert.Equal(new[] { "A:B:D", "A:B:C" }, GameAnalytics.DesignEvents);
    }

    [Fact]
    public void ExpansionFileIsFetchedAndThenTheIntroIsLoaded()
    {
        bool introBuilt = false;
        // A builder is registered for the intro scene, so the flag turns true only if that scene
        // is actually built.
        FrameLoop.Scenes["intro"] = () => introBuilt = true;
        FrameLoop.CreateSceneObject("OOBDownload", typeof(OOBDownload));

        FrameLoop.RunSeconds(2f);

        Assert.True(introBuilt);
        Assert.Equal("intro", Application.loadedLevelName);
        Assert.NotNull(GooglePlayDownloader.GetMainOBBPath(GooglePlayDownloader.GetExpansionFilePath()));
    }

    [Fact]
    public void WithoutExternalStorageTheExpansionCheckSaysSoAndStays()
    {
        GooglePlayDownloader.ExternalStorageAvailable = false;
        GameObject go = FrameLoop.CreateSceneObject("OOBDownload", typeof(OOBDownload));
        OOBDownload download = go.GetComponent<OOBDownload>();
        // The button is shown first so that the test can see the check hide it.
        download.BtnDownload.SetActive(true);

        FrameLoop.RunSeconds(2f);

        Assert.Equal("External storage is not available!", download.Label.text);
        Assert.False(download.BtnDownload.activeSelf);
        // Without storage, no intro load may start.
        Assert.NotEqual("intro", Application.loadedLevelName);
    }
}
