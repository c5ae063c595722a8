/*
 * Shows the opponent's animation on the character select screen. SetUser stores the chosen index
 * in Global.Instance.m_iSelectChar2 and loads the matching animation into m_pSelect. Update
 * advances and draws that animation every frame at a fixed spot. Start publishes the component as
 * g_SelectEnemy so SelectUser can call SetUser on it.
 */
using UnityEngine;

public class SelectEnemy : MonoBehaviour {
	public static SelectEnemy g_SelectEnemy = null;
	
	private AniMgr m_pSelect = new AniMgr();

	public void SetUser(int ichar)
	{
		Global.Instance.m_iSelectChar2 = ichar;
		// Indexes 0 to 11 each load one animation. Any other value still sets m_iSelectChar2 but
		// keeps the animation already loaded.
		if(ichar == 0)
		{
			m_pSelect.AniLoad("billy","billy" );
		}
		
		if(ichar == 1)
		{
			m_pSelect.AniLoad("devil","devil" );
		}
		
		if(ichar == 2)
		{
			m_pSelect.AniLoad("ninja","ninja" );
		}
		
		if(ichar == 3)
		{
			m_pSelect.AniLoad("gae","gae" );
		}
		
		if(ichar == 4)
		{
			m_pSelect.AniLoad("bae","bae" );
		}
		
		if(ichar == 5)
		{
			m_pSelect.AniLoad("toki","toki" );
		}
		
		if(ichar == 6)
		{
			m_pSelect.AniLoad("moai","moai" );
		}
		
		if(ichar == 7)
		{
			m_pSelect.AniLoad("roboto","roboto" );
		}
		
		if(ichar == 8)
		{
			m_pSelect.AniLoad("iyori","iyori" );
		}
		
		if(ichar == 9)
		{
			m_pSelect.AniLoad("supergario","supergario" );
		}
		
		if(ichar == 10)
		{
			m_pSelect.AniLoad("brlee","brlee" );
		}
		
		if(ichar == 11)
		{
			m_pSelect.AniLoad("garius","garius" );
		}
		
	}

	void Start () {
		if(null == g_SelectEnemy)
		{
			gameObject.name	= GetType().ToString();
			g_SelectEnemy = GameObject.Find (gameObject.name).GetComponent<SelectEnemy>();	
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		m_pSelect._Ani(0);
		
		m_pSelect.DrawOriginal(145.2787f,-99.11365f,2,renderer.material,transform);
		
	}
}
