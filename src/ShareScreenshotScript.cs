/*
 * Captures the screen into a texture through the VoxelBusters utility coroutine and shows it in a
 * preview panel. The share button sends that texture and shareText through the native share sheet.
 * The component keeps the latest capture in texture and destroys the previous one on each new
 * capture; before any capture texture is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareScreenshotScript : MonoBehaviour
{

    public string shareText;
    public Button closeButton;
    public Button shareButton;
    public GameObject panelObject;
    public RawImage shareImage;
    private Texture2D texture;

    void Awake()
    {
        closeButton.onClick.AddListener(OnCloseButtonClicked);
        shareButton.onClick.AddListener(OnShareButtonClicked);
    }

    public void TakeScreenShot()
    {
        StartCoroutine(VoxelBusters.Utility.TextureExtensions.TakeScreenshot((_texture) =>
        {
            // Destroys the previous capture so repeated screenshots do not keep old textures in
            // memory.
            Destroy(texture);
            texture = _texture;
            shareImage.texture = _texture;
            Show();
            Debug.Log("Screen Shot captured");
        }));
    }

    public void OnCloseButtonClicked()
    {
        Hide();
    }

    public void OnShareButtonClicked()
    {
        CustomShareScreenShotUsingShareSheet();
    }

    private void CustomShareScreenShotUsingShareSheet()
    {
        VoxelBusters.NativePlugins.ShareSheet _shareSheet = new VoxelBusters.NativePlugins.ShareSheet();
        _shareSheet.Text = shareText;
        _shareSheet.AttachImage(texture);

        // Anchors the share popover at the last touch point before the sheet opens.
        VoxelBusters.NativePlugins.NPBinding.UI.SetPopoverPointAtLastTouchPosition();
        VoxelBusters.NativePlugins.NPBinding.Sharing.ShowView(_shareSheet, FinishedSharing);
    }

    /// <summary>
    /// The share result is not used.
    /// </summary>
    private void FinishedSharing(VoxelBusters.NativePlugins.eShareResult _result)
    {

    }

    public void Show()
    {
        panelObject.SetActive(true);
    }

    public void Hide()
    {
        panelObject.SetActive(false);
    }
}
