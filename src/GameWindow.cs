/*
 * Holds the in-race HUD panels, shows the pause, results and smashed-car panels, and reloads
 * scenes. ShowPanel starts the ShowPanelCrt fade coroutine on this component, so fades stop if
 * this object is disabled. A start alpha of -1 makes a fade continue from the panel's current
 * alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameWindow : MonoBehaviour
{
    public static GameWindow instance;
    public GameObject[] CarControlTypePanels;
    public RectTransform TopInfoPanel;
    public RectTransform CarControlsPanel;
    public RectTransform PausePanel;
    public RectTransform RaceResultsPanel;
    public RectTransform FinalCarSmashedPanel;
    public GameObject ShootButton;


    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // The stored control type is used directly as an array index, so CarControlTypePanels must
        // be ordered like the control type values.
        int currentControlsUI = StorageController.instance.CarControlType;
        CarControlTypePanels[currentControlsUI].SetActive(true);
    }

    public void ShowFinalTable()
    {
        RaceResultsPanel.gameObject.SetActive(true);
    }

    public void ShowFinalCarSmashedPanel()
    {
        // Once the results table is visible, a later smash does not cover it.
        if (!RaceResultsPanel.gameObject.activeSelf)
        {
            FinalCarSmashedPanel.gameObject.SetActive(true);
        }
    }

    public void OnStartAfterPreviewAnimations()
    {
        // With -1 as start alpha, each panel fades from whatever alpha it has now up to fully
        // visible over 0.9 s.
        instance.ShowPanel(instance.TopInfoPanel, 0.9f, -1f, 1f);
        instance.ShowPanel(instance.CarControlsPanel, 0.9f, -1f, 1f);
    }

    public void OnMenuButtonClick()
    {
        Application.LoadLevel("MainMenu");
    }

    public void OnRestartButtonClick()
    {
        Application.LoadLevel("GameScene");
    }

    public IEnumerator AnimatePanel(RectTransform panel, Vector3 startPos, Vector3 endPos, float duration)
    {
        float t = 0f;

        // Vector3.Lerp clamps t / duration at 1, and the assignment after the loop sets the exact
        // end position even when duration is zero or less and the loop never runs.
        while (t < duration)
        {
            t += Time.deltaTime;
            panel.anchoredPosition3D = Vector3.Lerp(startPos, endPos, t / duration);

            yield return null;
        }

        panel.anchoredPosition3D = endPos;
    }

    public void ShowPanel(RectTransform panel, float duration, float startAlpha, float endAlpha)
    {
        StartCoroutine(ShowPanelCrt(panel, duration, startAlpha, endAlpha));
    }

    IEnumerator ShowPanelCrt(RectTransform panel, float duration, float startAlpha, float endAlpha)
    {
        // -1 marks "use the current alpha"; the panel must carry a CanvasGroup for this and for
        // the fade below.
        if (startAlpha == -1f)
        {
            startAlpha = panel.GetComponent<CanvasGroup>().alpha;
        }

        CanvasGroup cg = panel.GetComponent<CanvasGroup>();
        float t = 0f;

        while (t < duration)
        {
            t += Time.deltaTime;
            // For example, with duration 0.9 and alphas 1 to 0.4, after 0.45 s the alpha is 0.7.
            cg.alpha = Mathf.Lerp(startAlpha, endAlpha, t / duration);

            yield return null;
        }

        cg.alpha = endAlpha;
    }

    public void OnPause()
    {
        PausePanel.gameObject.SetActive(true);
        GameController.instance.OnPause();
    }

    public void OnPauseExit()
    {
        PausePanel.gameObject.SetActive(false);
    }

    public void ShowShootButton()
    {
        ShootButton.SetActive(true);
    }
}
