/*
 * Keeps the player without status until clicked, then enables enemy spawning, activates the player
 * and removes itself after 0.2 seconds.
 */
using UnityEngine;

[System.Serializable]
public class InstructionScreen : MonoBehaviour
{
    public void Start()
    {
			GamePlay.playerStatus = PlayerStatus.noStatus;
	}

    public void Update()
    {
				
	}

    public void OnMouseDown ()
	{
		EnemyManager.spawnEnemyFlag=1;
		GamePlay.playerStatus = PlayerStatus.actived;
		guiTexture.enabled = false ;
		Destroy (gameObject,0.2f);
	}
}
