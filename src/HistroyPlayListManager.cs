/*
 * Keeps one process-wide playlist, read from HistroyPlayList.json in the persistent data folder on
 * the first GetInstance call and written back after most changes. Entries are not always removed
 * at once: isDelete marks them, with "1" for entries cleared by CleanPlayList or CleanOneList and
 * "2" for local files found missing at play time, while "0" counts as active. WriteLocalFile drops
 * "1" and "2" entries from the file, whereas CleanOneList and UpdatePlayStatus write the whole
 * list. Changes are announced through VALREVIO_Events_Player events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;
using System.IO;

public class HistroyPlayListManager 
{
    public ValrevioVideoPlayerFileList historyPlayList;
    public int currentFile = -1;
    public static HistroyPlayListManager instance;


    /// <summary>
    /// Reachable only through GetInstance. After loading, "1" entries are dropped from memory. The
    /// i-- makes the loop look again at the index the next entry shifted into, so for marks
    /// ["1","1","0"] both leading entries go.
    /// </summary>
    private HistroyPlayListManager()
    {

        LoadPlayList();

        //显示时过滤掉删除的
        for (int i = 0; i < historyPlayList.videoList.Count; i++)
        {
            if (historyPlayList.videoList[i].isDelete == "1")
            {
                // Remove matches through Equals, which compares videoPath, so it takes out the
                // first entry with this path.
                historyPlayList.videoList.Remove(historyPlayList.videoList[i]);
                i--;
            }
        }
    }

    private void LoadPlayList()
    {
        Debug.Log("todo load playlist");
        string content = FileLoad.LoadFile(Application.persistentDataPath, "HistroyPlayList.json");
        bool needRecreate = false;
        // A missing or empty file starts an empty list and writes it back, so the file exists
        // afterwards.
        if (string.IsNullOrEmpty(content))
        {
            content = "{\"videoList\":[]}";
            needRecreate = true;
        }
        Debug.Log("dev 视频json：" + content);
        try
        {
            historyPlayList = JsonUtility.FromJson<ValrevioVideoPlayerFileList>(content);
        }
        catch (Exception e)
        {
            Debug.Log("dev 解析HistroyPlayList出错，开始纠错," + e.Message);
            // A file that JsonUtility cannot parse is deleted and replaced by an empty list, and
            // its entries are lost.
            File.Delete(Application.persistentDataPath + "/" + "HistroyPlayList.json");
            content = "{\"videoList\":[]}";
            historyPlayList = JsonUtility.FromJson<ValrevioVideoPlayerFileList>(content);
            needRecreate = true;
        }

        if (needRecreate)
        {
            FileLoad.CreateOrWriteConfigFile(Application.persistentDataPath, "HistroyPlayList.json", content);
        }
    }

    #region
    public void WriteLocalFile()
    {
        ValrevioVideoPlayerFileList temp = new ValrevioVideoPlayerFileList();
        temp.videoList = new List<ValrevioVideoPlayerFile>();
        for (int i = 0; i < historyPlayList.videoList.Count; i++)
        {
            if (historyPlayList.videoList[i].isDelete != "1" && historyPlayList.videoList[i].isDelete != "2")
            {
                temp.videoList.Add(historyPlayList.videoList[i]);
            }

        }

        string info = JsonUtility.ToJson(temp);
        FileLoad.CreateOrWriteConfigFile(Application.persistentDataPath, "HistroyPlayList.json", info);
    }
    #endregion
    /// <summary>
    /// 清除列表中所有视频
    /// </summary>
    public void CleanPlayList()
    {
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.DeleteAllVideo);
        for (int i = 0; i < historyPlayList.videoList.Count; i++)
        {
            // Entries are marked rather than removed. The written file holds an empty list, while
            // the in-memory list keeps every item until the list is next loaded.
            historyPlayList.videoList[i].isDelete = "1";
            Debug.Log("clean file:" + historyPlayList.videoList[i].videoPath);
        }
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayListChanged);
        WriteLocalFile();
    }


    /// <summary>
    /// 删除某一项
    /// </summary>
    public void CleanOneList(int index)
    {
        // An active entry is removed, the whole list is saved and true is sent. An entry already
        // marked "1" or "2" is only re-marked "1" without saving, and false is sent. isDelete must
        // be non-null and index in range, or this throws.
        if (historyPlayList.videoList[index].isDelete.Equals("0"))
        {
            historyPlayList.videoList.RemoveAt(index);

            string info = JsonUtility.ToJson(historyPlayList);
            FileLoad.CreateOrWriteConfigFile(Application.persistentDataPath, "HistroyPlayList.json", info);
            Debug.Log("dev historyPlayList.videoList 中视频:" + historyPlayList.videoList.Count);
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.DeleteOneVideo, index, true);
            Debug.Log("删除删除中");
            return;
        }
        else
        {
            historyPlayList.videoList[index].isDelete = "1";
            Debug.Log("clean one list :" + index + "  " + historyPlayList.videoList[index].videoName);
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.DeleteOneVideo, index, false);
        }

    }

    /// <summary>
    /// 播放指定视频 index为点击对应视频条的索引
    /// </summary>
    public void UpdatePlayStatus(int index,FileType fType)
    {
        VideoPlayerManager.Instance.mediaPlayer_AVPro.Control.CloseVideo();
        Debug.Log("dev play one list :" + index + "  " + historyPlayList.videoList[index].videoName);
        currentFile = index;

        historyPlayList.videoList[index].playStatus = 1.ToString();

        string path = historyPlayList.videoList[index].videoPath;
        // Only paths without "http" are checked on disk. A missing local file is marked "2", yet
        // PlayNewVideo is still sent for it.
        if (path != null && !path.Contains("http") && !File.Exists(path))
        {
            historyPlayList.videoList[index].isDelete = "2";
        }
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayNewVideo, index,fType);

        // Serializes the whole list, including "1" and "2" entries, unlike WriteLocalFile.
        string info = JsonUtility.ToJson(historyPlayList);
        FileLoad.CreateOrWriteConfigFile(Application.persistentDataPath, "HistroyPlayList.json", info);
    }

    /// <summary>
    /// 添加视频文件
    /// </summary>
    public void AddVideoPlayFile(ValrevioVideoPlayerFile file)
    {
        // Match is by videoPath. A known path revives the stored entries instead of adding the
        // passed object, so the stored name and status are kept.
        int index = historyPlayList.videoList.FindIndex(x => x.videoPath.Equals(file.videoPath));
        if (index == -1)
        {
            historyPlayList.videoList.Add(file);
            WriteLocalFile();
        }
        else
        {
            ReAddVideoPlayFile(file);
        }
    }

    public void ReAddVideoPlayFile(ValrevioVideoPlayerFile file)
    {
        // Every entry with this path is set back to "0", duplicates included.
        for (int i = 0; i < historyPlayList.videoList.Count; i++)
        {
            if (historyPlayList.videoList[i].videoPath == file.videoPath)
            {
                historyPlayList.videoList[i].isDelete = "0";
            }
        }
        WriteLocalFile();
    }

    public int ActiveVideoCount()
    {
        int temp = 0;
        for (int i = 0; i < historyPlayList.videoList.Count; i++)
        {
            // Entries whose mark is "1", "2" or any value other than "0" are not counted.
            if (historyPlayList.videoList[i].isDelete == "0")
            {
                temp++;
            }
        }
        return temp;
    }

    public static HistroyPlayListManager GetInstance()
    {
        // Created lazily without locking; the first call reads the file from disk.
        if (instance == null)
        {
            instance = new HistroyPlayListManager();

        }
        return instance;
    }
}
