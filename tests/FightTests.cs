using System.Linq;
using UnityEngine;
using Xunit;

// The fight: the player against the computer, to a win, a loss and the ending.
public class FightTests
{
	static User Fighter(int iUserIndex)
	{
		return UserManager.g_UserMgr.GetUser(iUserIndex).GetComponent<User>();
	}

	static float HP(int iTeam)
	{
		return GameManager.g_GameMgr.m_pHPBar[iTeam].GetComponent<HP_bar>().m_fHP;
	}

	/// <summary>The game scene, faded in, with the fighters at x and -x.</summary>
	static void StartFight(int iChar1, int iChar2, float x, int iLevel = 500)
	{
		Play.Load("title");
		Global.Instance.m_iSelectChar1 = iChar1;
		Global.Instance.m_iSelectChar2 = iChar2;
		Global.Instance.m_iLevel = iLevel;
		Engine.LoadScene("game");
		// 100 marks the end of the fade-in; the positions are set only after 30 more frames.
		Play.Until(() => FadeBG.m_iFadeInOut == 100);
		Play.Wait(30);
		Fighter(0).m_fX = -x;
		Fighter(1).m_fX = x;
	}

	// Runs frames, or fewer once pDone, before input and the computer start (SUN_FIGHT), so only
	// what the test starts moves.
	static void Hold(int iFrames, System.Func<bool> pDone = null)
	{
		for (int i = 0; i < iFrames && (pDone == null || !pDone()); i++)
		{
			if (GameManager.g_GameMgr.m_iGameSun == GameManager.SUN.SUN_FIGHT2)
				GameManager.g_GameMgr.m_iGameSun = GameManager.SUN.SUN_FIGHT;
			Engine.Frame();
		}
	}

	[Fact]
	public void ThePlayerWalksDashesJumpsAndPunchesWithTheKeys()
	{
		// At a level this high the computer only guards.
		StartFight(0, 1, 150, int.MaxValue);
		Play.Until(() => GameManager.g_GameMgr.m_iGameSun == GameManager.SUN.SUN_FIGHT2);
		User pMe = Fighter(0);

		Engine.Press(KeyCode.RightArrow);
		Play.Wait(10);
		Assert.Equal(User.MOVE.RIGHT_WALK, pMe.m_iMove);
		// Ten frames at 4 a frame from -150 gives -110.
		Assert.Equal(-150 + 10 * 4, pMe.m_fX, 1);
		Engine.Release(KeyCode.RightArrow);
		// Releasing and pressing again within two frames makes a dash instead of a walk.
		Play.Wait(2);
		Engine.Press(KeyCode.RightArrow);
		Play.Wait(2);
		Assert.Equal(User.MOVE.RIGHT_DASH, pMe.m_iMove);
		Play.Wait(100);
		// Even after 100 frames of dashing, the fighter stays on its own side.
		Assert.True(pMe.m_fX < Fighter(1).m_fX);
		Engine.Release(KeyCode.RightArrow);
		Play.Wait(2);

		Engine.Press(KeyCode.UpArrow);
		Play.Wait(10);
		Engine.Release(KeyCode.UpArrow);
		// -60 is the ground height; ten frames into the jump the fighter is above it.
		Assert.True(pMe.m_fY > -60);
		Engine.Press(KeyCode.X);
		Play.Wait(2);
		Assert.Equal(User.ANI.ANI_JUMPKICK, pMe.m_iAniNumber);
		Engine.Release(KeyCode.X);
		Play.Until(() => pMe.m_iMove == User.MOVE.STAND);
		Assert.Equal(-60, pMe.m_fY);

		Engine.Press(KeyCode.Z);
		Play.Wait(2);
		Assert.Equal(User.ANI.ANI_PUNCH1, pMe.m_iAniNumber);
	}

