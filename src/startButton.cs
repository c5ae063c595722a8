/*
 * On click, clears the enemy and ending flags and starts FadeBG.FadeIn.
 */
using UnityEngine;

public class startButton : MonoBehaviour {
	
	void OnClick() {
		
		Global.Instance.m_bSetEnemyFlag= false;
		Global.Instance.m_bEndingFlag = false;
		FadeBG.FadeIn();
	}
}
