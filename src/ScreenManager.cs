using UnityEngine;

/// <summary>
/// Shows one main-menu screen at a time. The main menu's buttons call ShowScreen with the screen
/// they open.
/// </summary>
public class ScreenManager : MonoBehaviour {
	public static ScreenManager instance;

	public BaseScreen mainMenuScreen;
	public CareerStageScreen careerStageScreen;
	public CareerScreen careerScreen;
	public CarSetupScreen carSetupScreen;

	private BaseScreen currentScreen;

	void Awake()
	{
		instance = this;
	}

	void Start () {
		ShowScreen(mainMenuScreen);
	}

	public void ShowScreen(BaseScreen screen)
	{
		if (currentScreen != null && currentScreen != screen)
			currentScreen.Hide();
		currentScreen = screen;
		screen.Show();
	}
}
