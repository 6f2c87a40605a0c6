using UnityEngine;

/// <summary>
/// Base of the main-menu screens. A screen is shown by activating its object, hidden by
/// deactivating it; ScreenManager switches between them.
/// </summary>
public class BaseScreen : MonoBehaviour {

	public virtual void Awake()
	{
	}

	/// <summary>
	/// Called by Show after the screen's object is active, to fill the screen's UI.
	/// </summary>
	protected virtual void OnShow()
	{
	}

	public void Show()
	{
		gameObject.SetActive(true);
		OnShow();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public virtual void MoveToNextScreen()
	{
	}

	public virtual void MoveToPreviousScreen()
	{
	}
}
