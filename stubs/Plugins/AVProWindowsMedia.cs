// Stand-in for the AVPro Windows Media plug-in (the PC video player). It decodes nothing: a loaded movie is a
// blank picture whose position runs on the game clock while it plays, up to a fixed length, and can be set.
using UnityEngine;

public class AVProWindowsMedia
{
	/// <summary>
	/// Every stub movie lasts this long; the real plug-in reports the file's own length.
	/// </summary>
	public const float Length = 10f;
	float position;
	float playedFrom;
	bool playing;

	public bool IsPlaying { get { return playing && !IsFinishedPlaying; } }

	public bool IsFinishedPlaying { get { return PositionSeconds >= DurationSeconds; } }

	public float DurationSeconds { get { return Length; } }

	public float PositionSeconds
	{
		get { return Mathf.Min(playing ? position + Time.time - playedFrom : position, Length); }
		set { position = Mathf.Min(Mathf.Max(value, 0), Length); playedFrom = Time.time; }
	}

	internal void Play()
	{
		if (!playing) { playedFrom = Time.time; playing = true; }
	}

	internal void Pause()
	{
		position = PositionSeconds;
		playing = false;
	}
}

public class AVProWindowsMediaMovie : MonoBehaviour
{
	public string _folder;
	public string _filename;
	public AVProWindowsMedia MovieInstance { get; private set; }

	public bool LoadMovie(bool autoPlay)
	{
		MovieInstance = new AVProWindowsMedia();
		Debug.Log("Movie loaded: " + _folder + _filename);
		if (autoPlay) MovieInstance.Play();
		return true;
	}

	public void UnloadMovie() { MovieInstance = null; }

	public void Play() { if (MovieInstance != null) MovieInstance.Play(); }

	public void Pause() { if (MovieInstance != null) MovieInstance.Pause(); }
}

public class AVProWindowsMediaUGUIComponent : MonoBehaviour
{
	public AVProWindowsMediaMovie m_movie;
}
