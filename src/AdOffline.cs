/*
 * Locks the close button for blockCloseButtonTime seconds after SetBlocked, filling closeIcon from
 * 0 to 1 as the timer runs down.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdOffline : MonoBehaviour {
    private float timer;
    public Image closeIcon;
    public float blockCloseButtonTime = 7;
    private bool blocked = false;
	
	// Update is called once per frame
	void Update () {
		if(blocked)
        {
            timer -= Time.deltaTime;
            if(timer <= 0)
            {
                closeIcon.fillAmount = 1;
                blocked = false;
            }
            else
            {
                // With 7 seconds set and 5.25 left, the fill is 0.25.
                closeIcon.fillAmount = (blockCloseButtonTime - timer) / blockCloseButtonTime;
            }
        }
	}

    public void SetBlocked()
    {
        blocked = true;
        timer = blockCloseButtonTime;
    }

    public void ShowAd()
    {

    }

    public void CloseOfflineAd()
    {

    }
}
