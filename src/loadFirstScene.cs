/*
 * Fills a loading bar over time and loads the named scene once the bar is full.
 */
using UnityEngine;
using UnityEngine.UI;

public class loadFirstScene : MonoBehaviour
{
    public Image loadingBar;
    public float time;
    public float maxTime = 5;
    [Space(10)]
    public float speed = 1;
    public string scene = "mainmenu";

    // Update is called once per frame 
    void Update()
    {
        time += speed * Time.deltaTime;
        // With maxTime 5 and speed 1, the bar is full after five seconds and the scene load
        // begins.
        loadingBar.fillAmount = time / maxTime;
        if (loadingBar.fillAmount >= 1)
        {
            Application.LoadLevel(scene);
        }
    }
}
