using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh start of the player: the scripts' and stand-ins' static state set back as the process
/// began, its own data folder, and its own folder of videos under the device storage.
/// </summary>
public abstract class SceneTest : IDisposable
{
    public const string Storage = "/storage/emulated/0/";
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "vrplayer-" + Guid.NewGuid().ToString("N"));
    protected readonly string videos = Path.Combine(Storage, "test-" + Guid.NewGuid().ToString("N"));

    protected SceneTest()
    {
        ResetStatics();
        Directory.CreateDirectory(dataPath);
        Directory.CreateDirectory(videos);
        Application.persistentDataPath = dataPath;
        Application.systemLanguage = SystemLanguage.English;
        Environment.SetEnvironmentVariable("VR_PLAYER_SDCARD", null);
    }

    public void Dispose()
    {
        Directory.Delete(dataPath, true);
        Directory.Delete(videos, true);
    }

    static void ResetStatics()
    {
        Type[] types = typeof(VideoPlayerManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).ToArray();
        foreach (Type t in types)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        foreach (Type t in types) t.TypeInitializer?.Invoke(null, null);
    }

    /// <summary>Starts the player: the scene of example/MainScene.cs and its first frame.</summary>
    protected void Start(int frames = 1)
    {
        MainScene.Load();
        Frames(frames);
    }

    protected static void Frames(int count, float deltaTime = 0.1f)
    {
        for (int i = 0; i < count; i++) Engine.Step(deltaTime);
    }

    protected static void Seconds(float seconds) { Frames((int)Math.Round(seconds / 0.1f)); }

    protected static GameObject Find(string path)
    {
        string[] parts = path.Split(new[] { '/' }, 2);
        GameObject root = GameObject.Find(parts[0]);
        return parts.Length == 1 ? root : root.transform.Find(parts[1]).gameObject;
    }

    protected static T Find<T>(string path) { return Find(path).GetComponent<T>(); }

    /// <summary>Clicks Add and waits until the add-file panel shows the storage scan.</summary>
    protected static void OpenAddFile()
    {
        Find<PlayListSettingManager>("UI/CanvasIndex").OnClickAddFile();
        Frames(1);
        Scanned();
    }

    /// <summary>Waits for the storage scan's thread, then lets the panel show what it found.</summary>
    protected static void Scanned()
    {
        FileListManager.Instance.searchThread.Join();
        Frames(1);
    }

    static readonly string mediaCache = Path.Combine(Path.GetTempPath(), "vrplayer-media");

    /// <summary>A real video made by ffmpeg, copied to path: seconds long, width x height.</summary>
    protected static string Video(string path, int seconds = 40, int width = 320, int height = 240)
    {
        Directory.CreateDirectory(mediaCache);
        string cached = Path.Combine(mediaCache, seconds + "s" + width + "x" + height + Path.GetExtension(path));
        if (!File.Exists(cached))
        {
            Process p = Process.Start(new ProcessStartInfo("ffmpeg", "-v error -y -f lavfi -i testsrc=duration=" + seconds + ":size=" + width + "x" + height
                + ":rate=5 -c:v mpeg4 " + cached) { UseShellExecute = false });
            p.WaitForExit();
        }
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.Copy(cached, path, true);
        return path;
    }

    protected string History { get { return File.ReadAllText(Path.Combine(dataPath, "HistroyPlayList.json")); } }

    /// <summary>Writes HistroyPlayList.json as an earlier session of the player left it.</summary>
    protected void SaveHistory(params string[] paths)
    {
        ValrevioVideoPlayerFileList list = new ValrevioVideoPlayerFileList { videoList = new List<ValrevioVideoPlayerFile>() };
        foreach (string p in paths)
            list.videoList.Add(new ValrevioVideoPlayerFile { videoName = Path.GetFileName(p), videoPath = p, videoTime = "0", lastTime = "0",
                isDelete = "0", playStatus = "0", fileType = (int)FileUtils.GetFileType(Path.GetExtension(p).TrimStart('.')) });
        File.WriteAllText(Path.Combine(dataPath, "HistroyPlayList.json"), JsonUtility.ToJson(list));
    }

    protected static List<ValrevioVideo> Rows
    {
        get
        {
            Transform content = Find("UI/CanvasIndex/IndexContent/List/Content").transform;
            List<ValrevioVideo> rows = new List<ValrevioVideo>();
            for (int i = 0; i < content.childCount; i++)
                if (content.GetChild(i).gameObject.activeSelf) rows.Add(content.GetChild(i).GetComponent<ValrevioVideo>());
            return rows;
        }
    }

    protected static string RowTime(ValrevioVideo row) { return row.transform.Find("VideoTime").GetComponent<UnityEngine.UI.Text>().text; }

    protected static void NoScriptErrors() { Assert.Empty(Engine.Exceptions); }
}
