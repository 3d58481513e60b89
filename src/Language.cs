/*
 * Opens the language popup on first game start, or from the button whose listener is registered in
 * Awake. Only the button path also sends a custom analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class Language : MonoBehaviour 
{
	#region Global Variables
	public LanguagePopup languagePopup;
	public Button languageButton;

	#endregion

	#region Unity And Custom Methods
	void Awake() 
	{
		languageButton.onClick.AddListener(OnLanguageButtonClicked);
	}
	public void FirstTimeGameStart() 
	{
		languagePopup.ShowView ();
	}
	#endregion

	#region Callbacks

	void OnLanguageButtonClicked()
	{
		languagePopup.ShowView ();
		AnalyticsEvent.Custom(EventName.LANGUAGE);
	}


	#endregion Callbacks
}
