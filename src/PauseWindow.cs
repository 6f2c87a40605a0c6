/*
 * Drives the pause menu. Open dims the HUD panels to 40% and fades this panel in, while Exit
 * restores the HUD and hides this panel at once. Each button tells GameController that the pause
 * has ended before it loads a scene or hides the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseWindow : MonoBehaviour
{
    public static PauseWindow instance;

    [HideInInspector]
    public bool isOpened = false;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {

    }

    public void Open()
    {
        // A start alpha of 1 makes the HUD jump to full opacity before dimming to 0.4.
        GameWindow.instance.ShowPanel(GameWindow.instance.TopInfoPanel, 0.9f, 1f, 0.4f);
        GameWindow.instance.ShowPanel(GameWindow.instance.CarControlsPanel, 0.9f, 1f, 0.4f);
        GameWindow.instance.ShowPanel(GetComponent<RectTransform>(), 0.9f, 0f, 1f);
    }

    void Update()
    {
        
    }

    public void Exit()
    {
        GameWindow.instance.ShowPanel(GameWindow.instance.TopInfoPanel, 0.9f, -1f, 1f);
        GameWindow.instance.ShowPanel(GameWindow.instance.CarControlsPanel, 0.9f, -1f, 1f);
        // The alpha is set at once, with no fade, unlike the HUD panels.
        GetComponent<CanvasGroup>().alpha = 0;
    }

    public void OnRestart()
    {
        // GameController is told that the pause has ended before the scene reload.
        GameController.instance.OnPauseExit();
        Application.LoadLevel("GameScene");
    }

    public void OnLoadMenu()
    {
        GameController.instance.OnPauseExit();
        Application.LoadLevel("MainMenu");
    }

    public void OnResume()
    {
        gameObject.SetActive(false);
        GameController.instance.OnPauseExit();
    }
}
