/*
 * Start screen. The play button opens the tutorial screen, and Start clears the event-play flag
 * and asks AMenu for a banner. OnGUI draws a contact label and, once a streamed icon has loaded, a
 * button that opens AMenu's more-games view, while Escape asks AMenu to show its exit prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstScreen : MonoBehaviour
{
    public Button playButton;
    public RectTransform ScreenContainer;

    private void Start()
    {
        playButton.onClick.AddListener(StartGame);
        GameManager.Instance.isEventPlayActive = false;
		AMenu.mInstance.showBanner (1, 0);
    }

    public static void StartGame()
    {
		TutorialScreen.from = 1;
        UIScreenController.Instance.OpenTutorialScreen();
    }
	/// <summary>
	/// Starts loading the icon from StreamingAssets when the class is first used; OnGUI polls
	/// isDone and caches the texture once.
	/// </summary>
	public static WWW BtnMoreGame2Www = new WWW(Application.streamingAssetsPath+ "/icon_more_game2.png");
	public static Texture2D BtnMoreGame2Texture;
    void OnGUI()
    {

        GUIStyle labelStyle = new GUIStyle();
        labelStyle.fontSize = 30;
		labelStyle.normal.textColor = Color.white;
		GUI.Label(new Rect(30, 5, 200, 30), "客服邮箱：support@studio.example",labelStyle);  
		if (BtnMoreGame2Www.isDone) {
			if (BtnMoreGame2Texture == null) {
				BtnMoreGame2Texture = BtnMoreGame2Www.texture;
			}

			GUI.color = Color.white;
			float x = 0.9f * Screen.width ;
			float y = 0.5f * Screen.height ;
			float sizex = 0.06f * Screen.width;
			if (GUI.Button (new Rect (x, y, sizex, sizex), BtnMoreGame2Texture, AMenu.Bg3DMsy)) {
				AMenu.mInstance.showMoreGame2 ();
			}
		}
    }

	public void Update(){ 
		if( Input.GetKeyDown (KeyCode.Escape) ){
			AMenu.mInstance.showExit();
			}
	}
}
