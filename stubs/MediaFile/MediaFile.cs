// Shared by the stand-ins of the two video engines (AVPro, UMP): a real video file read by Debian's ffprobe
// (package ffmpeg) for its length and frame size, and a playback clock over it. Nothing is decoded.
using System;
using System.Diagnostics;
using System.Globalization;

namespace MediaStandIn
{
    public class MediaClock
    {
        public string path;
        public double lengthMs;
        public int width, height;
        public double positionMs;
        public bool playing, loop;
        public float rate = 1f;

        /// <summary>Asks ffprobe for the file's duration and frame size; false when it can't read the file.</summary>
        public bool Open(string file)
        {
            Close();
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("ffprobe", "-v error -select_streams v:0 -show_entries stream=width,height:format=duration -of default=noprint_wrappers=1 \"" + file + "\"")
                {
                    RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
                };
                using (Process p = Process.Start(info))
                {
                    string output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    if (p.ExitCode != 0) return false;
                    foreach (string line in output.Split('\n'))
                    {
                        string[] kv = line.Trim().Split('=');
                        if (kv.Length != 2 || kv[1] == "N/A") continue;
                        if (kv[0] == "width") width = int.Parse(kv[1]);
                        else if (kv[0] == "height") height = int.Parse(kv[1]);
                        else if (kv[0] == "duration") lengthMs = double.Parse(kv[1], CultureInfo.InvariantCulture) * 1000.0;
                    }
                }
            }
            catch (Exception) { return false; }
            if (lengthMs <= 0) return false;
            path = file;
            return true;
        }

        public void Close()
        {
            path = null;
            lengthMs = positionMs = 0;
            width = height = 0;
            playing = false;
        }

        public void Seek(double ms) { positionMs = Math.Max(0, Math.Min(lengthMs, ms)); }

        /// <summary>Advances a playing clock by dt x rate; true when it reached the end this frame (then it restarts when looping, else stops there).</summary>
        public bool Tick(float dt)
        {
            if (!playing || lengthMs <= 0) return false;
            positionMs += dt * 1000.0 * rate;
            if (positionMs < lengthMs) return false;
            if (loop) positionMs = 0;
            else { positionMs = lengthMs; playing = false; }
            return true;
        }
    }
}