	[Fact]
	public void PushingAtTheScreenEdgeScrollsTheStage()
	{
		StartFight(0, 1, 200);
		Fighter(0).m_fSpeedX = 4;
		Fighter(0).m_fX = -215;
		Hold(1);
		// Starting at -215 with speed 4, the fighter reaches only -213. The stage scrolls by 4 and
		// pushes the opponent from 200 to 204.
		Assert.Equal(-213, Fighter(0).m_fX);
		Assert.Equal(204, Fighter(1).m_fX);
		Assert.Equal(4, GameObject.Find("BG").transform.position.x);
	}

	[Fact]
	public void BodiesDoNotPassThroughEachOther()
	{
		StartFight(6, 1, 40);
		Fighter(0).SetMove(User.MOVE.RIGHT_WALK);
		Hold(60);
		// The fighters start 80 apart, and 60 frames of walking still leave more than 50 between
		// them.
		Assert.True(Fighter(0).m_fX < Fighter(1).m_fX - 50);
	}

	[Fact]
	public void AHitCostsHPShowsSparksAndTheFifthKnocksDown()
	{
		StartFight(0, 0, 40);
		User.MOVE[] pMoves = new User.MOVE[5];
		for (int i = 0; i < 5; i++)
		{
			Fighter(0).m_fX = -40;
			Fighter(1).m_fX = 40;
			Fighter(0).SetAttack(User.MOVE.PUNCH_1);
			Hold(12);
			pMoves[i] = Fighter(1).m_iMove;
			if (i == 0)
			{
				// One punch takes 0.05 of a full bar, leaving 0.95.
				Assert.Equal(1 - 0.05f, HP(1), 3);
				Assert.True(Play.Shown("Effect(Clone)"));
				Assert.Contains(Play.Events(), e => e.StartsWith("play sound/damage"));
			}
			// Waiting for recovery means each punch lands on a standing fighter.
			Hold(200, () => Fighter(1).m_iMove == User.MOVE.STAND && !Fighter(0).IsMove());
		}
		// Four hits stagger the fighter; the fifth knocks it down.
		Assert.Equal(new[] { User.MOVE.DAMAGE_1, User.MOVE.DAMAGE_1, User.MOVE.DAMAGE_1, User.MOVE.DAMAGE_1, User.MOVE.DAMAGE_2 }, pMoves);
		Assert.Equal(1, HP(0));
	}

	[Fact]
	public void AFighterHitWhileAttackingFalls()
	{
		StartFight(0, 0, 40);
		Fighter(0).SetAttack(User.MOVE.PUNCH_1);
		Fighter(1).SetAttack(User.MOVE.PUNCH_1);
		Hold(12);
		// When both punch, only fighter 1 falls and fighter 0 loses nothing.
		Assert.Equal(User.MOVE.DAMAGE_2, Fighter(1).m_iMove);
		Assert.Equal(1, HP(0));
	}

	[Fact]
	public void AGuardFacingTheAttackerTakesNoDamage()
	{
		StartFight(0, 0, 40);
		Fighter(1).SetAttack(User.MOVE.PUNCH_1);
		// Facing right turns the guard toward the attacker at +40.
		UserManager.g_UserMgr.SetMove(0, -40, -60, (int)User.DIR.DIR_RIGHT, User.MOVE.GUARD);
		Assert.True(Fighter(0).m_bGuardFlag);
		Hold(12);
		Assert.Equal(1, HP(0));
		Assert.Contains("play sound/guard", Play.Events());
		Assert.True(Fighter(0).m_bGuardFlag);
	}

