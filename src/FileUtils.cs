/*
 * Builds lists of ValrevioFile entries for a file browser. GetDisk wraps each logical drive,
 * GetForders wraps each subdirectory of a path, and GetFiles keeps only entries whose names end in
 * one of a fixed set of video extensions, tagging each with its FileType. Each listing method
 * reads the file system once per call, keeps no state and returns a new list, which is empty when
 * nothing matches. GetFileType maps a bare extension to a FileType through a lowercase lookup
 * table and does not depend on the listing methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Static helpers that turn drive and folder listings into ValrevioFile entries; the instance fields
/// are not read by any method here.
/// </summary>
public class FileUtils 
{
    private string[] drives;
    private string[] currentIndex;
    private string currentPath;
    public static List<ValrevioFile> GetDisk()
    {
        List<ValrevioFile> valrevioFiles = new List<ValrevioFile>();
        string[] str = Directory.GetLogicalDrives();
        for (int i = 0; i < str.Length; i++)
        {
            // The name is the text before the first backslash and the path is the full drive root,
            // so "C:\" becomes name "C:" with path "C:\".
            ValrevioFile valrevioFile = new ValrevioFile(str[i].Split('\\')[0], FileType.Disk,str[i]);
            
            valrevioFiles.Add(valrevioFile);
            
            
        }
        return valrevioFiles;

    }
    public static List<ValrevioFile> GetFiles(string path)
    {
        List<ValrevioFile> valrevioFiles = new List<ValrevioFile>();
        // The listing includes subdirectories as well as files. Only names ending in a listed
        // extension pass the checks below, so a folder without such a suffix is dropped here;
        // GetForders lists folders instead.
        string[] str = Directory.GetFileSystemEntries(path, "*.*");
            

        for (int i = 0; i < str.Length; i++)
        {
            // The display name is the text after the last backslash, so "D:\Movies\a.mp4" gives
            // "a.mp4".
            string[] strcs = str[i].Split('\\');
            string name = strcs[strcs.Length - 1];

            // Each extension matches only in all-lowercase or all-uppercase form, so a name like
            // "clip.Mp4" fails every check and is left out. Each continue skips the remaining
            // checks once a type is found.
            if(name.EndsWith(".mp4") || name.EndsWith(".MP4"))
            {
                ValrevioFile valrevioFile = new ValrevioFile(name, FileType.MP4, str[i]);
                valrevioFiles.Add(valrevioFile);
                continue;
            }
            if (name.EndsWith(".avi") || name.EndsWith(".AVI"))
            {
                ValrevioFile valrevioFile = new ValrevioFile(name, FileType.AVI, str[i]);
                valrevioFiles.Add(valrevioFile);
                continue;
            }

            if (name.EndsWith(".mov") || name.EndsWith(".MOV"))
            {
                ValrevioFile valrevioFile = new ValrevioFile(name, FileType.MOV, str[i]);
                valrevioFiles.Add(valrevioFile);
                continue;
            }

            if (name.EndsWith(".wmv") || name.EndsWith(".WMV"))
            {
                ValrevioFile valrevioFile = new ValrevioFile(name, FileType.WMV, str[i]);
                valrevioFiles.Add(valrevioFile);
                continue;
            }
            if (name.EndsWith(".3gp") || name.EndsWith(".3GP"))
            {
                ValrevioFile valrevioFile = new ValrevioFile(name, FileType.ThreeGP, str[i]);
                valrevioFiles.Add(valrevioFile);
                continue;
            }
            if (name.EndsWith(".mpg") || name.EndsWith(".MPG"))
            {
                ValrevioFile valrevioFile = new ValrevioFile(name, FileType.MPG, str[i]);
                valrevioFiles.Add(valrevioFile);
                continue;
            }
            if (name.EndsWith(".asf") || name.EndsWith(".ASF"))
            {
                ValrevioFile valrevioFile = new ValrevioFile(name, FileType.ASF, str[i]);
                valrevioFiles.Add(valrevioFile);
                continue;
            }
            if (name.EndsWith(".mkv") || name.EndsWith(".MKV"))
            {
                ValrevioFile valrevioFile = new ValrevioFile(name, FileType.MKV, str[i]);
                valrevioFiles.Add(valrevioFile);
                continue;
            }
            if (name.EndsWith(".flv") || name.EndsWith(".FLV"))
            {
                ValrevioFile valrevioFile = new ValrevioFile(name, FileType.FLV, str[i]);
                valrevioFiles.Add(valrevioFile);
                continue;
            }
            if (name.EndsWith(".rmvb") || name.EndsWith(".RMVB"))
            {
                ValrevioFile valrevioFile = new ValrevioFile(name, FileType.RMVB, str[i]);
                valrevioFiles.Add(valrevioFile);
                continue;
            }
            // A ".rmvb" name does not end in ".rm", so this check and the one above never both
            // match. Likewise, ".m2ts" names do not match the ".ts" check below.
            if (name.EndsWith(".rm") || name.EndsWith(".RM"))
            {
                ValrevioFile valrevioFile = new ValrevioFile(name, FileType.RM, str[i]);
                valrevioFiles.Add(valrevioFile);
                continue;
            }
            if (name.EndsWith(".ts") || name.EndsWith(".TS"))
            {
                ValrevioFile valrevioFile = new ValrevioFile(name, FileType.TS, str[i]);
                valrevioFiles.Add(valrevioFile);
                continue;
            }
            if (name.EndsWith(".webm") || name.EndsWith(".WEBM"))
            {
                ValrevioFile valrevioFile = new ValrevioFile(name, FileType.WEBM, str[i]);
                valrevioFiles.Add(valrevioFile);
                continue;
            }
            if (name.EndsWith(".m2ts") || name.EndsWith(".M2TS"))
            {
                ValrevioFile valrevioFile = new ValrevioFile(name, FileType.M2TS, str[i]);
                valrevioFiles.Add(valrevioFile);
                continue;
            }


        }
        return valrevioFiles;
    }
    public static List<ValrevioFile> GetForders(string path)
    {
        List<ValrevioFile> valrevioFiles = new List<ValrevioFile>();
        // Only direct subdirectories are listed. Each is tagged FileType.Forder and named by its
        // last path segment, as in GetFiles.
        string[] str = Directory.GetDirectories(path);
        for (int i = 0; i < str.Length; i++)
        {
            string[] strcs = str[i].Split('\\');

            ValrevioFile valrevioFile = new ValrevioFile(strcs[strcs.Length - 1], FileType.Forder, str[i]);

            valrevioFiles.Add(valrevioFile);


        }
        return valrevioFiles;
    }
    /// <summary>
    /// Keys are lowercase extensions without the leading dot, plus "disk". No key maps to
    /// FileType.Forder, so GetFileType never returns it.
    /// </summary>
    static Dictionary<string, FileType> fileTypeDic = new Dictionary<string, FileType>()
    {
        {"disk",FileType.Disk },
        {"mp4",FileType.MP4 },
        {"avi",FileType.AVI },
        {"mov",FileType.MOV },
        {"wmv",FileType.WMV },
        {"3gp",FileType.ThreeGP },
        {"mpg",FileType.MPG },
        {"asf",FileType.ASF },
        {"mkv",FileType.MKV },
        {"flv",FileType.FLV },
        {"rmvb",FileType.RMVB },
        {"rm",FileType.RM },
        {"ts",FileType.TS },
        {"webm",FileType.WEBM },
        {"m2ts",FileType.M2TS }
    };
    /// <summary>
    /// The argument is lower-cased before lookup, so "MKV" and "mkv" both give FileType.MKV. ".mkv"
    /// with its dot, or an unlisted extension, gives FileType.None, and a null argument throws
    /// NullReferenceException from ToLower.
    /// </summary>
    public static FileType GetFileType(string extension)
    {
        
        if (fileTypeDic.ContainsKey(extension.ToLower()))
        {
            return fileTypeDic[extension.ToLower()];
        }

        return FileType.None;
    }
   
}
