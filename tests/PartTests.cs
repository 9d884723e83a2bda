/*
 * Exercises the smaller parts through their public calls, on the scene GameTest launches or on new
 * GameObjects. These include the alert and tips panels, version parsing, the clipboard, native
 * message routing, following, tweening, fog fading, trace recording, the notification centre
 * singleton, stage caching and the god mode panel. Unity's overloaded == makes a destroyed object
 * compare equal to null, and the tests use that to check self destruction.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

// One test a part with a public call of its own, numbered as in the list of jobs.
public class PartTests : GameTest
{
    [Fact]
    public void Job18_AlertPanelShowsATextureConfirmsAfterClosingAndCancelsWithoutCallback()
    {
        var alert = Main.alertPanel;
        int confirmed = 0;
        // The texture must become the Image's sprite, and clearing Cancelable must make the
        // panel's own Button non-interactable.
        alert.ShowAlert(new Texture2D(4, 2), Vector3.one, "Title", "Tips", "OK", () => confirmed++);
        Assert.Contains("AlertPanel: Title=Title, Tips=Tips, Confirm=OK", Host.Screen());
        Assert.NotNull(alert.GetComponentInChildren<Image>().sprite);
        alert.Cancelable = false;
        Assert.False(alert.GetComponent<Button>().interactable);
        // OnConfirm runs the callback at once; 15 frames later the panel is hidden and its Image
        // is gone, even among inactive children.
        alert.OnConfirm();
        Assert.Equal(1, confirmed);
        Frames(15);
        Assert.False(alert.gameObject.activeSelf);
        Assert.Null(alert.GetComponentInChildren<Image>(true));

        alert.ShowAlert(new Texture2D(4, 2), Vector3.one, "Title", "Tips", "OK", () => confirmed++);
        // OnClose hides the panel without running the callback.
        alert.OnClose();
        Frames(15);
        Assert.False(alert.gameObject.activeSelf);
        Assert.Equal(1, confirmed);

        // A callback that opens a second alert must leave that alert showing, with a fresh Image,
        // after the first one closes; confirming it adds 10, so the count reaches 11.
        alert.ShowAlert(new Texture2D(4, 2), Vector3.one, "First", "Tips", "OK", () =>
            alert.ShowAlert(new Texture2D(4, 2), Vector3.one, "Second", "Tips", "OK", () => confirmed += 10));
        alert.OnConfirm();
        Frames(15);
        Assert.Contains("AlertPanel: Title=Second", Host.Screen());
        Assert.NotNull(alert.GetComponentInChildren<Image>());
        alert.OnConfirm();
        Assert.Equal(11, confirmed);
    }

    [Fact]
    public void Job19_TipsPanelClosesOnAnyKeyAndCallsBack()
    {
        bool closed = false;
        // GetPanel builds a tips panel from the home panel's prefab under the scene Canvas; it
        // stays open for two frames, and one frame of Space closes it, runs the callback and
        // destroys it.
        var tips = TipsPanel.GetPanel(Main.homePanel.tipsPanelPrefab, Host.Find("Canvas").GetComponent<Canvas>());
        tips.ShowPanel(() => closed = true);
        Frames(2);
        Assert.False(closed);
        Hold(KeyCode.Space, 1);
        Assert.True(closed);
        Assert.True(tips == null);
    }

    [Fact]
    public void Job20_VersionsCompare()
    {
        // Parts compare as numbers, so 3.10.0 is above 3.9.9, and when the leading parts are equal
        // the version with an extra part is the greater.
        Assert.True(Version.Parse("3.10.0").GT(Version.Parse("3.9.9")));
        Assert.False(Version.Parse("3.4.5").GT(Version.Parse("3.4.5.1")));
        Assert.True(Version.Parse("3.4.5.1").GT(Version.Parse("3.4.5")));
        Assert.True(Version.Parse("2.0").ET(Version.Parse("2.0")));
        Assert.True(Version.Parse("2.0").GE(Version.Parse("2.0")));
        Assert.False(Version.Parse("1.9").GE(Version.Parse("2.0")));
        // The running OS version must parse to at least 1.
        Assert.True(Version.CurrentOSVersion.GE(Version.Parse("1")));
    }

    [Fact]
    public void Job21_ClipboardCopiesAndPastes()
    {
        // The copied text must read back both from TextHelper and from Unity's systemCopyBuffer.
        TextHelper.CopyToPasteboard("Sky Jump 42");
        Assert.Equal("Sky Jump 42", TextHelper.GetTextFromPasteboard());
        Assert.Equal("Sky Jump 42", GUIUtility.systemCopyBuffer);
    }

    /// <summary>
    /// Child component that records the JSON handed to OnNativeReward.
    /// </summary>
    class Receiver : MonoBehaviour
    {
        public string json;

        void OnNativeReward(string json)
        {
            this.json = json;
        }
    }

    [Fact]
    public void Job22_NativeMessagesAreBroadcastToTheNamedReceiver()
    {
        var root = new GameObject("Native", typeof(UnityMessageReceiver));
        var child = new GameObject("Child", typeof(Receiver));
        child.transform.SetParent(root.transform);
        var json = "{\"messageName\":\"OnNativeReward\",\"money\":5}";
        // The JSON's messageName names the method, and the child under the receiving object gets
        // the whole string as its argument.
        root.SendMessage("OnUnityMessageReceive", json);
        Assert.Equal(json, child.GetComponent<Receiver>().json);
    }

    [Fact]
    public void Job23_TargetFollowKeepsItsOffsetOnTheChosenAxes()
    {
        var follower = new GameObject("Follower", typeof(TargetFollow)).GetComponent<TargetFollow>();
        // StartFollow without a target must throw a UnityException.
        Assert.Throws<UnityException>(() => follower.StartFollow());
        var target = new GameObject("Target").transform;
        // The target sits at the origin when following starts, so the kept offset is (1, 2, 3);
        // after the target moves to (10, 10, 10), the follower ends at (11, 2, 13), with x and z
        // following and y held.
        follower.transform.position = new Vector3(1, 2, 3);
        follower.followY = false;
        follower.StartFollow(target);
        target.position = new Vector3(10, 10, 10);
        Frames(120);
        Assert.True(Vector3.Distance(follower.transform.position, new Vector3(11, 2, 13)) < 0.01f);
    }

    [Fact]
    public void Job24_TweenObjectMovesToItsEndAndDestroysItself()
    {
        var tween = new GameObject("Tween", typeof(TweenObject)).GetComponent<TweenObject>();
        // At speed 5 the tween is part way along after 10 frames and has destroyed itself 120
        // frames later.
        tween.speed = 5;
        tween.StartTween(Vector3.zero, new Vector3(0, 0, 10));
        Frames(10);
        Assert.InRange(tween.transform.position.z, 1, 9);
        Frames(120);
        Assert.True(tween == null);

        tween = new GameObject("Tween", typeof(TweenObject)).GetComponent<TweenObject>();
        // With autoDestroy off the object survives and stops exactly on the end point.
        tween.autoDestroy = false;
        tween.StartTween(Vector3.zero, new Vector3(0, 0, 10));
        Frames(600);
        Assert.Equal(new Vector3(0, 0, 10), tween.transform.position);
    }

    [Fact]
    public void Job25_FadeInFogEasesTheFogHeight()
    {
        var go = new GameObject("Fog", typeof(GlobalFog));
        var fade = go.AddComponent<FadeInFog>();
        // FadeInFog starts disabled and runs only after StartFadeIn; 30 frames after a fade toward
        // 10 begins, the GlobalFog height must lie between 5 and 10.
        Assert.False(fade.enabled);
        fade.targetFogHight = 10;
        fade.duration = 0.5f;
        fade.StartFadeIn();
        Frames(30);
        Assert.InRange(go.GetComponent<GlobalFog>().height, 5, 10);
    }

    [Fact]
    public void Job26_TraceRecorderLogsWhileAKeyIsHeldInsideItsRange()
    {
        var recorder = new GameObject("Trace", typeof(TraceRecorder)).GetComponent<TraceRecorder>();
        // Recording needs the key held while z is within 0 to 10; at z 0, nothing is logged until
        // Space is held.
        recorder.recordKeys = new[] { KeyCode.Space };
        recorder.recordRangeZ = new float[] { 0, 10 };
        recorder.enabled = true;
        Frames(60);
        Assert.DoesNotContain("TracePosition", log.ToString());
        Hold(KeyCode.Space, 60);
        Assert.Contains("TracePosition:(0.00, 0.00, 0.00)", log.ToString());
        // At z 20, outside the range, that position is not logged even with autoStartRecord on.
        recorder.transform.position = new Vector3(0, 0, 20);
        recorder.autoStartRecord = true;
        Frames(60);
        Assert.DoesNotContain("TracePosition:(0.00, 0.00, 20.00)", log.ToString());
    }

    [Fact]
    public void Job27_NotificationCenterIsOneAndOutlivesSceneLoads()
    {
        // A second UNotificationCenter destroys itself, while the first survives loading the Main
        // scene and stays the Instance.
        new GameObject("First", typeof(UNotificationCenter));
        var second = new GameObject("Second", typeof(UNotificationCenter));
        Assert.True(second == null);
        SceneManager.LoadScene("Main");
        Assert.Equal("First", UNotificationCenter.Instance.name);
    }

    [Fact]
    public void Job28_PrepareStageRemembersTheStage()
    {
        // PrepareStage with no argument caches DefaultStage; a given stage's name is cached
        // instead, and it is still read after a relaunch.
        Main.PrepareStage();
        Assert.Equal("DefaultStage", MainGameController.CachedStageName);
        Main.PrepareStage(new GameObject("NightStage"));
        Launch();
        Assert.Equal("NightStage", MainGameController.CachedStageName);
    }

    [Fact]
    public void Job29_GodModePanelIsRemovedFromHomeButItsCallsWork()
    {
        // The home panel holds no GodModePanel, even an inactive one; a new panel gets one frame
        // to start, and the skin panel is opened before the calls.
        Assert.Null(Main.homePanel.GetComponentInChildren<GodModePanel>(true));
        var god = new GameObject("God", typeof(GodModePanel)).GetComponent<GodModePanel>();
        Frames(1);
        Main.skinPanel.ShowPanel(null);
        god.UnlockAllSkins();
        god.AddMoney100();
        god.TestShareScreenshot();
        Assert.True(PlayerWarehouse.IsSkinUnlocked("FireBall"));
        Assert.Equal(100, PlayerWarehouse.PlayerMoney);
        Assert.Contains("Share: " + GameAppConfig.shareText, log.ToString());
    }
}
