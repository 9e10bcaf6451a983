// Stand-in for the NativeShare plug-in, written from its callers: Share prints the title and text
// that a device's share sheet would get.
using System;

public class NativeShare
{
    private string title, text;

    public NativeShare SetTitle(string title)
    {
        this.title = title;
        return this;
    }

    public NativeShare SetText(string text)
    {
        this.text = text;
        return this;
    }

    public void Share() => Console.WriteLine($"share: {title}\n{text}");
}
