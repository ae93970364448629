/*
 * Plays the credits movie: enabling the object hides both canvases, loads the credits video from
 * StreamingAssets and reports the game-ending achievement. Each frame Update checks whether the
 * movie has finished. When it has, Update clears scrolling so the check stops and tells the fader
 * to fade out. scrolling starts true in the constructor, and once cleared nothing shown sets it
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


[System.Serializable]
public class CreditsScroll : MonoBehaviour
{
	private RectTransform scrollR;

	public Canvas introCanvas;
	public Canvas gameCanvas;

	public float speed;
	public CreditsFade myFader;
	public int maxY;

	public RawImage movieIMG;
	public Texture2D loadingTexture;//black 
	private bool videoLoaded;

	public NewUIDatabase myDB; //steam

	public GameObject moviePlayerObjectPC;
	public AVProWindowsMediaMovie pcMovie;
	public AVProWindowsMediaUGUIComponent pcMovieGUI;

	public bool scrolling;

	// Use this for initialization
	public CreditsScroll () 
	{
		scrolling = true;
	}
	void Start () 
	{
		scrollR =  GetComponent<RectTransform> ();

	}

	public void OnEnable()
	{
		introCanvas.gameObject.SetActive (false);
		gameCanvas.gameObject.SetActive (false);

		StartMovie ();
		myDB.DoSteamAchievement ("Achievement_GameEnding");
	}
	public void StartMovie()
	{
		//PC movie
		pcMovie = (AVProWindowsMediaMovie)moviePlayerObjectPC.AddComponent(typeof(AVProWindowsMediaMovie));
		pcMovie._folder = Application.streamingAssetsPath + "/";
		pcMovie._filename = "Baked_Credits.avi";
		pcMovieGUI.m_movie = pcMovie;
		pcMovie.LoadMovie(true);

		moviePlayerObjectPC.SetActive (true);

		videoLoaded = true;
	}
	public void TextureFlip() 
	{
	}

	// Update is called once per frame
	public void Update () 
	{
		// videoLoaded is raised only after StartMovie has created and loaded the movie.
		if (pcMovie.MovieInstance != null &&videoLoaded == true && scrolling == true)
		{ 
			//end movie and change intro movie
			if (pcMovie.MovieInstance.IsFinishedPlaying == true)
			{
				scrolling=false;
				myFader.KillMe();
			} 
		}

	}
}
