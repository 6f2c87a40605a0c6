using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Info for properties panel.
/// </summary>
[System.Serializable]
public class CarPropertieWidget
{
    /// <summary>
    /// Serializable so that these three references can be set in the Inspector when a component
    /// holds this class as a field.
    /// </summary>
    public Text Value;
    public RectTransform CurrentProgressLine;
    public RectTransform BackgroungLine;
}
