/*
 * Checks TranslateManager on the Unity stub: each test writes JSON configs to a temporary folder,
 * points both asset paths there, captures console output and plays frames, then asserts on the
 * map, comPlit, the log and the exported file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class TranslateManagerTests
{
    private readonly string folder = Directory.CreateTempSubdirectory().FullName;
    private readonly StringWriter log = new StringWriter();
    /// <summary>
    /// Managers from earlier tests stay in the stub's static component list, so they also run each
    /// frame.
    /// </summary>
    private readonly TranslateManager manager = new GameObject("test").AddComponent<TranslateManager>();

    public TranslateManagerTests()
    {
        Application.streamingAssetsPath = folder;
        Application.persistentDataPath = folder;
        // The stub's Debug.Log prints to the console, so this captures the manager's logs.
        Console.SetOut(log);
    }

    private void Write(string fileName, string english, string chinese)
    {
        // For example, Write("a.json", "Quit", "退出") gives
        // {"translates":[{"english":"Quit","chinese":"退出"}]}, with values inserted unescaped.
        File.WriteAllText(Path.Combine(folder, fileName), $$"""{"translates":[{"english":"{{english}}","chinese":"{{chinese}}"}]}""");
    }

    private void PlayFrames()
    {
        for (int frame = 0; frame < 10; frame++)
        {
            MonoBehaviour.PlayFrame();
        }
    }

    [Fact]
    public void LoadConfigQueuesFilesOnceAndLoadsThemInOrder()
    {
        Write("a.json", "Quit", "退出");
        Write("b.json", "Start", "开始");
        Write("c.json", "Start", "启动");
        foreach (var fileName in new[] { "a.json", "b.json", "c.json", "b.json" })
        {
            manager.LoadConfig(fileName);
        }
        PlayFrames();
        Assert.True(manager.comPlit);
        // Start keeps b.json's value, not c.json's, so a key from an earlier file is not
        // overwritten.
        Assert.Equal(new Dictionary<string, string> { ["Quit"] = "退出", ["Start"] = "开始" }, manager.languageMap);
        // Two pieces means the line appears once, so the repeated b.json was loaded only once.
        Assert.Equal(2, log.ToString().Split("配置文件池加载：b.json").Length);
    }

    [Fact]
    public void LoadConfigLogsAMissingFileAndGoesOnWithoutComPlit()
    {
        Write("a.json", "Quit", "退出");
        manager.LoadConfig("missing.json");
        manager.LoadConfig("a.json");
        manager.LoadConfig("gone.json");
        PlayFrames();
        Assert.Contains("加载：" + folder + "/missing.json失败：", log.ToString());
        Assert.Equal("退出", manager.languageMap["Quit"]);
        // One failed file keeps comPlit false even though a.json still loaded.
        Assert.False(manager.comPlit);
    }

    [Fact]
    public void PressingWExportsEachRecordedTextOnce()
    {
        manager.AddTranslate("Start");
        manager.AddTranslate("Quit");
        manager.AddTranslate("Start");
        Input.PressKey(KeyCode.W);
        MonoBehaviour.PlayFrame();
        // The repeated Start is written once, in the order first recorded.
        Assert.Equal("""{"translates":[{"english":"Start","chinese":"带翻译"},{"english":"Quit","chinese":"带翻译"}]}""", File.ReadAllText(Path.Combine(folder, "Other.json")));
    }
}
