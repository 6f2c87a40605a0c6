/*
 * Runs the pre-race countdown. It hides the HUD in 0.1 s, waits 0.4 s, then shows 3, 2, 1 and
 * Start one second apart. A sound plays on each change after 3. Finally it fades the counter out
 * and tells GameController that the race can begin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RacePreviewAnimations : MonoBehaviour
{
    public Text CounterLabel;

    IEnumerator Start()
    {
        GameWindow.instance.ShowPanel(GameWindow.instance.TopInfoPanel, 0.1f, 1, 0);
        GameWindow.instance.ShowPanel(GameWindow.instance.CarControlsPanel, 0.1f, 1, 0);

        yield return new WaitForSeconds(0.4f);
        StartCoroutine(StartCountDown());
    }

    IEnumerator StartCountDown()
    {
        CounterLabel.text = "3";
        yield return new WaitForSeconds(1f);
        CounterLabel.text = "2";
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(1f);
        CounterLabel.text = "1";
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(1f);
        CounterLabel.text = "Start";
        GetComponent<AudioSource>().Play();
        // The -1 start alpha fades the counter out from its current alpha over 0.6 s.
        GameWindow.instance.ShowPanel(GetComponent<RectTransform>(), 0.6f, -1, 0);

        // This is called as soon as the fade starts, without waiting for it to finish.
        GameController.instance.OnStartAfterPreviewAnimations();
    }
}
