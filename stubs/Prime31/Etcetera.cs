// Stand-in for Prime31 Etcetera (Android): progress dialog, toast, share sheet and the album and camera pickers.
using System;
using System.IO;

namespace P31
{
    // The scripts import P31; EtceteraAndroid itself is global so callers without the import compile too.
    internal static class NamespaceMarker { }
}

public static class EtceteraAndroid
{
    /// <summary>Host knob: the picture file the device's user picks at the next prompt (cleared when used).</summary>
    public static string pickedImagePath;

    static bool progressShowing;

    public static void showProgressDialog(string title, string message)
    {
        progressShowing = true;
        UnityEngine.Device.Print("progress dialog: " + title + " - " + message);
    }

    public static void hideProgressDialog()
    {
        if (!progressShowing) return;
        progressShowing = false;
        UnityEngine.Device.Print("progress dialog hidden");
    }

    public static void showToast(string text, bool useShortDuration)
    {
        UnityEngine.Device.Print("toast: " + OneLine(text));
    }

    public static void shareWithNativeShareIntent(string text, string subject, string chooserTitle, string fullPathToImage)
    {
        UnityEngine.Device.Print("share: " + OneLine(text) + " | " + fullPathToImage);
    }

    public static void promptForPictureFromAlbum(string name)
    {
        string path = TakePicked();
        UnityEngine.Device.Print("album picker opened: " + (path ?? "cancelled"));
        if (path != null) UnityEngine.Engine.NextFrame(() => EtceteraAndroidManager.RaiseAlbumSucceeded(path));
    }

    public static void promptToTakePhoto(string name)
    {
        string path = TakePicked();
        UnityEngine.Device.Print("camera opened: " + (path ?? "cancelled"));
        if (path != null) UnityEngine.Engine.NextFrame(() => EtceteraAndroidManager.RaisePhotoSucceeded(path));
    }

    /// <summary>Host knob: no dialog up, no picture waiting, no picker subscribers.</summary>
    public static void Reset()
    {
        progressShowing = false;
        pickedImagePath = null;
        EtceteraAndroidManager.ClearEvents();
    }

    static string TakePicked()
    {
        string path = pickedImagePath;
        pickedImagePath = null;
        return !string.IsNullOrEmpty(path) && File.Exists(path) ? path : null;
    }

    static string OneLine(string s)
    {
        return (s ?? "").Replace("\r", "").Replace("\n", "\\n");
    }
}

/// <summary>The pickers' results, raised on the frame after the prompt, as a device answers.</summary>
public static class EtceteraAndroidManager
{
    public static event Action<string> albumChooserSucceededEvent;
    public static event Action<string> photoChooserSucceededEvent;

    internal static void RaiseAlbumSucceeded(string path) { if (albumChooserSucceededEvent != null) albumChooserSucceededEvent(path); }
    internal static void RaisePhotoSucceeded(string path) { if (photoChooserSucceededEvent != null) photoChooserSucceededEvent(path); }

    internal static void ClearEvents()
    {
        albumChooserSucceededEvent = null;
        photoChooserSucceededEvent = null;
    }
}
