// Plays the Unity engine's part.
using System;
using UnityEngine;

TranslateManager manager = TranslateManager.Instance;
foreach (string fileName in args)
{
    manager.LoadConfig(fileName);
}
// Caps the wait at 100 frames, since comPlit stays false when a file fails to load.
for (int frame = 0; frame < 100 && !manager.comPlit; frame++)
{
    MonoBehaviour.PlayFrame();
}
foreach (var pair in manager.languageMap)
{
    Console.WriteLine(pair.Key + " = " + pair.Value);
}
string line;
while ((line = Console.ReadLine()) != null)
{
    manager.AddTranslate(line);
}
// The key press lasts only the next frame.
Input.PressKey(KeyCode.W);
MonoBehaviour.PlayFrame();
