/*
 * Declares a screen type that adds nothing to BaseScreen.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class HighscoresScreen : BaseScreen
{
}
