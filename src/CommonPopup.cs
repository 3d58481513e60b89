/*
 * A popup that ShowView opens and any of its three buttons closes, each by deactivating the
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonPopup : MonoBehaviour 
{
    public Button overlayCloseButton;
    public Button closeButton;
    public Button okButton;
    
    public CommonPopup()
    {
    }
    
    void Awake()
    {
        // Listeners are added once in Awake, so the overlay, close and OK buttons all close the
        // popup in the same way.
        overlayCloseButton.onClick.AddListener(OnCloseButtonClicked);
        closeButton.onClick.AddListener(OnCloseButtonClicked);
        okButton.onClick.AddListener(OnOkButtonClicked);
    }
    
    public void ShowView()
    {
        Show();
    }
    
    void OnCloseButtonClicked()
    {
        Hide();
    }
    
    void OnOkButtonClicked()
    {
        Hide();
    }
    
    void Show()
    {
        gameObject.SetActive(true);
    }
    
    void Hide()
    {
        gameObject.SetActive(false);
    }
}
