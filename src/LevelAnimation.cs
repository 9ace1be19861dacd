/*
 * Slides menu elements into place on start with iTween. Each known name moves on one axis to its
 * own target over 3 seconds with no delay, and other objects stay put.
 */
using UnityEngine;

public class LevelAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(gameObject.name == "Levels")
		{
			iTween.MoveTo (gameObject, iTween.Hash("y", 0.7f, "time", 3, "delay", 0, "onupdate", "myUpdateFunction"));
		}
		if(gameObject.name == "BackButton")
		{
			iTween.MoveTo (gameObject, iTween.Hash("x", -1.2f, "time", 3, "delay", 0, "onupdate", "myUpdateFunction"));
		}
		if(gameObject.name == "StartButton")
		{
            iTween.MoveTo(gameObject, iTween.Hash("x", 1.2f, "time", 3, "delay", 0, "onupdate", "myUpdateFunction"));
        }
        if (gameObject.name == "Panel")
        {
            iTween.MoveTo(gameObject, iTween.Hash("y", 0.07f, "time", 3, "delay", 0f, "onupdate", "myUpdateFunction"));
        }
        
    }
}
