/*
 * Shows one of four faces by swapping this object's Image sprite for one loaded from the npc
 * folder in Resources; Start shows the idle face, and other scripts call the public methods to
 * change it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NPC : MonoBehaviour {

    // Use this for initialization
    void Start () {
        npcIdle();
    }

    public void npcIdle()
    {
        setFace("idle");
    }

    public void npcRight()
    {
        setFace("right");
    }

    public void npcWrong()
    {
        setFace("wrong");
    }

    public void npcThinking()
    {
        setFace("thinking");
    }

    void setFace(string face)
    {
        GetComponent<Image>().sprite = (Sprite)Resources.Load("npc/" + face, typeof(Sprite));
    }
}
