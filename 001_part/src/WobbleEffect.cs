/*
 * Makes an object wobble forever by tweening its scale back and forth around the scale it had at
 * Start.
 */
using UnityEngine;

[System.Serializable]
public class WobbleEffect : MonoBehaviour
{
	public float  dur ;
	public float  wobbleAmount ;
	private Vector3  ownScale ;
    public void Awake()
    {
        // These override any inspector values: each half-cycle lasts 0.5 seconds and shifts scale
        // by 0.01 per axis.
        dur = 0.5f ;
        wobbleAmount = 0.01f ;
    }

    public void Start()
    {
        ownScale = transform.localScale ;
        scaleOut() ;
	}

public void scaleIn(){
	// From (1,1,1), the two tweens alternate between (1.01,0.99,1.01) and (0.99,1.01,0.99), and
	// each calls the other on completion.
	iTween.ScaleTo(gameObject, iTween.Hash( "scale",  ownScale + new Vector3 ( wobbleAmount , - wobbleAmount , wobbleAmount ) , "time" , dur, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "scaleOut", "oncompletetarget", gameObject ));
}

public void scaleOut(){
	iTween.ScaleTo(gameObject, iTween.Hash( "scale",  ownScale + new Vector3 ( - wobbleAmount , wobbleAmount , - wobbleAmount ) , "time", dur, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "scaleIn", "oncompletetarget", gameObject ));
}
}
