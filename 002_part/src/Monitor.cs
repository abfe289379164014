/*
 * Keeps one persistent scene object that drives the interface from two static codes, alertStatus
 * and gameStatus, which Update turns into the panels shown each frame. Awake keeps the first
 * instance across scene loads and fills the purchase tables. Start hides the menus and slides the
 * two door frames open. closeDoor and openDoor tween those frames with iTween, and delegateObject
 * gives static callers the live instance.
 */
using UnityEngine;

public class Monitor : MonoBehaviour {
	
	public static bool isCreated = false;
	void Awake()
	{
		// A second copy, such as one created when the scene holding this object loads again,
		// destroys itself so only the first survives; nothing here sets isCreated back to false.
		if ( isCreated ) {
			Destroy( gameObject );
			return;
		}
		DontDestroyOnLoad( gameObject );
		isCreated = true;
		
		Application.targetFrameRate=60;
		
		// Entries 1 to 5 pair a gem count with a price, so pack 3 gives 12 gems for 2.99; index 0
		// and 6 to 9 stay 0.
		inAppGemsGiven=new int[10];
    	inAppGemsGiven[1]=6;
    	inAppGemsGiven[2]=8;
    	inAppGemsGiven[3]=12;
    	inAppGemsGiven[4]=18;
    	inAppGemsGiven[5]=25;
		
		inAppGemsPrice=new float[10];
    	inAppGemsPrice[1]=0.99f;
    	inAppGemsPrice[2]=1.99f;
    	inAppGemsPrice[3]=2.99f;
    	inAppGemsPrice[4]=3.99f;
    	inAppGemsPrice[5]=9.99f;
		
		// Read in Awake because Start then stores 0 under the same key, so the saved count is
		// taken once and cleared.
		availableKeys=PlayerPrefs.GetInt("remainingLives");
		delegateObject=this;
	}
	
	public static int alertStatus;
	public static int gameStatus;
	
	public static string responseHeading;
	public static string responseDescription;
	public static string enemiesLabel;
	public static string finalLabel;
	
	public Transform loadingBg;
	public Transform blackBg;
	public Transform responseAlert;
	public Transform responseAlert222;
	public Transform responseAlert333;
	
	public Transform gameplayInterface;
	public Transform pauseMenu;
	public Transform gameWinMenu;
	public Transform gameLooseMenu;
	public Transform wrongWay;
	
	public static int prevTimeTaken;
	public static int timeTaken;
	

	public static int lapCount;
	public static int requiredKeys;
	public static int availableKeys;

	private Vector3 alertNewScale;
	
	// Use this for initialization
	void Start ()
	{
		PlayerPrefs.SetInt("remainingLives", 0);
		alertStatus=0;
		gameStatus=0;
		gameplayInterface.active=false;
		pauseMenu.active=false;
		gameWinMenu.active=false;
		gameLooseMenu.active=false;
		wrongWay.active=false;
		// The alert's starting scale, reapplied whenever one of the three alerts is shown.
		alertNewScale = responseAlert.localScale;
		// Defaults to 1 lap when no count was saved.
		lapCount=PlayerPrefs.GetInt("lapCount", 1);
		
		openDoor();
		
	}
	
	public static bool backCam;
	
