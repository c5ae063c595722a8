using UnityEngine;

public class selectproc : MonoBehaviour {

	private bool bFadeIn = true;
	private float fTime = 0;
	// Use this for initialization
	void Start () {
		bFadeIn = true;
		fTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// Runs once, just over 0.1 s after Start: FadeOut, then select music.
		if(Time.time - fTime > 0.1f)
		{
			if(bFadeIn)
			{
				bFadeIn = false;
				FadeBG.FadeOut();
				Bgm.Instance.PlayBgm("select");
			}
		}
	}
}
