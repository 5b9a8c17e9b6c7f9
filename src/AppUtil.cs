/*
 * Small shared helpers: stripping a character from a string, writing and reading one string per
 * named file under persistentDataPath, reloading the first scene, and passing an analytics event
 * with one parameter to the app helper.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class AppUtil
{
    public static string RemoveCharacterFromString(string str, char c)
    {
        return str.Replace(c.ToString(), string.Empty);
    }

    public static void SaveBinaryFile(string data, string name)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        // BinaryWriter.Write(string) puts a length prefix before the UTF-8 bytes, which is the
        // layout ReadString in LoadBinaryFile expects; File.Create overwrites any earlier file of
        // that name.
        using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(Application.persistentDataPath, name))))
        {
            writer.Write(data);
        }
    }

    // 저장된 파일이 없으면 null
    public static string LoadBinaryFile(string name)
    {
        string path = Path.Combine(Application.persistentDataPath, name);
        if (!File.Exists(path))
        {
            return null;
        }
        using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
        {
            return reader.ReadString();
        }
    }

    // 로고 씬(0)부터 다시 시작
    public static void RestartApplication()
    {
        SceneManager.LoadScene(0);
    }

    public static void AppLog(string event_name, string param_name, string param_value)
    {
        TORREREN_AppHelper.Instance.FA_LogEvent(event_name, param_name, param_value);
    }
}
