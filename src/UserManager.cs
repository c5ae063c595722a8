/*
 * Spawns the two fighters, keeps them in UserList and routes queries and commands by each User's
 * m_iUserIndex. Start clears the list when a TCP connection is up, otherwise it spawns the
 * single-play pair. Each physics step drives the local user, from AI in the ending flow or from
 * keys during SUN_FIGHT2. It then turns every pair to face each other, runs AI for the others when
 * offline, and runs collision checks.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserManager : MonoBehaviour
{
	public GameObject[] 	m_pChar;
	
	private List<GameObject> UserList = new List<GameObject>();
	
	public static UserManager g_UserMgr = null;
	
	/// <summary>
	/// Always clones m_pChar[0] at the fixed depth 306.9212; the character type only reaches
	/// InitUser. Team 0 faces right, and any other team faces left.
	/// </summary>
	private void AddUser(float x, float y, int iUserIndex, int iCharType, int iTeam)
	{
		GameObject pGameObject = (GameObject)Instantiate(m_pChar[0], new Vector3(x, y, 306.9212f), Quaternion.identity);

		pGameObject.transform.Rotate(new Vector3(90, 180, 0));
		pGameObject.GetComponent<User>().m_fX = x;
		pGameObject.GetComponent<User>().m_fY = y;
		pGameObject.GetComponent<User>().InitUser(iUserIndex, iTeam, iCharType);
		
		if (iTeam == 0)
			pGameObject.GetComponent<User>().SetDir(User.DIR.DIR_RIGHT);
		else
			pGameObject.GetComponent<User>().SetDir(User.DIR.DIR_LEFT);
		
		UserList.Add(pGameObject);
	}
	
	private void Start ()
	{
		// Only the first Start fills the static reference, by searching the scene for an object
		// named UserManager.
		if (null == g_UserMgr)
			g_UserMgr = GameObject.Find("UserManager").GetComponent<UserManager>();
		
		if (TCP.Instance.m_bConnect)
			Release();
		else
			SetSinglePlayCharacter();
	}
	public void SetSinglePlayCharacter()
	{
		Release();
		
		if (Global.Instance.m_bEndingFlag)
		{
			// Both slots take Global.Instance.random(12) while the ending flag is set, otherwise
			// the two selected characters. Slot 0 goes left at x -112 and slot 1 right at 112,
			// both at y -60.
			AddUser(-112, -60, 0, Global.Instance.random(12),			0);
			AddUser(112, -60, 1, Global.Instance.random(12),				1);
		}
		else
		{
			AddUser(-112, -60, 0, Global.Instance.m_iSelectChar1, 		0);
			AddUser(112, -60, 1, Global.Instance.m_iSelectChar2,				1);
		}
	
		// In single play the local player is index 0.
		Global.Instance.m_iMyIndex	= 0;
	}
	/// <summary>
	/// Destroys the objects but leaves their entries in UserList. Every loop skips entries that
	/// compare equal to null, as Unity reports for destroyed objects.
	/// </summary>
	public void Release()
	{
		for (int i = 0; i < UserList.Count; i++)
		{
			GameObject PlayUser = UserList[i];
			if (PlayUser != null)
				Destroy(PlayUser);
		}
	}
	
	/// <summary>
	/// Returns every live user to its starting spot by team, standing, with flags and damage count
	/// cleared.
	/// </summary>
	public void AgainPosition()
	{
		for (int i = 0; i < UserList.Count; i++)
		{
			GameObject PlayUser = UserList[i];
			if (PlayUser != null)
			{
				PlayUser.GetComponent<User>().ClearFlag();
				PlayUser.GetComponent<User>().Ani(User.ANI.ANI_STAND);
				PlayUser.GetComponent<User>().m_iDamageCount = 0;
				if (PlayUser.GetComponent<User>().m_iTeam == 0)
				{
					PlayUser.GetComponent<User>().m_fX = -112;
					PlayUser.GetComponent<User>().m_fY = -60;
				}
				else
				{
					PlayUser.GetComponent<User>().m_fX = 112;
					PlayUser.GetComponent<User>().m_fY = -60;
				}
			}
		}
	}
	public void	SetEtcMove(User.MOVE pMove)
	{
		for (int i = 0; i < UserList.Count; i++)
		{
			GameObject PlayUser = UserList[i];
			if (PlayUser != null)
			{
				// OPENING reaches every user; WINNER reaches only users whose m_iMove is STAND.
				if (pMove == User.MOVE.OPENING)
					PlayUser.GetComponent<User>().SetEtcMove(pMove);
				if (pMove == User.MOVE.WINNER && PlayUser.GetComponent<User>().m_iMove == User.MOVE.STAND)
					PlayUser.GetComponent<User>().SetEtcMove(pMove);
			}
		}
	}
	
	// 네트웍에서 움직임.
	public void	SetMove(int userindex, int x, int y, int idir, User.MOVE pMove)
	{
		// Every user with a matching index takes the network position, direction and move.
		for (int i = 0; i < UserList.Count; i++)
		{
			GameObject PlayUser = UserList[i];
			if (PlayUser != null)
			{
				if (PlayUser.GetComponent<User>().m_iUserIndex == userindex)
				{
					PlayUser.GetComponent<User>().SetPos(x, y);
					PlayUser.GetComponent<User>().SetDir((User.DIR)idir);
					PlayUser.GetComponent<User>().SetMove(pMove);
				}
			}
		}
	}
	/// <summary>
	/// True only when the user is found and IsMove reports false; a moving or missing user gives
	/// false.
	/// </summary>
	public bool		SetAttack(int iUserIndex, User.MOVE pMove)
	{
		for (int i = 0; i < UserList.Count; i++)
		{
			GameObject PlayUser = UserList[i];
			if (PlayUser != null)
			{
				if (PlayUser.GetComponent<User>().m_iUserIndex == iUserIndex)
				{
					if (PlayUser.GetComponent<User>().IsMove() == false)
					{
						PlayUser.GetComponent<User>().SetAttack(User.MOVE.SPECIAL_SKILL);
						return true;
					}
					return false;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// True when every live user has m_fY at or below -60, the spawn height. An empty list also
	/// gives true.
	/// </summary>
	public bool		IsBadak()
	{
		for (int i = 0; i < UserList.Count; i++)
		{
			GameObject PlayUser = UserList[i];
			if (PlayUser != null)
			{
				if (PlayUser.GetComponent<User>().m_fY > -60.0f)
					return false;
			}
		}
		return true;
	}
	public GameObject	GetUser(int iUserIndex)
	{
		if (UserList.Count > 0)
		{
			for (int i = 0; i < UserList.Count; i++)
			{
				GameObject PlayUser = UserList[i];
				if (PlayUser != null)
				{
					if (PlayUser.GetComponent<User>().m_iUserIndex == iUserIndex)
					{
						return UserList[i];
					}
				}
			}
		}
		return null;
	}
	/// <summary>
	/// True if any user other than iUserIndex reports IsAttack.
	/// </summary>
	public bool		GetOtherUserAttackFlag(int iUserIndex)
	{
		if (UserList.Count > 0)
		{
			for (int i = 0; i < UserList.Count; i++)
			{
				GameObject PlayUser = UserList[i];
				if (PlayUser != null)
				{
					if (PlayUser.GetComponent<User>().m_iUserIndex != iUserIndex)
					{
						User pUser = PlayUser.GetComponent<User>();
						if (pUser.IsAttack() == true)
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}
	public void	AddOtherX(int iUserIndex, float fX)
	{
		if (UserList.Count > 0)
		{
			for (int i = 0; i < UserList.Count; i++)
			{
				GameObject PlayUser = UserList[i];
				if (PlayUser != null)
				{
					if (PlayUser.GetComponent<User>().m_iUserIndex != iUserIndex)
					{
						User pUser = PlayUser.GetComponent<User>();
						pUser.AddX(fX);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the X of the first user that is not iUserIndex, or 0 if there is none.
	/// </summary>
	public float	GetOtherX(int iUserIndex)
	{
		if (UserList.Count > 0)
		{
			for (int i = 0; i < UserList.Count; i++)
			{
				GameObject PlayUser = UserList[i];
				if (PlayUser != null)
				{
					if (PlayUser.GetComponent<User>().m_iUserIndex != iUserIndex)
					{
						return PlayUser.GetComponent<User>().m_fX;
					}
				}
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Falls back to 2 when no other user exists.
	/// </summary>
	public int	GetOtherDir(int iUserIndex)
	{
		if (UserList.Count > 0)
		{
			for (int i = 0; i < UserList.Count; i++)
			{
				GameObject PlayUser = UserList[i];
				if (PlayUser != null)
				{
					if (PlayUser.GetComponent<User>().m_iUserIndex != iUserIndex)
					{
						User pUser = PlayUser.GetComponent<User>();
						return (int)pUser.GetDir();
					}
				}
			}
		}
		return 2;
	}
	/// <summary>
	/// An unknown index also returns 0, the same as team 0.
	/// </summary>
	public int	GetTeam(int iUserIndex)
	{
		if (UserList.Count > 0)
		{
			for (int i = 0; i < UserList.Count; i++)
			{
				GameObject PlayUser = UserList[i];
				if (PlayUser != null)
				{
					if (PlayUser.GetComponent<User>().m_iUserIndex == iUserIndex)
					{
						User pUser = PlayUser.GetComponent<User>();
						return pUser.m_iTeam;
					}
				}
			}
		}
		return 0;
	}
	public void Process()
	{
	}
	/// <summary>
	/// Both branches follow the same order: drive the local user, set facing, run the opponents' AI
	/// when offline, then check collisions.
	/// </summary>
	private void FixedUpdate ()
	{
		// 오프닝, 엔딩 씬은 싱글플레이 로 나온다.
		if (Global.Instance.m_bEndingFlag)
		{
			GameObject myrole = GetUser(Global.Instance.m_iMyIndex);
			myrole.GetComponent<User>().AI();
			
			if (UserList.Count > 0)
			{
				for (int i = 0; i < UserList.Count; i++)
				{
					GameObject EnermyRole = UserList[i];
					if (EnermyRole == null)
						continue;
					
					if (EnermyRole.GetComponent<User>().m_iUserIndex != Global.Instance.m_iMyIndex)
					{
						// Each pair turns to face each other; for example, local at -112 and
						// opponent at 112 gives right and left. A user for whom IsMove is true
						// keeps its direction.
						if (myrole.GetComponent<User>().m_fX < EnermyRole.GetComponent<User>().m_fX)
						{
							if (myrole.GetComponent<User>().IsMove() == false)
								myrole.GetComponent<User>().SetDir(User.DIR.DIR_RIGHT);
							if (EnermyRole.GetComponent<User>().IsMove() == false)
								EnermyRole.GetComponent<User>().SetDir(User.DIR.DIR_LEFT);
						}
						else
						{
							if (myrole.GetComponent<User>().IsMove() == false)
								myrole.GetComponent<User>().SetDir(User.DIR.DIR_LEFT);
							if (EnermyRole.GetComponent<User>().IsMove() == false)
								EnermyRole.GetComponent<User>().SetDir(User.DIR.DIR_RIGHT);
						}
						
						if (TCP.Instance.m_bConnect == false)
							EnermyRole.GetComponent<User>().AI();
					}
				}
				
				// Offline, each opponent checks itself against the local user. The local user's
				// own checks below run online too.
				if (TCP.Instance.m_bConnect == false)
				{
					// 상대 타겟 컬리젼 체크 (센서)
					GameObject myrole2 = GetUser(Global.Instance.m_iMyIndex);
					if (myrole2 != null)
					{
						for (int i = 0; i < UserList.Count; i++)
						{
							GameObject EnermyRole = UserList[i];
							if (EnermyRole == null)
								continue;
							
							if (EnermyRole.GetComponent<User>().m_iUserIndex != Global.Instance.m_iMyIndex)
								EnermyRole.GetComponent<User>().CheckCrash(myrole2);
						}
					}
				}
				// 내 타겟 컬리젼 체크 (명중)
				GameObject myrole3 = GetUser(Global.Instance.m_iMyIndex);
				if (myrole3 != null)
				{
					for (int i = 0; i < UserList.Count; i++)
					{
						GameObject EnermyRole = UserList[i];
						if (EnermyRole == null)
							continue;
						
						if (EnermyRole.GetComponent<User>().m_iUserIndex != Global.Instance.m_iMyIndex)
							myrole3.GetComponent<User>().CheckCrash(EnermyRole);
					}
				}
			}
		}
		else
		{
			GameObject myrole = GetUser(Global.Instance.m_iMyIndex);
			// Keys are read only during the SUN_FIGHT2 phase.
			if (myrole != null && GameManager.g_GameMgr.m_iGameSun == GameManager.SUN.SUN_FIGHT2)
			{
				myrole.GetComponent<User>().KeyProc();
			}
			
			if (UserList.Count > 0)
			{
				for (int i = 0; i < UserList.Count; i++)
				{
					GameObject EnermyRole = UserList[i];
					if (EnermyRole == null)
						continue;
					
					if (EnermyRole.GetComponent<User>().m_iUserIndex != Global.Instance.m_iMyIndex)
					{
						if (myrole.GetComponent<User>().m_fX < EnermyRole.GetComponent<User>().m_fX)
						{
							if (myrole.GetComponent<User>().IsMove() == false)
								myrole.GetComponent<User>().SetDir(User.DIR.DIR_RIGHT);
							if (EnermyRole.GetComponent<User>().IsMove() == false)
								EnermyRole.GetComponent<User>().SetDir(User.DIR.DIR_LEFT);
						}
						else
						{
							if (myrole.GetComponent<User>().IsMove() == false)
								myrole.GetComponent<User>().SetDir(User.DIR.DIR_LEFT);
							if (EnermyRole.GetComponent<User>().IsMove() == false)
								EnermyRole.GetComponent<User>().SetDir(User.DIR.DIR_RIGHT);
						}
						
						if (TCP.Instance.m_bConnect == false)
							EnermyRole.GetComponent<User>().AI();
					}
				}
			
				if (TCP.Instance.m_bConnect == false)
				{
					// 상대 타겟 컬리젼 체크 (센서)
					GameObject myrole2 = GetUser(Global.Instance.m_iMyIndex);
					if (myrole2 != null)
					{
						for (int i = 0; i < UserList.Count; i++)
						{
							GameObject EnermyRole = UserList[i];
							if (EnermyRole == null)
								continue;
							
							if (EnermyRole.GetComponent<User>().m_iUserIndex != Global.Instance.m_iMyIndex)
								EnermyRole.GetComponent<User>().CheckCrash(myrole2);
						}
					}
				}
				// 내 타겟 컬리젼 체크 (명중)
				GameObject myrole3 = GetUser(Global.Instance.m_iMyIndex);
				if (myrole3 != null)
				{
					for (int i = 0; i < UserList.Count; i++)
					{
						GameObject EnermyRole = UserList[i];
						if (EnermyRole == null)
							continue;
						
						if (EnermyRole.GetComponent<User>().m_iUserIndex != Global.Instance.m_iMyIndex)
							myrole3.GetComponent<User>().CheckCrash(EnermyRole);
					}
				}
			}
		}
	}
}
