/*
 * Shared base for panels. initUI instantiates the CoinLayer prefab as a child of the panel.
 * updateCoin redraws the total by finding the object tagged CoinLayer, so it only works once that
 * layer exists.
 */
using UnityEngine;

public class BasePanel : MonoBehaviour {

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        
    }

    public void initData() { }

    public void initUI()
    {
        addCoinLayer();
    }

    public void addCoinLayer()
    {
        GameObject prefab = (GameObject)Resources.Load("Prefabs/CoinLayer");
        Instantiate(prefab, transform);
    }

    public void updateCoin()
    {
        GameObject.FindGameObjectWithTag("CoinLayer").GetComponent<CoinLayer>().initData();
    }
}
