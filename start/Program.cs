// Starts the game on the engine stand-in: the splash scene, then the main menu; prints what the
// screens show as they change, then clicks Exit and Yes and ends when the game asks to quit.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GameStart
{
    static class Program
    {
        static void Main()
        {
            Scenes.Start();
            Host.Open("splash");
            string scene = "", coins = null;
            int tenths = -1;
            float menuTime = 0;
            Console.WriteLine("scene: splash");
            // The 60-second cap on engine time ends a run whose game never asks to quit, and that
            // run then exits with code 1.
            while (!Host.QuitRequested && Time.time < 60)
            {
                Host.Step();
                if (SceneManager.GetActiveScene().name != scene)
                {
                    scene = SceneManager.GetActiveScene().name;
                    if (scene != "splash") Console.WriteLine("scene loaded: " + scene + " at " + Time.time.ToString("0.00") + " s");
                }
                if (scene == "splash")
                {
                    float fill = GameObject.Find("Canvas/LoadingBar").GetComponent<Image>().fillAmount;
                    // Prints only when the fill enters a new tenth: 0.31 and 0.39 both give 3, so
                    // that band prints once.
                    if ((int)(fill * 10) != tenths)
                    {
                        tenths = (int)(fill * 10);
                        Console.WriteLine("loading bar: " + fill.ToString("0.00") + " at " + Time.time.ToString("0.00") + " s");
                    }
                }
                if (scene != "mainmenu") continue;
                string text = GameObject.Find("Canvas/CoinText").GetComponent<Text>().text;
                // Empty coin text is skipped, so only the first real value and later changes are
                // printed.
                if (text != coins && text != "") Console.WriteLine("coins: " + (coins = text));
                // Counts only frames spent on the main menu, not time since the start of the run.
                menuTime += Time.deltaTime;
                // Exit is clicked on each frame from 2 s while the panel stays hidden; once it
                // shows, Yes is clicked from 3 s.
                if (menuTime >= 2 && !GameObject.Find("Canvas/ExitPanel"))
                {
                    Console.WriteLine("click: Exit -> " + Host.Click(GameObject.Find("Canvas/Exit")));
                }
                else if (menuTime >= 3 && GameObject.Find("Canvas/ExitPanel"))
                {
                    Console.WriteLine("exit panel shown; click: Yes -> " + Host.Click(GameObject.Find("Canvas/ExitPanel/Yes")));
                }
            }
            Console.WriteLine(Host.QuitRequested ? "the game asked to quit" : "the game did not ask to quit");
            Console.WriteLine("errors logged: " + Host.Errors.Count);
            // Exit code 0 only when the game asked to quit and logged no errors.
            Environment.Exit(Host.QuitRequested && Host.Errors.Count == 0 ? 0 : 1);
        }
    }
}
