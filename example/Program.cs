// The host's part: builds the scenes in code, registers them for Application.LoadLevel, loads the one
// named on the command line (the menu by default) and runs it from typed input, one command a line:
//   a number      runs that many seconds of game time
//   Fire1, Y ...  presses that button or key in the next frame
//   hold X        holds a button until "release X"
//   Horizontal=1  sets an axis
//   click Sea     clicks the button of that name
//   screen        prints the screen
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void RegisterScenes()
    {
        SceneManager.Register(MenuScene.Name, MenuScene.Build);
        SceneManager.Register(SeaScene.Name, SeaScene.Build);
        SceneManager.Register(LandScene.Name, LandScene.Build);
    }

    public static int Main(string[] args)
    {
        RegisterScenes();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : MenuScene.Name);
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
        return 0;
    }

    public static void Command(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        if (double.TryParse(w[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds)) Host.Run(seconds);
        else if (w[0] == "screen") Console.Write(Host.Screen());
        else if (w[0] == "hold" && w.Length > 1) Input.Hold(w[1]);
        else if (w[0] == "release" && w.Length > 1) Input.Release(w[1]);
        else if (w[0] == "click" && w.Length > 1) GameObject.Find(w[1])?.GetComponent<Button>()?.onClick.Invoke();
        else if (w[0].Contains('='))
        {
            string[] axis = w[0].Split('=');
            Input.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
        }
        else Input.Press(w[0]);
    }
}