	// Update is called once per frame
	void Update ()
	{
		// Even codes 2, 4 and 6 show one alert and move on to the next odd code, so its scale is
		// reset on one frame only. Odd codes 3, 5 and 7, and any other value, leave the panels as
		// they are.
		if(alertStatus==0)
		{
			blackBg.active=false;
			responseAlert.active=false;
			responseAlert222.active=false;
			responseAlert333.active=false;
			loadingBg.active=false;
		}
		if(alertStatus==1)
		{
			blackBg.active=false;
			responseAlert.active=false;
			responseAlert222.active=false;
			responseAlert333.active=false;
			loadingBg.active=true;
		}
		if(alertStatus==2)
		{
			loadingBg.active=false;
			blackBg.active=true;
			responseAlert.active=true;
			responseAlert222.active=false;
			responseAlert333.active=false;
			responseAlert.localScale=alertNewScale;
			alertStatus=3;
		}
		if(alertStatus==4)
		{
			loadingBg.active=false;
			blackBg.active=true;
			responseAlert.active=false;
			responseAlert333.active=false;
			responseAlert222.active=true;
			responseAlert222.localScale=alertNewScale;
			alertStatus=5;
		}
		if(alertStatus==6)
		{
			loadingBg.active=false;
			blackBg.active=true;
			responseAlert.active=false;
			responseAlert222.active=false;
			responseAlert333.active=true;
			responseAlert333.localScale=alertNewScale;
			alertStatus=7;
		}
		// Codes 1 to 3 show the gameplay interface, 10 the pause menu, 21 win and 23 lose; any
		// other value leaves the panels unchanged.
		if(gameStatus==0)
		{
			gameplayInterface.active=false;
			pauseMenu.active=false;
			gameWinMenu.active=false;
			gameLooseMenu.active=false;
		}
		if(gameStatus>=1&&gameStatus<=3)
		{
			gameplayInterface.active=true;
			pauseMenu.active=false;
			gameWinMenu.active=false;
			gameLooseMenu.active=false;
		}
		if(gameStatus==10)
		{
			gameplayInterface.active=false;
			pauseMenu.active=true;
			gameWinMenu.active=false;
			gameLooseMenu.active=false;
		}
		if(gameStatus==21)
		{
			gameplayInterface.active=false;
			pauseMenu.active=false;
			gameWinMenu.active=true;
			gameLooseMenu.active=false;
		}
		if(gameStatus==23)
		{
			gameplayInterface.active=false;
			pauseMenu.active=false;
			gameWinMenu.active=false;
			gameLooseMenu.active=true;
		}
	}
	
	/// <summary>
	/// Applies the loading state at once instead of waiting for the next Update, and does nothing
	/// unless alertStatus is already 1.
	/// </summary>
	public void activateLoading()
	{
		if(alertStatus==1)
		{
			blackBg.active=false;
			responseAlert.active=false;
			responseAlert222.active=false;
			responseAlert333.active=false;
			loadingBg.active=true;
		}
	}
	
	public bool isFrameHorizontal=true;
	public void afterClose()
	{
	}
	
	public void closeDoor()
	{
		iTween.Stop(leftFrame.gameObject);
		// Both frames move to the screen centre in half a second, for example (400, 240, 0) on an
		// 800 by 480 screen; calling Stop first cancels a tween still running on the frame.
		iTween.MoveTo(leftFrame.gameObject, iTween.Hash("position", new Vector3(Screen.width/2f, Screen.height/2f, 0), "time", 0.5f, "easetype", iTween.EaseType.easeInSine));
		iTween.Stop(rightFrame.gameObject);
		// Only the right frame's tween reports completion, calling afterClose on this object.
		iTween.MoveTo(rightFrame.gameObject, iTween.Hash("position", new Vector3(Screen.width/2f, Screen.height/2f, 0), "time", 0.5f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "afterClose", "oncompletetarget", gameObject));
	}
	
	public void openDoor()
	{
		if(isFrameHorizontal)
		{
			iTween.Stop(leftFrame.gameObject);
			// Horizontal layout: the frames slide one screen width left and right of this object's
			// position.
			iTween.MoveTo(leftFrame.gameObject, iTween.Hash("position", new Vector3(transform.position.x-Screen.width, transform.position.y, transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInSine));
			iTween.Stop(rightFrame.gameObject);
			iTween.MoveTo(rightFrame.gameObject, iTween.Hash("position", new Vector3(transform.position.x+Screen.width, transform.position.y, transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInSine));
		}
		else
		{
			// Vertical layout: the left frame goes one screen height up and the right frame one
			// screen height down.
			iTween.Stop(leftFrame.gameObject);
			iTween.MoveTo(leftFrame.gameObject, iTween.Hash("position", new Vector3(transform.position.x, transform.position.y+Screen.height, transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInSine));
			iTween.Stop(rightFrame.gameObject);
			iTween.MoveTo(rightFrame.gameObject, iTween.Hash("position", new Vector3(transform.position.x, transform.position.y-Screen.height, transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInSine));
		}
	}
	
	public Transform leftFrame;
	public Transform rightFrame;
	
	/// <summary>
	/// Set in Awake to the surviving instance, so static code can reach its panels and door
	/// methods.
	/// </summary>
	public static Monitor delegateObject;
	
	// in-app values
	public static int[] inAppGemsGiven;
	public static float[] inAppGemsPrice;
}
