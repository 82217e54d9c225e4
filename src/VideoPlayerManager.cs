/*
 * Plays videos through one of two engines, AVPro's MediaPlayer or UMP's UniversalMediaPlayer,
 * mostly picked by file type, and keeps each history entry's length and resume time current.
 * VALREVIO_Events_Player events registered in Start drive it: LoadVideoPlayer opens a video and
 * resumes it from the entry's lastTime, while the seek, pause and delete handlers act on whichever
 * engine currentVideoDriveType names. Every frame Update calls ShowVideoTime, which refreshes the
 * time text and slider and writes lastTime back; Update also polls AVPro for the clip's end, while
 * UMP reports it by callback. End handling sends EndPlay, which this class also hears, setting
 * isEndPlay.
 */
using RenderHeads.Media.AVProVideo;
using System.Collections;
using System.IO;
using UMP;
using UnityEngine;
using UnityEngine.UI;

public class VideoPlayerManager : MonoBehaviour
{
    /// <summary>
    /// 当前视频在视频列表中的下标
    /// </summary>
    private int currentVideoListIndex = -1;
    /// <summary>
    /// -1 means no entry is loaded; ShowVideoTime blanks the display for it and DeleteCurrentVideo
    /// sets it back to -1. The setter only writes the field, so setting it does not open, stop or
    /// switch any video.
    /// </summary>
    public int CurrentVideoListIndex
    {
        get { return currentVideoListIndex; }
        set { currentVideoListIndex = value; }
    }
    /// <summary>
    /// Assigned in Awake with no check, so if several instances exist the one awakened last is the
    /// one other code reaches.
    /// </summary>
    public static VideoPlayerManager Instance;
    public MediaPlayer mediaPlayer_AVPro;
    public UniversalMediaPlayer umpMediaPlayer;
    public Text videoTimeText;
    public Text videoNameText;
    public Slider videoTimeSlider;
    public IndexContentManager videoContentManager;

    /// <summary>
    /// 默认的多媒体的材质
    /// </summary>
    public Texture m_DefaultTexture;
    /// <summary>
    /// 当前播放的小时
    /// </summary>
    private int currentHour;
    /// <summary>
    /// 当前播放的分钟
    /// </summary>
    private int currentMinute;
    /// <summary>
    /// 当前播放的秒
    /// </summary>
    private int currentSecond;
    /// <summary>
    /// 视频播放到的总时间-小时
    /// </summary>
    private int clipHour;
    /// <summary>
    /// 视频播放到的总时间-分钟
    /// </summary>
    private int clipMinute;
    /// <summary>
    /// 视频播放到的总时间-秒
    /// </summary>
    private int clipSecond;
    /// <summary>
    /// 视频播放的总时长
    /// </summary>
    private float allPlayTime = 0;
    /// <summary>
    /// 当前播放时间
    /// </summary>
    private float currentPlayTime = 0;
    /// <summary>
    /// True while the user drags the time slider: OnChangingVideoTimeValue sets it,
    /// SetVideoTimeValueChange clears it, and ShowVideoTime does nothing while it is set so the
    /// drag preview is not overwritten.
    /// </summary>
    private bool isChangePlaySlider = false;
    /// <summary>
    /// 播放是否完毕
    /// </summary>
    private bool isOver = false;
    /// <summary>
    /// 播放器是否处于播放状态
    /// </summary>
    private bool isPlay = false;
    /// <summary>
    /// 视频播放路径
    /// </summary>
    private string filePath;

    /// <summary>
    /// 是否删除视频
    /// </summary>
    private bool isDeleted = false;
    /// <summary>
    /// 当前视频驱动类型。
    /// </summary>
    public PlayDriveType currentVideoDriveType = PlayDriveType.AVPRO;
    /// <summary>
    /// Read-only view; the public field behind it can still be written by other code or set in the
    /// inspector.
    /// </summary>
    public PlayDriveType CurrentVideoDriveType { get { return currentVideoDriveType; } }

    /// <summary>
    /// 设置播放进度
    /// </summary>
    private bool bSetPlayPosition = false;
    /// <summary>
    /// Resume target. For AVPro it is in seconds; for UMP it is a 0..1 fraction of the length.
    /// bSetPlayPosition stays set until the engine reports reaching it.
    /// </summary>
    private float playPositionValue = 0f;

    /// <summary>
    /// 关灯的时间
    /// </summary>
    private int offLightTime = 0;

    /// <summary>
    /// Holds the bool of the last EndPlay event; while true, ShowVideoTime keeps the time text
    /// blank and the slider at 0.
    /// </summary>
    private bool isEndPlay = false;
    private bool bSendPlayEndEvent = false;//这个为了防止触发这次播放，没结束又发送播放完成的事件

    /// <summary>
    /// Encoding name that AsyncPlayAppointUrl passes to UnHex when turning percent-escaped bytes
    /// back into text.
    /// </summary>
    private string charset = "utf-8";

