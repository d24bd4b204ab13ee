// Stand-in for the NativeShare plug-in (the phone's share sheet): Share() prints the subject, the text and
// each file (path and size), and fails loudly when a file to share does not exist.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class NativeShare
{
    // What was shared, in order (for tests).
    public static readonly List<(string subject, string text, string[] files)> Shared = new List<(string subject, string text, string[] files)>();

    readonly List<string> files = new List<string>();
    string subject = string.Empty;
    string text = string.Empty;

    public NativeShare AddFile(string filePath, string mime = null)
    {
        if (!string.IsNullOrEmpty(filePath)) files.Add(filePath);
        return this;
    }

    public NativeShare SetSubject(string subject) { this.subject = subject ?? string.Empty; return this; }

    public NativeShare SetText(string text) { this.text = text ?? string.Empty; return this; }

    public void Share()
    {
        foreach (string file in files)
            if (!File.Exists(file)) throw new FileNotFoundException("NativeShare. file to share not found: " + file, file);
        Debug.Log("NativeShare. subject: " + subject + ". text: " + text);
        foreach (string file in files)
            Debug.Log("NativeShare. file: " + file + " (" + new FileInfo(file).Length + " bytes)");
        Shared.Add((subject, text, files.ToArray()));
    }

    public static void Reset() { Shared.Clear(); }
}
