using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TimerTests : SceneTest
{
    [Fact]
    public void OneShotLoopingAndCountedTimersWithPauseResumeAndRemove()
    {
        Start();
        List<string> fired = new List<string>();
        TimerManager timers = TimerManager.Instance;
        timers.AddTimeEvent(() => fired.Add("once"), 0.25f);
        int loop = timers.AddTimeEvent(() => fired.Add("loop"), 0.2f, true, 0.2f);
        int counted = timers.AddTimeEvent(() => fired.Add("count"), 0, 3);
        Frames(3);
        Assert.Equal(new[] { "count", "loop", "count", "once", "count" }, fired);
        fired.Clear();
        timers.PauseTimerEvent(loop);
        Frames(4);
        Assert.Empty(fired);
        timers.ResumeTimerEvent(loop);
        Frames(2);
        Assert.Equal(new[] { "loop" }, fired);
        Assert.True(timers.RemoveTimerEvent(loop));
        Frames(4);
        Assert.Single(fired);
        Assert.False(timers.RemoveTimerEvent(counted));
    }
}

public class PartsTests : SceneTest
{
    [Fact]
    public void LogoShowsTwoSecondsFadesThenHidesWithItsCanvas()
    {
        Start();
        Image logo = Find<Image>("UI/CanvasMain/Loading/Logo");
        Seconds(1.8f);
        Assert.Equal(1f, logo.color.a);
        Seconds(0.5f);
        Assert.InRange(logo.color.a, 0.4f, 0.7f);
        Seconds(1);
        Assert.False(logo.gameObject.activeSelf);
        Assert.False(Find("UI/CanvasMain/Loading").activeSelf);
    }

    [Fact]
    public void HoveredButtonLiftsOverTenTimerTicksAndSinksBack()
    {
        Start();
        GameObject go = new GameObject("Lift");
        go.SetActive(false);
        go.AddComponent<Image>();
        PlayerUIButton_Collider button = go.AddComponent<PlayerUIButton_Collider>();
        typeof(PlayerUIButton_Collider).GetField("bMoveUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(button, true);
        go.SetActive(true);
        button.OnPointerEnter(null);
        Assert.Equal(1.1f, go.transform.localScale.x, 3);
        Frames(5);
        Assert.Equal(5f, go.transform.localPosition.y, 3);
        Frames(6);
        Assert.Equal(10f, go.transform.localPosition.y, 3);
        button.OnPointerExit(null);
        Assert.Equal(1f, go.transform.localScale.x, 3);
        Frames(10);
        Assert.Equal(0f, go.transform.localPosition.y, 3);
    }

    [Fact]
    public void RowPrefabCopyFindsItsChildrenAndIsDestroyedAtTheEndOfTheFrame()
    {
        SaveHistory(Video(System.IO.Path.Combine(videos, "a.mp4")));
        Start();
        ValrevioVideo row = Rows[0];
        Assert.Equal("a.mp4", row.transform.Find("VideoNameMask/VideoName").GetComponent<Text>().text);
        Assert.Equal("Not played", RowTime(row));
        Assert.NotSame(row.closeObj, Find<IndexContentManager>("UI/CanvasIndex/IndexContent").videoPrefab.GetComponent<ValrevioVideo>().closeObj);
        Object.Destroy(row.gameObject);
        Assert.True(row);
        Frames(1);
        Assert.False(row);
        Assert.Empty(Rows);
    }
}
