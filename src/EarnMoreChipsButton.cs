/*
 * Shows and hides a reward-ad button by setting its UISprite alpha, and starts a reward video when
 * it is clicked. The AdManager is told which player is watching before the video starts.
 */
using UnityEngine;

public class EarnMoreChipsButton : MonoBehaviour
{
    public static EarnMoreChipsButton instance;

    private UISprite theSprite;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        theSprite = GetComponent<UISprite>();
        DisableSprite();
        AdManager.Instance.hasRewardVideo();
    }

    private void OnClick()
    {
        if (AdManager.Instance.isAdShowing()) return;

        // Treats a faded sprite as hidden: a click is ignored unless EnableSprite has set alpha to
        // 1 and the control buttons are showing.
        if (theSprite.alpha < 0.9f) return;
        if (!ControlButtons.instance.gameObject.activeSelf) return;
        AdManager.Instance.playerWatchingReward = GameMaster.instance.GetActivePlayer();
        AdManager.Instance.ShowRewardVideo();
    }

    public void EnableSprite()
    {
        // The button stays hidden while no reward video is available.
        if (!AdManager.Instance.hasRewardVideo())
        {
            return;
        }
        theSprite.alpha = 1f;
    }

    public void DisableSprite()
    {
        theSprite.alpha = 0f;
    }
}
