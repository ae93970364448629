/*
 * Drives one clip entry in a video list: FillDetails loads a thumbnail, run time, title and
 * subtitle data. PlayTheVideo hands off to NowPlayTheVideo, which attaches a fresh AVPro movie
 * component and wires it to the slider and dragger. Update then advances subtitles each frame and
 * scores the clip when it ends. AbortTheVideo tears everything down and marks the clip watched,
 * and PlayerCancels routes through it too. The moviePlaying and movieLoaded flags gate Update, so
 * they are set only after the player is fully wired.
 */
using System.IO;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[System.Serializable]
public class ClipDetail : MonoBehaviour
{
    public Image myThumbnail;

    public Text myText;
    public Text myRunTime;

    public RawImage moviePlayerRawImage;//PC

    public float myClipScore;

    public GameObject moviePlayerObjectPC;
    public AVProWindowsMediaMovie pcMovie;
    public AVProWindowsMediaUGUIComponent pcMovieGUI;

    public int myMovieID;
    public bool moviePlaying;
    public bool movieLoaded;

    public Text[] subtitleText;
    public string[] subtitleArray;
    public int subtitlePosition;
    public bool subtitleDirty;

    public float movieScrub;

    public Slider mySlider;

    public EmotionManager myEmotionManager;
    public HeadMotion myHeadController;
    public NewUIDatabase myDBObject;
    public int myDBIndex;

    public GameObject guiOBJ;//parent group obj for all 
    public Texture loadingTexture;

	private SliderDragger videoDragger;

	// Use this for initialization
	void Start ()
	{
		
	}

   	/// <summary>
   	/// Only raises movieLoaded; Update also needs moviePlaying before it touches the movie.
   	/// </summary>
   	void TextureFlip()
	{
		movieLoaded = true;
	}
		
	void Update () 
	{
		if (moviePlaying == true && movieLoaded == true)
		{
			float tempTime = 0.0F;	

			if (pcMovie.MovieInstance != null)
			{ 
				// A finished clip awards its full score, then zeroes it before aborting so the
				// score cannot be added twice.
				if (pcMovie.MovieInstance.IsFinishedPlaying == true)
				{
					myEmotionManager.AddScore(myClipScore);
					myClipScore = 0;
					AbortTheVideo();//bye bye
				} 
				else 
				{
					tempTime =pcMovie.MovieInstance.PositionSeconds;
					// Whenever the instance reports it is not playing, it is seeked to movieScrub
					// and left paused. The subtitle index restarts at 0 so the scan below can find
					// the right line for that position.
					if (pcMovie.MovieInstance.IsPlaying == false)
					{
						pcMovie.Play();
						pcMovie.MovieInstance.PositionSeconds = movieScrub;
						pcMovie.Pause();
						tempTime = movieScrub;

						//ONE TIME TOP SETUP
						subtitlePosition = 0;
						subtitleDirty = false;
						videoDragger.CheckSpeed();
					}
				
					//find next subtitle time
					while (float.Parse(subtitleArray[subtitlePosition+1], CultureInfo.InvariantCulture)<tempTime)
					{
						subtitlePosition +=2;
					}
					subtitleText[0].text = subtitleArray[subtitlePosition];
				}
			}
		}
	}
	//Fill The Form
	public void FillDetails(Texture2D thumb, string text, int time, int movieID, string subs, int myScore, NewUIDatabase databaseOBJ, int databaseI)
	{
		// Cuts a 320 by 241 region from the texture's bottom-left corner at one pixel per unit, so
		// the thumbnail must be at least that size.
		myThumbnail.overrideSprite = Sprite.Create (thumb, new Rect (0, 0, 320, 241),new Vector2(0.5f, 0.5f),1);
		myThumbnail.gameObject.GetComponent<Button> ().Select ();

		//min/seconds display
		int tempMinutes = (time - time % 60)/60;		
		int tempSeconds = time % 60;
		myRunTime.text = tempMinutes.ToString() + " min " + tempSeconds.ToString() + " sec";

		//subtitles
		subs = subs + "% %9999";
		subtitleArray = subs.Split('%');
		myClipScore = myScore;

		//MOVIE and SCORING
		myMovieID = movieID;
		// Adding 1111 and keeping the first three digits turns ID 5 into 1116 and then "111".
		int tempMovieID = myMovieID + 1111;

		myText.text = "CornerStone - [ClipD" + tempMovieID.ToString().Substring(0,3) + "~A.MPEG]";

		//object data
		myDBIndex = databaseI;
		myDBObject = databaseOBJ;

		// Resets the playback state and hides the player, so a refilled entry never starts inside
		// Update.
		moviePlaying = false;
		movieLoaded = false;

		moviePlayerObjectPC.SetActive (false);
	}
	//===========================================================================
	//Press PLAY
	public  void PlayTheVideo()//Call this - buffer it
	{
		NowPlayTheVideo();

	}
	//---------------------------------------------------------------------------
	public void NowPlayTheVideo()
	{
		guiOBJ.SetActive (false);

		subtitleText[0].gameObject.SetActive(myDBObject.subtitlesEnabled);//enable based on option
		subtitlePosition = 0;

		// Other scripts use this index to reach this clip's database entry and abort it.
		myDBObject.lastMovieWatched = myDBIndex; //global - so that emotions can call a specific dbObject and abortTheVideo
		myEmotionManager.DuckAudio ();

		myHeadController.LeanBack ();

		//PC
		pcMovie = (AVProWindowsMediaMovie)moviePlayerObjectPC.AddComponent(typeof(AVProWindowsMediaMovie));
		pcMovie._folder = Application.streamingAssetsPath + "/";
		pcMovie._filename = "D"+myMovieID+".avi";
		pcMovieGUI.m_movie = pcMovie;
		pcMovie.LoadMovie(true);
		
		VideoSlider tempSlider = mySlider.GetComponent<VideoSlider> ();
		tempSlider.myAVP = pcMovie;

		videoDragger = mySlider.handleRect.gameObject.GetComponent<SliderDragger> ();
		videoDragger.myAVP = pcMovie;

 		moviePlayerObjectPC.SetActive (true);
	
		//ALWAYS LAST 
		moviePlaying = true;
		movieLoaded = true;
	}

	//===========================================================================
	public void PlayerCancels()
	{
		// Cancelling awards half the clip's score, for example 10 becomes 5, and then runs the
		// normal teardown.
		myEmotionManager.AddScore (myClipScore/2);
		AbortTheVideo ();
	}
	//Abort
	public  void AbortTheVideo()
	{
		subtitlePosition = 0;
		subtitleDirty = false;
		subtitleText [0].text = string.Empty;

		//for pc - finish a movie
		guiOBJ.SetActive (false);

		myDBObject.MarkMovieWatched (myDBIndex); 
		myEmotionManager.DuckOut ();
		myHeadController.LeanOut ();

		// Detaches the GUI from the movie before the component is unloaded and destroyed.
		pcMovieGUI.m_movie = null;

		if (pcMovie != null)
		{
			pcMovie.UnloadMovie();
			GameObject.DestroyImmediate(pcMovie);
		}
		moviePlayerObjectPC.SetActive (false);

		movieLoaded = false;
		moviePlaying = false;

	}
}
