/*
 * Serializable records for the playlist JSON. The list wrapper exists because JsonUtility cannot
 * serialize a bare list. Two records are equal when their videoPath matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ValrevioVideoPlayerFileList
{
    public List<ValrevioVideoPlayerFile> videoList;
}

[System.Serializable]
public class ValrevioVideoPlayerFile : IEquatable<ValrevioVideoPlayerFile>
{
    public string videoName;    //格式 abc.mp4
    public string videoTime;    //1hr:25:32:16
    public string videoPath;    //路径
    public string playStatus;   // 0表示暂停 1表示正在播放 2表示播放完毕
    public string lastTime;     // 上次上传时的时间戳
    /// <summary>
    /// Kept as a string: "0" active, "1" cleared, "2" local file missing.
    /// </summary>
    public string isDelete;
    public int fileType;

    public bool Equals(ValrevioVideoPlayerFile other)
    {
        return this.videoPath == other.videoPath;
    }

    public override int GetHashCode()
    {
        return this.videoPath.GetHashCode();
    }
}
