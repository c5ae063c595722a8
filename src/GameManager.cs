using UnityEngine;

/// <summary>
/// Runs the fight scene: fade in, "FIGHT", the fight, the finish, and the next scene.
/// </summary>
public class GameManager : MonoBehaviour {
	public static GameManager	g_GameMgr = null;

	public enum SUN
	{
		SUN_READY = 0,		// 페이드 인 대기
		SUN_FIGHT,			// "FIGHT"
		SUN_FIGHT2,			// 싸움
		SUN_FINISH			// 승패 결정
	};

	public readonly int		YOU_WIN = 1;
	public readonly int		YOU_LOSE = 2;

	public GameObject[]		m_pHPBar = new GameObject[2];
	public GameObject[]		m_pKIBar = new GameObject[2];
	public GameObject		m_pSpecialKey;
	public GameObject		m_pMessage;

	public SUN				m_iGameSun;
	private int				m_iResult;
	private bool			m_bFadeIn;
	private float			m_fTime;

	private void Start ()
	{
		if (null == g_GameMgr)
		{
			gameObject.name	= GetType().ToString();
			g_GameMgr = GameObject.Find(gameObject.name).GetComponent<GameManager>();
		}

		for (int i = 0; i < 2; i++)
		{
			m_pHPBar[i].GetComponent<HP_bar>().AddHP(1.0f);
			m_pKIBar[i].GetComponent<KI_bar>().AddKI(-1.0f);
		}
		m_pSpecialKey.SetActive(false);
		m_pMessage.SetActive(false);

		m_iGameSun	= SUN.SUN_READY;
		m_bFadeIn	= true;
		m_fTime		= Time.time;
	}

	// The fighters are held until the screen has faded in.
	public bool CheckFrame()
	{
		return m_iGameSun == SUN.SUN_READY;
	}

	public void InitFinish(int iResult)
	{
		m_iGameSun	= SUN.SUN_FINISH;
		m_iResult	= iResult;
		m_fTime		= Time.time;
		ShowMessage(iResult == YOU_WIN ? "YOU WIN" : "YOU LOSE");
	}

	private void ShowMessage(string szText)
	{
		m_pMessage.SetActive(true);
		m_pMessage.GetComponent<SetString>().SetText(szText);
	}

	private void Update ()
	{
		if (m_bFadeIn && Time.time - m_fTime > 0.1f)
		{
			m_bFadeIn = false;
			FadeBG.FadeOut();
		}

		// 100 marks the faded-in screen, so this runs once.
		if (FadeBG.m_iFadeInOut == 21)
		{
			FadeBG.m_iFadeInOut = 100;
			UserManager.g_UserMgr.SetEtcMove(User.MOVE.OPENING);
			m_iGameSun	= SUN.SUN_FIGHT;
			m_fTime		= Time.time;
			ShowMessage("FIGHT");
		}

		if (m_iGameSun == SUN.SUN_FIGHT && Time.time - m_fTime > 1.5f)
		{
			m_iGameSun = SUN.SUN_FIGHT2;
			m_pMessage.SetActive(false);
		}

		if (m_iGameSun == SUN.SUN_FINISH)
		{
			if (UserManager.g_UserMgr.IsBadak())
				UserManager.g_UserMgr.SetEtcMove(User.MOVE.WINNER);
			if (FadeBG.m_iFadeInOut == 100 && Time.time - m_fTime > 3.0f)
				FadeBG.FadeIn();
		}

		// The ending runs until a tap.
		if (Global.Instance.m_bEndingFlag && FadeBG.m_iFadeInOut == 100 && Input.GetMouseButtonDown(0))
			FadeBG.FadeIn();

		if (FadeBG.m_iFadeInOut == 22)
		{
			FadeBG.m_iFadeInOut = -1;
			if (Global.Instance.m_bEndingFlag || m_iResult != YOU_WIN)
			{
				Application.LoadLevel("title");
			}
			else if (++Global.Instance.m_iStageCount < Global.Instance.m_iStage.Length)
			{
				Global.Instance.m_bSetEnemyFlag = true;
				Application.LoadLevel("select");
			}
			else
			{
				// After the eleventh stage the ending plays.
				Global.Instance.m_bEndingFlag = true;
				Application.LoadLevel("game");
			}
		}
	}
}
