using UnityEngine;
using UnityEngine.UI;

public class ToastPanel : BasePanel {

	// Use this for initialization
	void Start () {
        // Removes itself one second after Start, so setMessage must be called right after
        // instantiation.
        Invoke("removeSelf", 1f);   
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void setMessage(string message){
        transform.Find("bg").Find("Text").GetComponent<Text>().text = message;
    }

    public void removeSelf(){
        GameObject.Destroy(gameObject);
    }
}
