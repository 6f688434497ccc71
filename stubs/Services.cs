// Stand-in for Unity's engine services (UnityEngine): log, time, screen, PlayerPrefs, cursor, quitting.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
}

public static class Time
{
    public static float deltaTime, unscaledDeltaTime, timeScale = 1;
}

public struct Resolution
{
    public int width, height;
}

public static class Screen
{
    public static Resolution[] resolutions = {
        new Resolution { width = 1280, height = 720 },
        new Resolution { width = 1600, height = 900 },
        new Resolution { width = 1920, height = 1080 },
        new Resolution { width = 2560, height = 1440 },
    };
    public static Resolution currentResolution = resolutions[2];
    public static bool fullScreen = true;

    public static void SetResolution(int width, int height, bool fullscreen)
    {
        currentResolution = new Resolution { width = width, height = height };
        fullScreen = fullscreen;
    }
}

// Kept as "key=value" lines in a file, so that they outlive the program.
public static class PlayerPrefs
{
    public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BurgerGame", "prefs.txt");

    static Dictionary<string, int> Read() => File.Exists(path)
        ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
        : new Dictionary<string, int>();

    /// <summary>
    /// Writes the file on every call, whereas Unity keeps changes in memory until PlayerPrefs.Save
    /// or until the player quits.
    /// </summary>
    public static void SetInt(string key, int value)
    {
        var prefs = Read();
        prefs[key] = value;
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllLines(path, prefs.Select(pair => pair.Key + "=" + pair.Value));
    }

    public static int GetInt(string key) => Read().TryGetValue(key, out var value) ? value : 0;
    public static bool HasKey(string key) => Read().ContainsKey(key);
}

public enum CursorLockMode { None, Locked }

public static class Cursor
{
    public static bool visible = true;
    public static CursorLockMode lockState;
}

public static class Application
{
    public static bool quitRequested;
    /// <summary>
    /// Only sets the flag that the host's loop checks, whereas Unity's Quit closes the player.
    /// </summary>
    public static void Quit() => quitRequested = true;
}
