/*
 * Reads, writes and deletes text files addressed by a folder and a file name joined with a forward
 * slash. The playlist manager keeps its JSON list through these calls.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;


public class FileLoad
{
    public static void CreateOrWriteConfigFile(string path, string fileName, string info)
    {
        Debug.Log("dev 写入内容：" + info);
        string writePath = path + "/" + fileName;
        if (File.Exists(writePath))
        {
            // WriteAllText replaces the existing content. Both branches write UTF-8 with no byte
            // order mark, as ReadAllText reads it back.
            File.WriteAllText(path + "/" + fileName, info);
        }
        else
        {
            // Reached only when the file is absent, so OpenOrCreate creates it and no older,
            // longer content is left past the written bytes.
            Stream fileStream = new FileStream(writePath, FileMode.OpenOrCreate);
            byte[] bytesConfigData = System.Text.Encoding.UTF8.GetBytes(info);
            fileStream.Write(bytesConfigData, 0, bytesConfigData.Length);
            fileStream.Flush();
            fileStream.Close();
            fileStream.Dispose();
        }

    }

    /// <summary>
    /// 删除file文档
    /// </summary>
    /// <param name="path"></param>
    /// <param name="fileName"></param>
    public static void DeleteFile(string path, string fileName)
    {
        File.Delete(path + "/" + fileName);
    }

    public static string LoadFile(string path, string fileName)
    {
        string readPath = path + "/" + fileName;
        Debug.Log("dev readPath:" + readPath);
        if (File.Exists(readPath))
        {
            return File.ReadAllText(readPath);
        }
        // A missing file gives null, while an existing empty file gives an empty string; the
        // playlist loader treats both as an empty list.
        return null;

    }


}