	[Fact]
	public void AProjectileFliesAndHitsAndTwoCancelEachOther()
	{
		StartFight(0, 0, 180);
		Fighter(0).SetAttack(User.MOVE.SKILL_1);
		Hold(10);
		GameObject pJang = JangManager.g_JangMgr.GetJang(0);
		Assert.NotNull(pJang);
		float fX = pJang.GetComponent<Jang>().m_fX;
		Hold(1);
		Assert.True(pJang.GetComponent<Jang>().m_fX > fX);
		Hold(100, () => HP(1) < 1);
		Assert.Equal(1 - 0.05f, HP(1), 3);
		Assert.Null(JangManager.g_JangMgr.GetJang(0));

		StartFight(0, 0, 180);
		Fighter(0).SetAttack(User.MOVE.SKILL_1);
		Fighter(1).SetAttack(User.MOVE.SKILL_1);
		Hold(10);
		Assert.NotNull(JangManager.g_JangMgr.GetJang(1));
		Hold(40);
		Assert.Null(JangManager.g_JangMgr.GetJang(0));
		Assert.Null(JangManager.g_JangMgr.GetJang(1));
		// Two projectiles meet and vanish, and neither fighter loses HP.
		Assert.Equal((1f, 1f), (HP(0), HP(1)));
	}

	// Knocks out team iLoser with a punch of the other.
	static void KnockOut(int iLoser)
	{
		// 0.01 is below one punch's 0.05, so a single hit ends the fight.
		GameManager.g_GameMgr.m_pHPBar[iLoser].GetComponent<HP_bar>().m_fHP = 0.01f;
		Fighter(1 - iLoser).SetAttack(User.MOVE.PUNCH_1);
		Hold(12);
	}

	[Fact]
	public void AWinShowsYouWinAndCountsTheStageForTheNextSelect()
	{
		StartFight(0, 3, 40);
		// A win raises 2 to 3.
		Global.Instance.m_iStageCount = 2;
		KnockOut(1);
		Assert.Equal(GameManager.SUN.SUN_FINISH, GameManager.g_GameMgr.m_iGameSun);
		Assert.Equal("YOU WIN", Play.Text("Message"));
		// Select is not loaded within 140 frames of the win, only later.
		Play.Wait(140);
		Assert.False(Play.Loaded("select"));
		Play.Until(() => Play.Loaded("select"));
		Assert.Equal(3, Global.Instance.m_iStageCount);
		Assert.True(Global.Instance.m_bSetEnemyFlag);
	}

	[Fact]
	public void ALossShowsYouLoseAndReturnsToTheTitle()
	{
		StartFight(0, 3, 40);
		KnockOut(0);
		Assert.Equal("YOU LOSE", Play.Text("Message"));
		Play.Until(() => Play.Loaded("title"));
		Assert.Equal(0, Global.Instance.m_iStageCount);
	}

	[Fact]
	public void AfterTheLastStageTheEndingPlaysUntilATap()
	{
		StartFight(0, 11, 40);
		// The order holds 7 opponents and 4 kings, 11 in all, so winning at count 10 clears the
		// last stage.
		Global.Instance.m_iStageCount = 10;
		KnockOut(1);
		Play.Until(() => Global.Instance.m_bEndingFlag);
		// The ending loads the game scene a second time.
		Assert.Equal(2, Play.Events().Count(e => e == "scene game"));
		Play.Until(() => FadeBG.m_iFadeInOut == 100);
		Play.Wait(500);
		Assert.Equal((1f, 1f), (HP(0), HP(1)));
		Assert.NotEqual(new[] { -112f, 112f }, new[] { Fighter(0).m_fX, Fighter(1).m_fX });
		Assert.False(Play.Loaded("title"));
		Play.Tap();
		Play.Until(() => Play.Loaded("title"));
	}

	[Fact]
	public void TouchingTheYKeySetsItOnTheNextFrameAndLettingGoClearsIt()
	{
		Play.Load("game");
		Play.Wait(1);
		GameObject.Find("YKey").SendMessage("OnPress1");
		// The touch takes effect only on the next frame, but letting go clears it at once.
		Assert.False(KeyCommand.g_Key.m_bYKey);
		Play.Wait(1);
		Assert.True(KeyCommand.g_Key.m_bYKey);
		GameObject.Find("YKey").SendMessage("OnRelease1");
		Assert.False(KeyCommand.g_Key.m_bYKey);
	}
}
