/*
 * Drives the player side of the select screen. A first click on a character previews it, and a
 * second click on the same one locks the choice and calls SetRandomEnemy. Update waits
 * m_fAppearDelay seconds, then reveals the next opponent through SelectEnemy. It waits 2 more
 * seconds before fading, and loads the vs scene when FadeBG.m_iFadeInOut reaches 22. If
 * m_bSetEnemyFlag is already set, Start skips picking and replays the reveal for the stored
 * character.
 */
using UnityEngine;

public class SelectUser : MonoBehaviour {
	
	public static SelectUser g_SelectUser = null;
	
	
	private AniMgr m_pSelect = new AniMgr();
	public int m_iSelectChar = -1;
	
	public bool m_bSelectComplete = false;
	public bool m_bSelectComplete2 = false;
	private float m_fSelectEnemyTime = 0;
	
	public bool m_bAllSelectComplete = false;
	private float m_fAppearDelay = 0;
	
	public void SetUser(string szName,int ichar)
	{
		
		// Clicks do nothing while the enemy flag is set or once the choice is locked.
		if(Global.Instance.m_bSetEnemyFlag)
			return;
		
		if(m_bSelectComplete)
			return;
		

		
		if(m_iSelectChar != ichar)
		{
			Global.Instance.m_iSelectChar1 = ichar;
			m_pSelect.AniLoad(szName,szName);
			Sound.Instance.PlaySound ("select_char");
			m_iSelectChar = ichar;
		}else if(m_iSelectChar == ichar)
		{
			Global.Instance.m_iSelectChar1 = ichar;
			Sound.Instance.PlaySound ("select_complete");
			m_bSelectComplete = true;
			Global.Instance.SetRandomEnemy();
			m_bSelectComplete2 = true;
			m_fSelectEnemyTime = Time.time;
			m_bAllSelectComplete = false;
		}
	}
	
	
	void Start () {
		m_bAllSelectComplete = false;
		m_bSelectComplete2 = false;
		m_bSelectComplete = false;
		m_iSelectChar = 0;
		
		if(null == g_SelectUser)
		{
			gameObject.name	= GetType().ToString();
			g_SelectUser = GameObject.Find (gameObject.name).GetComponent<SelectUser>();	
		}
		
		m_fAppearDelay = 1.0f;
		
		if(Global.Instance.m_bSetEnemyFlag)
		{
			m_fAppearDelay = 2.5f;
			m_bSelectComplete2 = true;
			m_fSelectEnemyTime = Time.time;
			m_bAllSelectComplete = false;
			m_pSelect.AniLoad(Global.Instance.GetSprChar(Global.Instance.m_iSelectChar1),Global.Instance.GetSprChar(Global.Instance.m_iSelectChar1));
		}else{
			m_pSelect.AniLoad("billy","billy" );
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		
		if(m_bSelectComplete2)
		{
			if(Time.time - m_fSelectEnemyTime > m_fAppearDelay)
			{
				m_fSelectEnemyTime = Time.time;
				m_bSelectComplete2 = false;
				m_bAllSelectComplete = true;
				Sound.Instance.PlaySound ("select_complete");
				
				// The opponent is m_iStage at index m_iStageCount, so m_iStage needs an entry just
				// past the cleared stages.
				SelectEnemy.g_SelectEnemy.SetUser(Global.Instance.m_iStage[Global.Instance.m_iStageCount]);
			}
		}
		
		if(m_bAllSelectComplete)
		{
			if(Time.time - m_fSelectEnemyTime > 2.0f)
			{
				m_bAllSelectComplete = false;
				FadeBG.FadeIn ();
				
			}
		}
		
		// Resetting to -1 makes the scene load run only once.
		if(FadeBG.m_iFadeInOut == 22)
		{
			FadeBG.m_iFadeInOut = -1;
			Bgm.Instance.StopBgm ();
			Application.LoadLevel ("vs");
		}
		
		m_pSelect._Ani(0);
		
		m_pSelect.DrawOriginal(-145.2787f,-99.11365f,1,renderer.material,transform);
		
	}
}
