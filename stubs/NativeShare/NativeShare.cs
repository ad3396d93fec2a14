// Stand-in for the third-party share plugin: there is no share sheet here, so Share hands the
// file, subject and text to the host, which prints them.
using System.Collections.Generic;
using UnityEngine;

public class NativeShare
{
    readonly List<string> files = new List<string>();
    string subject = "", text = "";

    public NativeShare AddFile(string filePath)
    {
        files.Add(filePath);
        return this;
    }

    public NativeShare SetSubject(string subject)
    {
        this.subject = subject;
        return this;
    }

    public NativeShare SetText(string text)
    {
        this.text = text;
        return this;
    }

    public void Share()
    {
        Player.Tell("share: files [" + string.Join(", ", files) + "], subject \"" + subject + "\", text \"" + text + "\"");
    }
}
