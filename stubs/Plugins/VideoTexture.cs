// Stand-in for the Mac VideoTexture plug-in and its PlaneScaler: it decodes nothing. Loading a path gives a
// blank render texture and tells the object's scripts VideoTextureLoaded; the settings are held.
using UnityEngine;

public class VideoTexture : MonoBehaviour
{
	public enum VideoLoopType { None, PlayOnce, LoopSimple, LoopSimpleWithTransition }

	public string[] videoPaths = new string[0];
	public bool IsPaused;
	public float VideoSpeed = 1;
	public VideoLoopType LoopType;
	public float VideoVolume = 1;
	public Texture2D RenderTex;

	void Start()
	{
		if (RenderTex == null && videoPaths.Length > 0 && videoPaths[0] != null) load();
	}

	public void resizeVideoPaths(int size) { System.Array.Resize(ref videoPaths, size); }

	public void load()
	{
		Debug.Log("VideoTexture loading " + videoPaths[0]);
		RenderTex = new Texture2D(1280, 720);
		RenderTex.name = System.IO.Path.GetFileName(videoPaths[0] ?? "");
		gameObject.SendMessage("VideoTextureLoaded");
	}
}

public class PlaneScaler : MonoBehaviour { }
