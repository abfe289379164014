/*
 * Makes a GUITexture act as a pressable button: Start records the texture and original pixel
 * inset, a press shrinks the inset around its centre, and leaving or releasing restores it.
 * Releasing over it also calls JCBridge.LaunchLeaderboards.
 */
using UnityEngine;

[System.Serializable]
public class GameCenterButton : MonoBehaviour
{
    private Texture2D normalTexture;
    private float ConstantPercentage = 5.5f;
    private float height;
    private float width;

    private float ActualHeight;
    private float ActualWidth;
    private float ActualX;
    private float ActualY;

    public void Awake ()
	{
	}
	
    public void Start ()
	{
		normalTexture = (Texture2D)this.guiTexture.texture;
		ActualHeight = this.guiTexture.pixelInset.height;
		ActualWidth = this.guiTexture.pixelInset.width;
		// The shrink step is 5.5% of each original dimension, e.g. a 200-pixel-wide inset gives a
		// width step of 11.
		height = this.guiTexture.pixelInset.height*ConstantPercentage/100;
		width = this.guiTexture.pixelInset.width*ConstantPercentage/100;
		ActualX = this.guiTexture.pixelInset.x;
		ActualY = this.guiTexture.pixelInset.y;
	}


    public void OnMouseExit ()
	{
	this.guiTexture.texture = normalTexture;
	
		Rect inset = this.guiTexture.pixelInset;
		inset.height = ActualHeight;
		inset.width = ActualWidth;
		inset.x = ActualX;
		inset.y = ActualY;
		this.guiTexture.pixelInset = inset;
	}

    public void OnMouseDown ()
	{
		Rect inset = this.guiTexture.pixelInset;
		inset.height -= height;
		inset.width -= width;
		// Offsetting by half the lost size keeps the smaller rect centred: going from 200 to 189
		// wide moves x right by 5.5.
		inset.x = ActualX + (ActualWidth - inset.width)/2;
		inset.y = ActualY + (ActualHeight - inset.height)/2;
		this.guiTexture.pixelInset = inset;
	}

    public void OnMouseUpAsButton ()
	{
		this.guiTexture.texture = normalTexture;
		
		Rect inset = this.guiTexture.pixelInset;
		inset.height = ActualHeight;
		inset.width = ActualWidth;
		inset.x = ActualX;
		inset.y = ActualY;
		this.guiTexture.pixelInset = inset;

		JCBridge.LaunchLeaderboards();
	}
}
