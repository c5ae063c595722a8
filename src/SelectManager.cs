/*
 * Sets up the defeated-opponent markers on the select screen. It hides every m_pLoserFace entry,
 * shows m_pFourKingBg once m_iStageCount reaches 7, then re-shows the face for each cleared stage.
 */
using UnityEngine;

public class SelectManager : MonoBehaviour {
	
	public GameObject m_pFourKingBg;
	public GameObject[] m_pLoserFace = new GameObject[12];
	
	void Start () {
		
		for(int i=0;i<m_pLoserFace.Length;i++)
		{
			m_pLoserFace[i].SetActive(false);
		}
		
		if(Global.Instance.m_iStageCount >= 7)
		{
			m_pFourKingBg.SetActive(true);
		}else{
			m_pFourKingBg.SetActive(false);
		}
		
		if(Global.Instance.m_iStageCount > 0)
		{
			for(int i=0;i<Global.Instance.m_iStageCount;i++)
			{
				m_pLoserFace[Global.Instance.m_iStage[i]].SetActive(true);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
