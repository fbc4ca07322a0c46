/*
 * Loads English-to-Chinese pairs from JSON files in the streaming assets folder into languageMap,
 * one file at a time. LoadConfig starts the Load coroutine, or queues the file name in configPool
 * if a load is already running. Update then starts the next queued file once Load clears the
 * coroutine field. Pressing W exports the keys gathered by AddTranslate to a JSON file.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class TranslateManager : MonoSingleton<TranslateManager>
{
    public bool comPlit { get; private set; }

    private string fullpath;

    public Dictionary<string, string> languageMap = new Dictionary<string, string>();

    private Coroutine coroutine;

    private List<string> configPool = new List<string>();

    /// <summary>
    /// Filled by AddTranslate with a placeholder Chinese value, and exported on W; keys mirrors
    /// their English text so repeats are skipped.
    /// </summary>
    private List<Translate> translates = new List<Translate>();

    private List<string> keys = new List<string>();

    [System.Serializable]
    public struct Translate
    {
        public string english;
        public string chinese;
    }

    [System.Serializable]
    public struct TranslateConfig
    {
        public Translate[] translates;
    }

    /// <summary>
    /// 添加翻译（在开发时需标记，然后打印出来再添加到翻译的配置）
    /// </summary>
    public void AddTranslate(string english)
    {
        if (!keys.Contains(english))
        {
            Translate translate = new Translate()
            {
                english = english,
                chinese = "带翻译"
            };
            translates.Add(translate);
            keys.Add(english);
        }
    }

    /// <summary>
    /// 加载语言配置
    /// </summary>
    public void LoadConfig(string fileName)
    {
        // A load is running, so this file waits in the queue; comPlit is reset so callers keep
        // waiting until the queue drains.
        if (coroutine != null)
        {
            if (!configPool.Contains(fileName))
            {
                Debug.Log("上一个文件未完成加入到池" + fileName);
                comPlit = false;
                configPool.Add(fileName);
            }
            return;
        }
        comPlit = false;
        coroutine = StartCoroutine(Load(Application.streamingAssetsPath + "/" + fileName));
    }

    IEnumerator Load(string path)
    {
        using WWW www = new WWW(path);
        yield return new WaitUntil(() => www.isDone);
        // On failure comPlit is left as it was, which is false after LoadConfig.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("加载：" + path + "失败：" + www.error);
            coroutine = null;
            yield break;
        }
        Debug.Log("加载成功"+ www.text);
        coroutine = null;
        TranslateConfig config = JsonUtility.FromJson<TranslateConfig>(www.text);
        foreach (var item in config.translates)
        {
            // The first loaded value for an English key wins over later files.
            if (!languageMap.ContainsKey(item.english))
            {
                languageMap.Add(item.english, item.chinese);
            }
        }

        // While files are still queued, comPlit stays false until the last one loads.
        if (configPool.Count == 0)
        {
            comPlit = true;
        }
    }



    private void Update()
    {
        //语言导出
        if (Input.GetKeyDown(KeyCode.W))
        {
            TranslateConfig config = new TranslateConfig()
            {
                translates = translates.ToArray()
            };
            File.WriteAllText(Application.persistentDataPath + "/Other.json", JsonUtility.ToJson(config));
        }


        // Queued files start oldest first, one at a time.
        if (coroutine == null && configPool.Count > 0)
        {
            Debug.Log("配置文件池加载：" + configPool[0]);
            coroutine = StartCoroutine(Load(fullpath + configPool[0]));
            configPool.RemoveAt(0);
        }
    }

    private void Start()
    {
        DontDestroyOnLoad(gameObject);
        fullpath = Application.streamingAssetsPath + "/";
    }
}
