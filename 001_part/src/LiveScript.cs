/*
 * Keeps one persistent instance across scene loads: the first copy survives through
 * DontDestroyOnLoad, and later copies destroy themselves.
 */
using UnityEngine;

[System.Serializable]
public class LiveScript : MonoBehaviour
{
	[System.NonSerialized]
	public static bool isCreated;
	
	public void Awake ()
	{
		print(isCreated);
		if (isCreated) {
			Destroy (gameObject);
		} else {
			DontDestroyOnLoad (gameObject);
			isCreated = true;
		}
	}

    public void Update()
    {
	
	}
}
