/*
 * Wires the button so each click logs a more-games analytics event, then opens the link set in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class MoreGames : MonoBehaviour
{
    public string link;
    public Button moreGame;

    private void Awake()
    {
        moreGame.onClick.AddListener(OnMoreGameButtonClicked);
    }

    private void OnMoreGameButtonClicked()
    {
        AnalyticsEvent.Custom(EventName.MORE_GAMES);
        Application.OpenURL(link);
    }
}