    /// <summary>
    /// Frames counted since the component started or since the last AVPro resume in
    /// ChangePlayStatus; Update checks for AVPro's end only from 300 on.
    /// </summary>
    int m_Count = 0;

    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // The display starts empty; ShowVideoTime fills it only once a video is loaded and
        // playing.
        videoTimeText.text = "";
        videoNameText.text = "";
        videoTimeSlider.value = 0;
        // Each Listen here has a matching Remove in OnDestroy, except the two UMP callbacks. Keep
        // the two lists in step when adding events.
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.PlayNewVideo, LoadVideoPlayer);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.QuickUp, PlayUp);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.QuickUp10, PlayUp10);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.QuickDown, PlayDown);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.QuickDown10, PlayDown10);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.OpenAddFile, OpenFile);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.CloseAddFile, CloseFile);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.DeleteAllVideo, DeleteAll);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.DeleteOneVideo, DeleteOneVideo);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.DeleteCurrentVideo, DeleteCurrentVideo);
        // UMP reports the end of a clip and playback errors through these callbacks; AVPro's end
        // is instead polled in Update.
        umpMediaPlayer.AddEndReachedEvent(UMPPlayEndEvent);
        umpMediaPlayer.AddEncounteredErrorEvent(PlayErrorEvent);
        VALREVIO_Events_Player.Listen(VALREVIO_Events_Player.EventsType.EndPlay, EndPlay);
    }

    /// <summary>
    /// args[0] must be a bool.
    /// </summary>
    void EndPlay(object[] args)
    {
        // This class also sends EndPlay itself, from the end handlers, ChangePlayStatus and
        // DeleteCurrentVideo, so the flag follows its own sends as well as outside ones. A missing
        // or non-bool args[0] throws here.
        isEndPlay = (bool)args[0];
    }

    /// <summary>
    /// Only logs the message it is given.
    /// </summary>
    void HeadSet(string msg)
    {
        Debug.Log("dev1 拔插耳机:" + msg);
    }

    public void SendUnityUrl(string url)
    {
        Debug.Log("dev1  SendUnityUrl： url====" + url);
        // The decoding and list work run in a coroutine so the waits inside it do not hold up the
        // frame.
        StartCoroutine(AsyncPlayAppointUrl(url));
    }

    /// <summary>
    /// Takes a url handed in from outside, adds it to the history list and plays it. The waits give
    /// the list and its UI time to take the new entry before PlayAppointVideo looks it up by path.
    /// </summary>
    IEnumerator AsyncPlayAppointUrl(string url)
    {
        yield return new WaitForSeconds(1f);

        // Split on '.' only to take the text after the last dot as the extension; a url with no
        // dot stops here with nothing added. Example: "/storage/x/a.b.mkv" splits into
        // "/storage/x/a", "b" and "mkv", so FileUtils.GetFileType gets "mkv".
        string[] paths = url.Split('.');
        if (paths.Length < 2)
        {
            Debug.Log("dev1 SendUnityUrl url 有问题，不能获取到文件格式");
            yield break;
        }

        FileType type = FileUtils.GetFileType(paths[paths.Length - 1]);

        // Local storage paths take the first branch: everything before "/storage/" is cut off and
        // every percent-escaped segment is decoded in place. Other urls with escapes keep their
        // path untouched and only get a decoded display name in rightName.
        string key = "/storage/";
        string rightName = null;

        if (url.Contains(key))
        {
            int index = url.IndexOf(key);

            url = url.Substring(index);

            string[] utf8Code = url.Split('%');

            // More than three pieces means at least three '%' signs; a path with fewer escapes is
            // kept as it is.
            if (utf8Code.Length > 3)
            {
                //======分离出16进制
                Debug.Log("dev1 包含中文");
                paths = url.Split('/');
                for (int i = 0; i < paths.Length; i++)
                {
                    if (paths[i].Contains("%"))
                    {
                        // d collects the hex digits of a run of consecutive escapes and s builds
                        // the decoded segment. Whole runs are decoded at once so a character
                        // spread over several bytes is rebuilt from all of them. Example: for
                        // "x%AB%CDy", x is copied, d grows to "ABCD", the run goes to UnHex as two
                        // bytes when y is reached, then y is appended.
                        string d = null;
                        string h = paths[i];
                        string s = null;
                        int i1 = 0;
                        while (i1 < h.Length)
                        {
                            if (h[i1] == '%')
                            {
                                // Takes the two characters after '%' and skips all three; an
                                // escape with fewer than two characters after it makes Substring
                                // throw, which ends the coroutine.
                                d += h.Substring(i1 + 1, 2);
                                i1 += 3;
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(d))
                                {
                                    s += UnHex(d, charset);
                                    d = null;
                                }

                                s += h[i1].ToString();
                                i1++;
                            }
                        }

                        // Flushes a run that reaches the end of the segment, such as an escaped
                        // folder name, which the loop itself only decodes when a plain character
                        // follows.
                        if (!string.IsNullOrEmpty(d) && h.Length > 0)
                        {
                            s += UnHex(d, charset);
                            d = null;
                        }

                        // Replace swaps every occurrence of the raw segment in the whole url, so
                        // identical escaped segments are all decoded by the first pass.
                        url = url.Replace(h, s);
                    }
                }

                Debug.Log("dev1 16进制转换为汉字后：" + url);

            }
        }
        else if (url.Split('%').Length > 3)
        {
            Debug.Log("dev1 http路径包含中文,准备转换");
            // Only the last segment is decoded, and only into rightName; url keeps its escapes so
            // the stored path is still the one handed in.
            string[] paths2 = url.Split('/');
            string p2 = paths2[paths2.Length - 1];

            if (p2.Contains("%"))
            {
                //======分离出16进制
                string d = null;

                int i1 = 0;
                while (i1 < p2.Length)
                {
                    if (p2[i1] == '%')
                    {
                        d += p2.Substring(i1 + 1, 2);
                        i1 += 3;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(d))
                        {
                            rightName += UnHex(d, charset);
                            d = null;
                        }

                        rightName += p2[i1].ToString();
                        i1++;
                    }
                }
            }
            Debug.Log("dev1 只修改视频名，路径不做修改:" + url + "  name:" + rightName);
        }

        // Split on both slash kinds to take the file name as the display name when no decoded name
        // was built above.
        paths = url.Split('/', '\\');

        if (string.IsNullOrEmpty(rightName))
        {
            rightName = paths[paths.Length - 1];
        }

        // New entries start with videoTime "0", which SetPlayPosition and SetPlayPosition_AVPro
        // read as a length never measured, so the first play starts at the beginning.
        ValrevioVideoPlayerFile playerFile = new ValrevioVideoPlayerFile();
        playerFile.videoName = rightName;
        playerFile.videoPath = url;
        playerFile.videoTime = "0";
        playerFile.lastTime = "0";
        playerFile.isDelete = "0";
        playerFile.playStatus = "0";
        playerFile.fileType = (int)type;
        HistroyPlayListManager.GetInstance().AddVideoPlayFile(playerFile);

        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayListChanged);

        // PlayAppointVideo looks the entry up by url, so url must match the videoPath just stored.
        yield return new WaitForSeconds(2f);

        videoContentManager.PlayAppointVideo(url);
    }

    /// <summary>
    /// 16进制转换成指定编码的字符串
    /// </summary>
    /// <param name="hex"></param>
    /// <returns></returns>
    public string UnHex(string hex, string charset)
    {
        if (hex == null)
            Debug.Log("================");

        // Separators are stripped so a list of byte pairs written with commas, spaces or line
        // breaks is read as one run of digits.
        hex = hex.Replace(",", "");
        hex = hex.Replace("\n", "");
        hex = hex.Replace("\\", "");
        hex = hex.Replace(" ", "");
        if (hex.Length % 2 != 0)
        {
            hex += "20";//空格
        }

        // Integer division drops a trailing lone digit; each remaining pair of digits is parsed as
        // one byte.
        byte[] arr = new byte[hex.Length / 2];
        Debug.Log(hex);
        for (int i = 0; i < arr.Length; i++)
        {
            try
            {
                arr[i] = byte.Parse(hex.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
            }
            catch
            {
                // A pair that is not valid hex is logged and its byte left at zero, so the rest of
                // the run still decodes.
                Debug.Log("hex is not a valid hex number!");
            } //字符串转成16进制字节
        }
        // GetEncoding throws for a charset name the runtime does not know; inside this class only
        // the charset field is passed.
        return System.Text.Encoding.GetEncoding(charset).GetString(arr);//编码格式
    }


    private void OnDestroy()
    {
        // Removing the handlers from the static event hub stops it from calling into this
        // component after it is destroyed.
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.PlayNewVideo, LoadVideoPlayer);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.QuickUp, PlayUp);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.QuickUp10, PlayUp10);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.QuickDown, PlayDown);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.QuickDown10, PlayDown10);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.OpenAddFile, OpenFile);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.CloseAddFile, CloseFile);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.DeleteAllVideo, DeleteAll);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.DeleteOneVideo, DeleteOneVideo);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.DeleteCurrentVideo, DeleteCurrentVideo);
        VALREVIO_Events_Player.Remove(VALREVIO_Events_Player.EventsType.EndPlay, EndPlay);
    }

    public void Stop()
    {
        // Stops only the engine currentVideoDriveType names; the other engine and the display
        // fields are left as they are.
        if(currentVideoDriveType == PlayDriveType.UMP)
        {
            umpMediaPlayer.Stop();
        }
        else
        {
            mediaPlayer_AVPro.Control.Stop();
        }
    }

    private void LoadVideoPlayer(params object[] args)
    {
        try
        {
            // args[0] is the playlist index and args[1], when present, the FileType; a wrong type
            // or an index outside historyPlayList.videoList throws and lands in the catch below,
            // which only logs.
            int videoPlayListIndex = (int)args[0];
            // The outgoing entry's index is announced with ChangeLastVideoTime before switching;
            // choosing the entry already loaded sends nothing.
            if(currentVideoListIndex != -1 && currentVideoListIndex != videoPlayListIndex)
            {
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.ChangeLastVideoTime, currentVideoListIndex);
            }


            //视频正在播放时，点击播放列表重复的视频不重新载入播放
            if (IsPlaying()&&currentVideoListIndex == videoPlayListIndex)
            {
                return;
            }

            //检测文件有效性
            string path = HistroyPlayListManager.GetInstance().historyPlayList.videoList[videoPlayListIndex].videoPath;
            // Only paths without "http" are checked on disk; a missing file sends VideoIsInvalid
            // and returns before any state changes, so the previous video is left running.
            if (path != null && !path.Contains("http"))
            {
                if (!File.Exists(HistroyPlayListManager.GetInstance().historyPlayList.videoList[videoPlayListIndex].videoPath))
                {
                    Debug.Log("dev1 路径无效:" + HistroyPlayListManager.GetInstance().historyPlayList.videoList[videoPlayListIndex].videoPath);
                    VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.VideoIsInvalid, HistroyPlayListManager.GetInstance().historyPlayList.videoList[videoPlayListIndex].videoPath);
                    return;
                }
            }

            //恢复默认值
            allPlayTime = 0;
            // Clearing isDeleted lets Update call ShowVideoTime again after a delete, and
            // allPlayTime at 0 restarts the length polling loops in GetVideoAllTime and
            // AsyncPlayVideo_UMP.
            isDeleted = false;
            videoTimeSlider.value = 0;
            currentPlayTime = 0f;
            currentVideoListIndex = videoPlayListIndex;

            //根据传入的播放类型选择不同的播放器进行播放。
            if (args.Length > 1)
            {
                // Without args[1] the engine of the previous video stays selected, whatever the
                // new file's type.
                currentVideoDriveType = GetDriveType((FileType)args[1]);

            }
            else
            {
                Debug.Log("发送信息丢失，选择播放器可能错误");
            }

            UIAboutManagr.currentCanvas = UIAboutManagr.CurrentCanvas.VideoPlayer;
            filePath = HistroyPlayListManager.GetInstance().historyPlayList.videoList[currentVideoListIndex].videoPath;
            if (currentVideoDriveType == PlayDriveType.AVPRO)
            {
                // The other engine is stopped first so the two engines don't both play behind the
                // shared slider and text.
                if (umpMediaPlayer.IsPlaying)
                {
                    umpMediaPlayer.Stop();
                }
                Debug.Log("dev2  AVPRO打开播放视频===");
                //这边打开视频
                mediaPlayer_AVPro.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, filePath, true);
                // StartCoroutine runs the coroutine up to its first yield at once, so the resume
                // seek happens before GetVideoAllTime starts and reads videoTime as stored from
                // earlier plays, not the length being measured now.
                StartCoroutine(AsyncPlayVideo_AVPro(currentVideoListIndex));

                StartCoroutine(GetVideoAllTime());

                // For AVPro the engine change is announced here at once; UMP announces it from
                // AsyncPlayVideo_UMP while its length is polled.
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.ChangeVideoDriveType, currentVideoDriveType);
            }
            else if (currentVideoDriveType == PlayDriveType.UMP)
            {
                if (mediaPlayer_AVPro.Control.IsPlaying())
                {
                    mediaPlayer_AVPro.Control.Stop();
                    Debug.Log("dev2  AVPRO竟然在播放视频---");
                }
                Debug.Log("dev2  UMP打开播放视频===");

                // UMP is stopped before its Path changes, and AsyncPlayVideo_UMP then starts it on
                // the new path.
                umpMediaPlayer.Stop();
                umpMediaPlayer.Path = filePath;

                StartCoroutine(AsyncPlayVideo_UMP(currentVideoListIndex));
            }

            // Puts the currently selected player button back to its normal sprite.
            ModelSetting.instance.playerButtons[ModelSetting.instance.currentButtonIndex].transform.GetComponent<Image>().sprite = ModelSetting.instance.playerButtons[ModelSetting.instance.currentButtonIndex].normalSprite;
            //展示视频时间文本
            videoNameText.text = HistroyPlayListManager.GetInstance().historyPlayList.videoList[currentVideoListIndex].videoName;

            isOver = false;
            isPlay = true;

            // VideoPlayStatus true is what lets ShowVideoTime run; every pause path sets it false.
            SettingStatusManager.GetInstance().VideoPlayStatus = true;
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayStatusChanged);

        }
        catch (System.Exception e)
        {
            Debug.LogError("VideoPlayerManager - LoadVideoPlayer:" + e.Message);
        }
    }

    /// <summary>
    /// Polls at each end of frame until AVPro reports a positive duration, converting milliseconds
    /// to seconds. Example: 3725400 ms gives 3725.4 s, split as 1 h, 2 min and 5 s and stored as
    /// videoTime "01:02:05". While the duration is still unknown each pass stores "00:00:00".
    /// </summary>
    private IEnumerator GetVideoAllTime()
    {
        while (allPlayTime <= 0f)
        {
            yield return new WaitForEndOfFrame();

            if (mediaPlayer_AVPro && mediaPlayer_AVPro.Info != null && mediaPlayer_AVPro.Info.GetDurationMs() > 0)
            {
                allPlayTime = mediaPlayer_AVPro.Info.GetDurationMs() * 0.001f;
            }

            clipHour = (int)allPlayTime / 3600;
            clipMinute = (int)(allPlayTime - clipHour * 3600) / 60;
            clipSecond = (int)(allPlayTime - clipHour * 3600 - clipMinute * 60);
            HistroyPlayListManager.GetInstance().historyPlayList.videoList[currentVideoListIndex].videoTime = string.Format("{0:D2}:{1:D2}:{2:D2}", clipHour, clipMinute, clipSecond);
        }
    }
    /// <summary>
    /// Applies the stored resume point, then waits frame by frame until AVPro plays; it stops early
    /// if another entry is loaded meanwhile, since the index it was started for is then stale.
    /// </summary>
    IEnumerator AsyncPlayVideo_AVPro(int index)
    {
        SetPlayPosition_AVPro(currentVideoListIndex);

        yield return null;
        //等待MediaPlayer打开视频
        while (!mediaPlayer_AVPro.Control.IsPlaying())
        {
            yield return null;
            if (currentVideoListIndex != index)
            {
                Debug.LogWarning("=======currentVideoListCount != index==========");
                yield break;
            }
        }
    }

    /// <summary>
    /// Starts UMP, sets the resume position, waits until it plays, then applies the saved volume
    /// and polls Length until it is positive. Example: Length 5400000 ms gives allPlayTime 5400 s
    /// and videoTime "01:30:00". Each polling pass also sends ChangeVideoDriveType; the wait stops
    /// early if another entry is loaded first.
    /// </summary>
    IEnumerator AsyncPlayVideo_UMP(int index)
    {
        umpMediaPlayer.Play();

        Debug.Log("dev1 设置位置");
        SetPlayPosition(index);

        Debug.Log("ump start play");
        //等待MediaPlayer打开视频
        while (!umpMediaPlayer.IsPlaying)
        {
            yield return null;
            if (currentVideoListIndex != index)
            {
                Debug.LogWarning("=======currentVideoListCount != index==========");
                yield break;
            }
        }

        //从本地设置中读取并设置音量
        SetVideoPlayerVolume(LocalSettingManager.GetInstance().setting.voiceValue);

        while (allPlayTime <= 0f)
        {
            yield return null;
            allPlayTime = umpMediaPlayer.Length * 0.001f;
            clipHour = (int)allPlayTime / 3600;
            clipMinute = (int)(allPlayTime - clipHour * 3600) / 60;
            clipSecond = (int)(allPlayTime - clipHour * 3600 - clipMinute * 60);
            HistroyPlayListManager.GetInstance().historyPlayList.videoList[currentVideoListIndex].videoTime = string.Format("{0:D2}:{1:D2}:{2:D2}", clipHour, clipMinute, clipSecond);
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.ChangeVideoDriveType, currentVideoDriveType);
        }
    }

    /// <summary>
    /// ump播放进度
    /// </summary>
    /// <param name="index"></param>
    void SetPlayPosition(int index)
    {
        // lastTime and videoTime are "HH:MM:SS" strings; one with fewer than three parts counts as
        // 0 s, and a non-numeric part makes int.Parse throw. UMP seeks by a 0..1 fraction:
        // lastTime "00:10:00" (600 s) of videoTime "00:40:00" (2400 s) gives 0.25.
        string videoTime = HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].videoTime;
        // videoTime "0" marks a length never measured, so no resume is tried and playback starts
        // at the beginning.
        if (!videoTime.Equals("0"))
        {
            float time1;
            float time2;
            string[] strs = HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].lastTime.Split(':');
            if (strs.Length > 2)
            {
                time1 = int.Parse(strs[0]) * 3600 + int.Parse(strs[1]) * 60 + int.Parse(strs[2]);
            }
            else
            {
                time1 = 0;
            }

            strs = videoTime.Split(':');
            if (strs.Length > 2)
            {
                time2 = int.Parse(strs[0]) * 3600 + int.Parse(strs[1]) * 60 + int.Parse(strs[2]);
            }
            else
            {
                time2 = 0;
            }

            // Resume only when both times are known and the saved time lies before the end; a
            // finished entry, whose lastTime the end handlers set equal to videoTime, restarts at
            // 0. float.Epsilon is far below one second, so this is in effect time1 < time2.
            if (time2 > 0 && time1 > 0 && time1 + float.Epsilon < time2)
            {
                float pos = time1 / time2;
                umpMediaPlayer.Position = pos;
                // The flag makes ShowVideoTime keep pushing UMP back to the target until UMP
                // reports a position at or past it.
                bSetPlayPosition = true;
                playPositionValue = pos;
            }
        }
    }

    /// <summary>
    /// avpro
    /// </summary>
    /// <param name="index"></param>
    void SetPlayPosition_AVPro(int index)
    {
        // Same parsing and checks as SetPlayPosition, but AVPro seeks in milliseconds and
        // playPositionValue holds seconds: lastTime "00:10:00" seeks to 600000 ms and stores 600.
        string videoTime = HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].videoTime;
        if (!videoTime.Equals("0"))
        {
            float time1;
            float time2;
            string[] strs = HistroyPlayListManager.GetInstance().historyPlayList.videoList[index].lastTime.Split(':');
            if (strs.Length > 2)
            {
                time1 = int.Parse(strs[0]) * 3600 + int.Parse(strs[1]) * 60 + int.Parse(strs[2]);
            }
            else
            {
                time1 = 0;
            }

            strs = videoTime.Split(':');
            if (strs.Length > 2)
            {
                time2 = int.Parse(strs[0]) * 3600 + int.Parse(strs[1]) * 60 + int.Parse(strs[2]);
            }
            else
            {
                time2 = 0;
            }

            if (time2 > 0 && time1 > 0 && time1 + float.Epsilon < time2)
            {
                mediaPlayer_AVPro.Control.Seek(time1 * 1000f);
                bSetPlayPosition = true;
                playPositionValue = time1;

                Debug.Log("dev1 设置位置：" + time1);
            }
        }
    }

    /// <summary>
    /// 播放完成后的处理
    /// </summary>
    void UMPPlayEndEvent()
    {
        // Copies videoTime into lastTime so the next load of this entry starts over, then sends
        // EndPlay false when looping, which keeps the display running, or true otherwise. An entry
        // whose length was never measured sends nothing.
        if (umpMediaPlayer.Loop)
        {
            if (!HistroyPlayListManager.GetInstance().historyPlayList.videoList[currentVideoListIndex].videoTime.Equals("0"))
            {
                HistroyPlayListManager.GetInstance().historyPlayList.videoList[currentVideoListIndex].lastTime = HistroyPlayListManager.GetInstance().historyPlayList.videoList[currentVideoListIndex].videoTime;
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.EndPlay, false);
            }
        }
        else
        {
            if (!HistroyPlayListManager.GetInstance().historyPlayList.videoList[currentVideoListIndex].videoTime.Equals("0"))
            {
                HistroyPlayListManager.GetInstance().historyPlayList.videoList[currentVideoListIndex].lastTime = HistroyPlayListManager.GetInstance().historyPlayList.videoList[currentVideoListIndex].videoTime;
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.EndPlay, true);
            }
        }        
    }

    /// <summary>
    /// 播放完成后的处理
    /// </summary>
    void PlayEndEvent()
    {
        // AVPro's end handler, reached through StopAVPro; unlike the UMP handler it sends EndPlay
        // true even when AVPro loops.
        if (!HistroyPlayListManager.GetInstance().historyPlayList.videoList[currentVideoListIndex].videoTime.Equals("0"))
        {
            Debug.Log("dev2  结束修改播放状态===");
            HistroyPlayListManager.GetInstance().historyPlayList.videoList[currentVideoListIndex].lastTime = HistroyPlayListManager.GetInstance().historyPlayList.videoList[currentVideoListIndex].videoTime;
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.EndPlay, true);
        }
    }

    /// <summary>
    /// 出现播放错误的情况
    /// </summary>
    void PlayErrorEvent()
    {
        // Reports the path UMP was given as invalid; the playlist side reacts to VideoIsInvalid.
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.VideoIsInvalid, umpMediaPlayer.Path);
    }

    /// <summary>
    /// 通过文件类型确定视频驱动类型
    /// </summary>
    public PlayDriveType GetDriveType(FileType fType)
    {
        // MP4 goes to AVPro and every other listed video type to UMP. Disk and Forder are logged
        // and, like any type not listed, fall back to UMP.
        switch (fType)
        {
            case FileType.MP4:
                return PlayDriveType.AVPRO;
            case FileType.AVI:
            case FileType.MOV:
            case FileType.WMV:
            case FileType.ThreeGP:
            case FileType.MPG:
            case FileType.ASF:
            case FileType.MKV:
            case FileType.FLV:
            case FileType.RMVB:
            case FileType.RM:
            case FileType.TS:
                return PlayDriveType.UMP;
            case FileType.Disk:
            case FileType.Forder:
                Debug.Log("dev1播放视频，传入类型错误:" + fType);
                break;
        }
        return PlayDriveType.UMP;
    }

    public MediaPlayer GetVideoPlayer()
    {
        return mediaPlayer_AVPro;
    }

    public bool IsPlaying()
    {
        // True if either engine plays, regardless of currentVideoDriveType; LoadVideoPlayer uses
        // it to skip reloading the entry already playing.
        return (mediaPlayer_AVPro.Control != null && mediaPlayer_AVPro.Control.IsPlaying()) || (umpMediaPlayer != null && umpMediaPlayer.IsPlaying);
    }

    // Update is called once per frame
    void Update()
    {
        // After a delete all per-frame work stops, including the time display, until
        // LoadVideoPlayer clears isDeleted.
        if (isDeleted)
        {
            return;
        }
        ShowVideoTime();

        // End detection waits until 300 frames have passed since start or since the last AVPro
        // resume, so a clip just rewound from its end is not taken as finished again at once.
        m_Count++;
        if (m_Count < 300)
        {
            return;
        }

        // Only AVPro is polled for its end; UMP's end arrives through UMPPlayEndEvent.
        if (currentVideoDriveType == PlayDriveType.AVPRO)
        {
            if(mediaPlayer_AVPro.Control.IsFinished())
            {
                // If AVPro still reports playing while finished, StopAVPro runs on every such
                // frame; otherwise bSendPlayEndEvent lets it run once per finish and is cleared as
                // soon as the clip is no longer finished, as after a rewind.
                if(mediaPlayer_AVPro.Control.IsPlaying())
                {
                    StopAVPro();
                }
                else
                {
                    if (!bSendPlayEndEvent)
                    {
                        bSendPlayEndEvent = true;

                        StopAVPro();
                    }
                }
            }
            else
            {
                bSendPlayEndEvent = false;
            }
        }
    }


    /// <summary>
    /// Unless AVPro loops, stops it and clears the slider and time text; either way PlayEndEvent
    /// then copies videoTime into lastTime and sends EndPlay true.
    /// </summary>
    void StopAVPro()
    {
        if (!mediaPlayer_AVPro.m_Loop)//如果视频循环播放，就不调用关闭函数
        {
            mediaPlayer_AVPro.Stop();
            videoTimeSlider.value = 0;
            videoTimeText.text = "";
        }
        PlayEndEvent();
    }

    public void SetVideoPlayerVolume(float volume)
    {
        // The value is on AVPro's scale and UMP gets it times 100: 0.4 reaches UMP as 40.
        mediaPlayer_AVPro.Control.SetVolume(volume);
        umpMediaPlayer.Volume = volume * 100;
    }

    /// <summary>
    /// 倍速的方法是随机的，先不用。
    /// </summary>
    /// <param name="rate"></param>
    public void SetVideoPlayerPlayRate(float rate)
    {
        // Only UMP gets the rate; AVPro's speed is left unchanged.
        umpMediaPlayer.PlayRate = rate;
    }

    /// <summary>
    /// 展示视频时间
    /// </summary>
    void ShowVideoTime()
    {
        // Nothing updates while paused, since every pause sets VideoPlayStatus false, or while the
        // slider is being dragged.
        if (!SettingStatusManager.GetInstance().VideoPlayStatus)
        {
            return;
        }
        if (isChangePlaySlider)
        {
            return;
        }

        if (currentVideoDriveType == PlayDriveType.AVPRO)
        {
            // While a resume target is pending and AVPro is still before it, the target time is
            // shown and the seek repeated each frame; once the reported time reaches it the flag
            // clears. Example: target 600 s and reported 0.2 s shows 600 s and seeks to 600000 ms
            // again.
            if (bSetPlayPosition)
            {
                if (mediaPlayer_AVPro.Control.GetCurrentTimeMs() * 0.001f - playPositionValue < -float.Epsilon)
                {
                    currentPlayTime = playPositionValue;
                    mediaPlayer_AVPro.Control.Seek(playPositionValue * 1000);
                }
                else
                {
                    bSetPlayPosition = false;
                    currentPlayTime = mediaPlayer_AVPro.Control.GetCurrentTimeMs() * 0.001f;
                }
            }
            else
            {
                currentPlayTime = mediaPlayer_AVPro.Control.GetCurrentTimeMs() * 0.001f;
            }
        }
        else
        {
            if (bSetPlayPosition)
            {
                // UMP's target is a 0..1 fraction, turned into seconds through Length in ms: 0.25
                // of 2400000 gives 600 s.
                if (umpMediaPlayer.Position - playPositionValue < -float.Epsilon)
                {
                    currentPlayTime = playPositionValue * umpMediaPlayer.Length * 0.001f;
                    umpMediaPlayer.Position = playPositionValue;
                }
                else
                {
                    bSetPlayPosition = false;
                    currentPlayTime = umpMediaPlayer.Position * umpMediaPlayer.Length * 0.001f;
                }
            }
            else
            {
                currentPlayTime = umpMediaPlayer.Position * umpMediaPlayer.Length * 0.001f;
            }
        }

        // With no entry loaded or after EndPlay true, the display is blanked and UMP set back to 0
        // on every frame, and lastTime is not written, so the resume point stays as the end
        // handlers left it.
        if (currentVideoListIndex == -1||isEndPlay)
        {
            Debug.Log("dev2  isEndPlay = "+isEndPlay);
            videoTimeText.text = "";
            videoTimeSlider.value = 0f;
            umpMediaPlayer.Position = 0f;
            return;
        }

        // The int casts truncate, so 3725.9 s shows 01:02:05; D2 is only a minimum width, so 100 h
        // or more prints three hour digits.
        currentHour = (int)currentPlayTime / 3600;
        currentMinute = (int)(currentPlayTime - currentHour * 3600) / 60;
        currentSecond = (int)(currentPlayTime - currentHour * 3600 - currentMinute * 60);

        videoTimeText.text = string.Format("{0:D2}:{1:D2}:{2:D2} / {3:D2}:{4:D2}:{5:D2}", currentHour, currentMinute, currentSecond, clipHour, clipMinute, clipSecond);

        // allPlayTime is still 0 while the length is being polled, so the slider is held at 0
        // instead of dividing by it.
        if (allPlayTime != 0)
        {
            videoTimeSlider.value = currentPlayTime / allPlayTime;
        }
        else
        {
            videoTimeSlider.value = 0f;
        }

        // Writes the shown time back on every frame; this lastTime is what the resume methods read
        // on the next load of the entry.
        HistroyPlayListManager.GetInstance().historyPlayList.videoList[currentVideoListIndex].lastTime = string.Format("{0:D2}:{1:D2}:{2:D2}", currentHour, currentMinute, currentSecond);

        // offLightTime counts displayed frames, not seconds, and only this line changes it, so the
        // light goes off once, on the 300th frame of shown playback.
        offLightTime++;
        if (offLightTime == 300)
        {
            SettingStatusManager.GetInstance().LightStatus = false;
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.OnClickLightSetting);
        }
    }

    /// <summary>
    /// Called when a slider drag ends with a 0..1 value: clears the drag flag, seeks AVPro to value
    /// times the duration in ms or sets UMP's fraction directly, and rewrites the text at once
    /// since ShowVideoTime is idle while paused. Example: 0.5 of a 7385000 ms clip seeks to 3692500
    /// ms.
    /// </summary>
    public void SetVideoTimeValueChange(float value)
    {
        if (currentVideoDriveType == PlayDriveType.AVPRO)
        {
            isChangePlaySlider = false;
            mediaPlayer_AVPro.Control.Seek(value * mediaPlayer_AVPro.Info.GetDurationMs());

            SetPauseVideoTimeText();
        }
        else
        {
            isChangePlaySlider = false;
            umpMediaPlayer.Position = value;

            SetPauseVideoTimeText();
        }
    }

    /// <summary>
    /// Gives the time a slider value stands for, as text, while dragging; when the active engine is
    /// not playing it returns null without setting the drag flag. Example: 0.5 of allPlayTime 7385
    /// s is 3692.5 s, giving 1 h, then (int)92.5 / 60 = 1 min, then 32 s, so "01:01:32".
    /// </summary>
    public string OnChangingVideoTimeValue(float value)
    {
        if (currentVideoDriveType == PlayDriveType.AVPRO)
        {
            if (!mediaPlayer_AVPro.Control.IsPlaying())
            {
                return null;
            }
        }
        else
        {
            if (!umpMediaPlayer.IsPlaying)
            {
                return null;
            }
        }

        // Set before formatting so ShowVideoTime leaves the slider alone until
        // SetVideoTimeValueChange clears the flag.
        isChangePlaySlider = true;

        float time = value * allPlayTime;
        float hours = (int)time / 3600;
        float minutes = (int)(time - hours * 3600) / 60;
        float seconds = (int)(time - hours * 3600 - minutes * 60);
        return hours.ToString("#00") + ":" + minutes.ToString("#00") + ":" + seconds.ToString("#00");
    }


    /// <summary>
    /// 视频切换播放/暂停状态
    /// </summary>
    public void ChangePlayStatus(bool changePlayStat = true)
    {
        // Toggles the active engine between playing and paused; changePlayStat false leaves isPlay
        // alone while everything else still changes. Each branch sets VideoPlayStatus, which gates
        // ShowVideoTime, and tells the playlist the entry's new state with ChangePlayListState.
        if (currentVideoDriveType == PlayDriveType.AVPRO)
        {
            if (mediaPlayer_AVPro.Control.IsPlaying())
            {
                // Pausing AVPro also switches the current canvas to FileManager; the UMP pause
                // branch does not.
                UIAboutManagr.currentCanvas = UIAboutManagr.CurrentCanvas.FileManager;

                mediaPlayer_AVPro.Control.Pause();
                if (changePlayStat)
                {
                    isPlay = false;
                }

                SettingStatusManager.GetInstance().VideoPlayStatus = false;
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayStatusChanged);

                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.ChangePlayListState, currentVideoListIndex, false);
            }
            else
            {
                // Resetting m_Count makes Update wait another 300 frames before checking AVPro's
                // end, so a rewound clip is not caught by its old finished state.
                m_Count = 0;

                if (mediaPlayer_AVPro.Control.IsFinished())
                {
                    Debug.Log("dev2  进来了这里=========");

                    //视频结束后先倒带
                    mediaPlayer_AVPro.Control.Rewind();
                    mediaPlayer_AVPro.Control.Play();
                    
                    ModelSetting.instance.SelectPlayMode(SettingStatusManager.GetInstance().model);
                }                    
                else
                {
                    Debug.Log("dev2  进来了这里++++++");
                    mediaPlayer_AVPro.Control.Play();
                }

                if (changePlayStat)
                {
                    isPlay = true;
                }

                SettingStatusManager.GetInstance().VideoPlayStatus = true;
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayStatusChanged);

                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.ChangePlayListState, currentVideoListIndex, true);

                // EndPlay false clears isEndPlay so ShowVideoTime shows the time again; with an
                // empty path, as after DeleteCurrentVideo, the flag stays set.
                if (!string.IsNullOrEmpty(mediaPlayer_AVPro.m_VideoPath))
                {
                    VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.EndPlay, false);
                }
            }
        }
        else
        {
            // UMP takes the pause branch only if it plays and is not in the Paused state;
            // otherwise Play is called.
            if (umpMediaPlayer.IsPlaying && umpMediaPlayer._mediaPlayer.State != PlayerState.Paused)
            {
                umpMediaPlayer.Pause();
                if (changePlayStat)
                {
                    isPlay = false;
                }

                SettingStatusManager.GetInstance().VideoPlayStatus = false;
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayStatusChanged);
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.ChangePlayListState, currentVideoListIndex, false);
            }
            else
            {
                umpMediaPlayer.Play();
                if (changePlayStat)
                {
                    isPlay = true;
                }
                SettingStatusManager.GetInstance().VideoPlayStatus = true;
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayStatusChanged);
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.ChangePlayListState, currentVideoListIndex, true);
                ModelSetting.instance.SelectPlayMode(SettingStatusManager.GetInstance().model);

                if (!string.IsNullOrEmpty(umpMediaPlayer.Path))
                {
                    VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.EndPlay, false);
                }
            }
        }


    }

    /// <summary>
    /// 播放位置上调15s
    /// </summary>
    /// <param name="args"></param>
    void PlayUp(params object[] args)
    {
        // Jumps 15 s forward only while the active engine plays; with 15 s or less left AVPro
        // moves just 1 s, while UMP goes to 1 s before the end. UMP works in fractions of Length
        // ms: with Length 600000, 15 s is 15000 / 600000 = 0.025.
        if (currentVideoDriveType == PlayDriveType.AVPRO)
        {
            if (mediaPlayer_AVPro.Control.IsPlaying())
            {
                if (allPlayTime - (mediaPlayer_AVPro.Control.GetCurrentTimeMs() * 0.001f) > 15f)
                {
                    mediaPlayer_AVPro.Control.Seek(mediaPlayer_AVPro.Control.GetCurrentTimeMs() + 15000);
                }
                else
                {
                    mediaPlayer_AVPro.Control.Seek(mediaPlayer_AVPro.Control.GetCurrentTimeMs() + 1000);
                }
            }
        }
        else
        {
            if (umpMediaPlayer.IsPlaying)
            {
                if (allPlayTime - (umpMediaPlayer.Position * umpMediaPlayer.Length * 0.001f) > 15f)
                {
                    umpMediaPlayer.Position += 15000f / umpMediaPlayer.Length;
                }
                else
                {
                    umpMediaPlayer.Position = 1 - 1000f / umpMediaPlayer.Length;
                }
            }
        }
    }

    /// <summary>
    /// 播放位置上调10s
    /// </summary>
    /// <param name="args"></param>
    void PlayUp10(params object[] args)
    {
        // Same as PlayUp with 10 s, but it also works while paused as long as a path is set; the
        // paused branches set the slider and text themselves because ShowVideoTime does nothing
        // while paused.
        if (currentVideoDriveType == PlayDriveType.AVPRO)
        {
            if (!string.IsNullOrEmpty(mediaPlayer_AVPro.m_VideoPath))
            {
                if (mediaPlayer_AVPro.Control.IsPlaying())
                {
                    if (allPlayTime - (mediaPlayer_AVPro.Control.GetCurrentTimeMs() * 0.001f) > 10f)
                    {
                        mediaPlayer_AVPro.Control.Seek(mediaPlayer_AVPro.Control.GetCurrentTimeMs() + 10000);
                    }
                    else
                    {
                        mediaPlayer_AVPro.Control.Seek(mediaPlayer_AVPro.Control.GetCurrentTimeMs() + 1000);
                    }
                }
                else
                {
                    if (allPlayTime - (mediaPlayer_AVPro.Control.GetCurrentTimeMs() * 0.001f) > 10f)
                    {
                        mediaPlayer_AVPro.Control.Seek(mediaPlayer_AVPro.Control.GetCurrentTimeMs() + 10000);
                        videoTimeSlider.value = (mediaPlayer_AVPro.Control.GetCurrentTimeMs() + 10000) / mediaPlayer_AVPro.Info.GetDurationMs();
                    }
                    else
                    {
                        mediaPlayer_AVPro.Control.Seek(mediaPlayer_AVPro.Control.GetCurrentTimeMs() + 1000);
                        videoTimeSlider.value = (mediaPlayer_AVPro.Control.GetCurrentTimeMs() + 1000) / mediaPlayer_AVPro.Info.GetDurationMs();
                    }

                    SetPauseVideoTimeText();
                }
            }

        }
        else
        {
            if (!string.IsNullOrEmpty(umpMediaPlayer.Path))
            {
                if (umpMediaPlayer.IsPlaying)
                {
                    if (allPlayTime - (umpMediaPlayer.Position * umpMediaPlayer.Length * 0.001f) > 10f)
                    {
                        umpMediaPlayer.Position += 10000f / umpMediaPlayer.Length;
                    }
                    else
                    {
                        umpMediaPlayer.Position = 1 - 1000f / umpMediaPlayer.Length;
                    }
                }
                else
                {
                    if (allPlayTime - (umpMediaPlayer.Position * umpMediaPlayer.Length * 0.001f) > 10f)
                    {
                        umpMediaPlayer.Position += 10000f / umpMediaPlayer.Length;
                        // The slider moves by the same fraction as the position, 10000 / Length.
                        videoTimeSlider.value += 10000f / umpMediaPlayer.Length;
                    }
                    else
                    {
                        umpMediaPlayer.Position = 1 - 1000f / umpMediaPlayer.Length;
                        videoTimeSlider.value = 1 - 1000f / umpMediaPlayer.Length;
                    }

                    SetPauseVideoTimeText();
                }
            }
        }



    }

    /// <summary>
    /// 暂停视频快进时文本是显示视频时间
    /// </summary>
    void SetPauseVideoTimeText()
    {
        // Reads the time straight from the active engine and rewrites only the time text, with the
        // total taken from clipHour, clipMinute and clipSecond; callers use it where ShowVideoTime
        // is idle.
        if (currentVideoDriveType == PlayDriveType.AVPRO)
        {
            currentPlayTime = mediaPlayer_AVPro.Control.GetCurrentTimeMs() * 0.001f;
        }
        else
        {
            currentPlayTime = umpMediaPlayer.Position * umpMediaPlayer.Length * 0.001f;
        }

        currentHour = (int)currentPlayTime / 3600;
        currentMinute = (int)(currentPlayTime - currentHour * 3600) / 60;
        currentSecond = (int)(currentPlayTime - currentHour * 3600 - currentMinute * 60);

        videoTimeText.text = string.Format("{0:D2}:{1:D2}:{2:D2} / {3:D2}:{4:D2}:{5:D2}", currentHour, currentMinute, currentSecond, clipHour, clipMinute, clipSecond);
    }

    /// <summary>
    /// 播放位置下调15s
    /// </summary>
    /// <param name="args"></param>
    void PlayDown(params object[] args)
    {
        // Jumps 15 s back only while playing; within the first 15 s it goes to 0. UMP compares
        // Position times Length with 15000 ms, so at 0.01 of a 600000 ms clip, which is 6 s, it
        // goes to 0.
        if (currentVideoDriveType == PlayDriveType.AVPRO)
        {
            if (mediaPlayer_AVPro.Control.IsPlaying())
            {
                if ((mediaPlayer_AVPro.Control.GetCurrentTimeMs() * 0.001f) > 15)
                {
                    mediaPlayer_AVPro.Control.Seek(mediaPlayer_AVPro.Control.GetCurrentTimeMs() - 15000);

                }
                else
                {
                    mediaPlayer_AVPro.Control.Seek(0f);
                }
            }
        }
        else
        {
            if (umpMediaPlayer.IsPlaying)
            {
                if (umpMediaPlayer.Position * umpMediaPlayer.Length > 15f * 1000f)
                {
                    umpMediaPlayer.Position -= 15000f / umpMediaPlayer.Length;

                }
                else
                {
                    umpMediaPlayer.Position = 0f;
                }
            }
        }
    }

    /// <summary>
    /// 播放位置下调10s
    /// </summary>
    /// <param name="args"></param>
    void PlayDown10(params object[] args)
    {
        // The 10 s form of PlayDown that also works while paused when a path is set, moving the
        // slider and text by hand in that case.
        if (currentVideoDriveType == PlayDriveType.AVPRO)
        {
            if (!string.IsNullOrEmpty(mediaPlayer_AVPro.m_VideoPath))
            {
                if (mediaPlayer_AVPro.Control.IsPlaying())
                {
                    if ((mediaPlayer_AVPro.Control.GetCurrentTimeMs() * 0.001f) > 10f)
                    {
                        mediaPlayer_AVPro.Control.Seek(mediaPlayer_AVPro.Control.GetCurrentTimeMs() - 10000);

                    }
                    else
                    {
                        mediaPlayer_AVPro.Control.Seek(0f);
                    }
                }
                else
                {
                    if ((mediaPlayer_AVPro.Control.GetCurrentTimeMs() * 0.001f) > 10)
                    {
                        mediaPlayer_AVPro.Control.Seek(mediaPlayer_AVPro.Control.GetCurrentTimeMs() - 10000);
                        videoTimeSlider.value = (mediaPlayer_AVPro.Control.GetCurrentTimeMs() - 10000) / mediaPlayer_AVPro.Info.GetDurationMs();
                    }
                    else
                    {
                        mediaPlayer_AVPro.Control.Seek(0);
                        videoTimeSlider.value = 0;
                    }

                    SetPauseVideoTimeText();
                }

            }

        }
        else
        {
            if (!string.IsNullOrEmpty(umpMediaPlayer.Path))
            {
                if (umpMediaPlayer.IsPlaying)
                {
                    if (umpMediaPlayer.Position * umpMediaPlayer.Length > 10f * 1000f)
                    {
                        umpMediaPlayer.Position -= 10000f / umpMediaPlayer.Length;

                    }
                    else
                    {
                        umpMediaPlayer.Position = 0f;
                    }
                }
                else
                {
                    if (umpMediaPlayer.Position * umpMediaPlayer.Length > 10f * 1000f)
                    {
                        umpMediaPlayer.Position -= 10000f / umpMediaPlayer.Length;
                        videoTimeSlider.value -= 10000f / umpMediaPlayer.Length;

                    }
                    else
                    {
                        umpMediaPlayer.Position = 0f;
                        videoTimeSlider.value = 0f;
                    }

                    SetPauseVideoTimeText();
                }

            }
        }
    }

    /// <summary>
    /// 拉起插入视频窗口，为调用使用的方法。
    /// </summary>
    /// <param name="args"></param>
    void OpenFile(params object[] args)
    {
        // Pauses the active engine when the add-file window opens and sets VideoPlayStatus false,
        // which stops ShowVideoTime; CloseFile does nothing, so playback stays paused afterwards.
        if (currentVideoDriveType == PlayDriveType.AVPRO)
        {
            if (mediaPlayer_AVPro.Control.IsPlaying())
            {
                isPlay = false;
                mediaPlayer_AVPro.Control.Pause();
                SettingStatusManager.GetInstance().VideoPlayStatus = false;
                VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayStatusChanged);
            }
        }
        else
        {
            if (currentVideoDriveType == PlayDriveType.UMP)
            {
                if (umpMediaPlayer.IsPlaying)
                {
                    isPlay = false;
                    umpMediaPlayer.Pause();
                    SettingStatusManager.GetInstance().VideoPlayStatus = false;
                    VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayStatusChanged);
                }
            }
        }
    }

    /// <summary>
    /// 关闭插入视频窗口，为调用使用的方法。
    /// </summary>
    /// <param name="args"></param>
    void CloseFile(params object[] args)
    {
    }

    /// <summary>
    /// 删除全部视频
    /// </summary>
    /// <param name="args">参数为删除指定播放视频的下标，如果为-1则代表删除全部视频列表。</param>
    void DeleteAll(params object[] args)
    {
        // The args are ignored; the current video is stopped and cleared, and isDeleted halts
        // Update's work until the next load.
        isDeleted = true;
        DeleteCurrentVideo();
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.VideoIsDelete);
    }

    /// <summary>
    /// 删除指定视频
    /// </summary>
    /// <param name="args">参数为删除指定播放视频的下标，如果为-1则代表删除全部视频列表。</param>
    void DeleteOneVideo(params object[] args)
    {
        // args[0] is the deleted index and args[1] a bool, read only when another entry was
        // deleted. When an earlier entry goes and the bool is true, the index shifts to keep
        // pointing at the playing entry: playing 5 and deleting 2 gives 4.
        if (((int)args[0]) == currentVideoListIndex)
        {
            isDeleted = true;
            DeleteCurrentVideo();
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.VideoIsDelete);
        }
        else if ((bool)args[1] && ((int)args[0]) < currentVideoListIndex)
        {
            currentVideoListIndex--;
        }
    }

    /// <summary>
    /// 删除当前正在播放的视频
    /// </summary>
    /// <param name="args"></param>
    void DeleteCurrentVideo(params object[] args)
    {
        // Stops both engines whatever currentVideoDriveType says; it does not set isDeleted
        // itself, which DeleteAll and DeleteOneVideo do before calling it.
        videoTimeText.text = "";
        videoNameText.text = "";
        videoTimeSlider.value = 0;
        currentPlayTime = 0;
        currentVideoListIndex = -1;

        mediaPlayer_AVPro.Control.Stop();
        umpMediaPlayer.Stop();
        Debug.Log("stop");
        Debug.Log("dev1 DeleteCurrentVideo 修改状态");
        SettingStatusManager.GetInstance().VideoPlayStatus = false;
        isPlay = false;
        isOver = true;
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.PlayStatusChanged);

        // Empty paths make PlayUp10, PlayDown10 and the resume branch of ChangePlayStatus skip
        // their path-dependent steps.
        mediaPlayer_AVPro.m_VideoPath = "";
        umpMediaPlayer.Path = "";

        // EndPlay true sets isEndPlay, so ShowVideoTime keeps the display blank until a resume
        // sends EndPlay false.
        VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.EndPlay, true);
    }

    void OnApplicationFocus(bool focus)
    {
        // Saves local settings on focus gain and focus loss alike, since the focus value is not
        // read.
        LocalSettingManager.GetInstance().UpdateLocalSettingFile();
    }

    void OnDisable()
    {
        // Announces the loaded entry's index with ChangeLastVideoTime, as LoadVideoPlayer does
        // when switching; nothing is sent when no entry is loaded.
        if (currentVideoListIndex != -1)
        {
            VALREVIO_Events_Player.Send(VALREVIO_Events_Player.EventsType.ChangeLastVideoTime, currentVideoListIndex);
        }
    }

}
