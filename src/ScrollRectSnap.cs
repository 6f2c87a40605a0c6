using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds only empty hooks; FindNearest always returns 0.
/// </summary>
public class ScrollRectSnap : MonoBehaviour {
	Vector2 itenSize;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void DragEnd()
	{
	}

	public void OnDrag()
	{
		
	}

	int FindNearest()
	{
		return 0;
	}
}
