/*
 * Dialog that offers coins for watching an ad. Close only removes it. Confirm grants 10 coins
 * through the CoinLayer and shows an interstitial when GameData reports a cached ad, or shows a
 * toast when none is cached. Either way the dialog then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;


public class AdPanel : MonoBehaviour {
    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        
    }

    public void close()
    {
        Sound.Instance.PlayEffect("click");
        GameObject.Destroy(gameObject);
    }

    public void sure()
    {
        Sound.Instance.PlayEffect("click");
        if(GameData.Instance.getAdCache()){
            GameObject.FindGameObjectWithTag("CoinLayer").GetComponent<CoinLayer>().updateCoinWithSound(10);
             GameData.Instance.showInterstitial("2");

        }else{
            PanelUtil.showToast("广告加载失败");
        }
      
        GameObject.Destroy(gameObject);
    }
}
