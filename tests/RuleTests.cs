using System.Linq;
using Xunit;

// The rules the menus and the fight rest on.
public class RuleTests
{
	[Fact]
	public void AniMgrHoldsEachImageAniTimePlusTwoTicksAndLoopsAfterAniLast()
	{
		AniMgr pAni = new AniMgr();
		pAni.AniLoad("billy", "billy");
		// billy has 27 frames, and frame 0 has 8 motions.
		Assert.Equal(27, pAni.m_FrameList.Count);
		Assert.Equal(8, pAni.m_FrameList[0].m_MotionList.Count);

		int[] pMotions = new int[25];
		for (int i = 0; i < 25; i++)
		{
			pAni._Ani(1);
			pMotions[i] = pAni.GetNow_Motion();
		}
		// Motion 0 lasts 2 ticks and motion 1 lasts 3. Motion 7 is shown at tick 22, and tick 23
		// loops back to 0.
		Assert.Equal(new[] { 0, 0, 1, 1, 1, 2 }, pMotions.Take(6));
		Assert.Equal(7, pMotions[22]);
		Assert.Equal(0, pMotions[23]);

		pAni._Init();
		int iEnd = 0;
		while (!pAni._end_motion(13))
			iEnd++;
		Assert.Equal(7, pAni.GetNow_Motion());
		// _end_motion returns false 23 times before it ends, and it ends on the last motion, 7.
		Assert.Equal(23, iEnd);
		Assert.True(pAni.IsEndMotion(13));
	}

	[Fact]
	public void SetRandomEnemyPutsTheOtherSevenInRandomOrderThenTheFourKings()
	{
		Global.Instance.m_iSelectChar1 = 5;
		Global.Instance.m_iStageCount = 4;
		Global.Instance.SetRandomEnemy();
		// Character 5 is left out of the seven; kings 8 to 11 always come last, and the count
		// resets to 0.
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 6, 7 }, Global.Instance.m_iStage.Take(7).OrderBy(i => i));
		Assert.Equal(new[] { 8, 9, 10, 11 }, Global.Instance.m_iStage.Skip(7));
		Assert.Equal(0, Global.Instance.m_iStageCount);
	}

	[Fact]
	public void HitCheckIsTrueOnlyWhenTheBoxesOverlap()
	{
		Global g = Global.Instance;
		Assert.True(g.HITCHECK(0, 0, 10, 10, 5, 5, 15, 15));
		Assert.True(g.HITCHECK(0, 0, 10, 10, 2, 2, 3, 3));
		Assert.False(g.HITCHECK(0, 0, 10, 10, 11, 0, 20, 10));
		Assert.False(g.HITCHECK(0, 0, 10, 10, 0, 11, 10, 20));
		// Boxes that only share an edge at 10 do not count as overlapping.
		Assert.False(g.HITCHECK(0, 0, 10, 10, 10, 0, 20, 10));
	}

	[Fact]
	public void ColMgrLoadsTheAttackBoxesClearsAndRestoresThem()
	{
		ColMgr pCol = new ColMgr();
		pCol.ColLoad("billy_col");
		// These are the attack types of these frames at motion 3; frame 27 has no box there.
		Assert.Equal(new[] { 1, 1, 3, 3, 4, 4, 2, 2 }, new[] { 13, 14, 15, 16, 17, 18, 19, 26 }.Select(a => pCol.GetATT(a, 3)));
		Assert.Equal(0, pCol.GetATT(13, 2));
		Assert.Equal(0, pCol.GetATT(23, 3));
		Assert.Equal(new[] { 20, -70, 100, 20 }, new[] { pCol.GetAX1(13, 3), pCol.GetAY1(13, 3), pCol.GetAX2(13, 3), pCol.GetAY2(13, 3) });
		Assert.Equal(0, pCol.GetAX1(27, 3));
		Assert.Equal(0, pCol.GetATT(13, 8));

		pCol.SetATTClear(13, 3);
		pCol.SetATTClear(19, 3);
		Assert.Equal(0, pCol.GetATT(13, 3));
		// Restore brings back every cleared attack, both 13 and 19.
		pCol.Restore();
		Assert.Equal(1, pCol.GetATT(13, 3));
		Assert.Equal(2, pCol.GetATT(19, 3));
	}

	[Fact]
	public void KeyCommandFormsACommandFromTheLastThreeDirectionsWithinHalfASecond()
	{
		Play.Load("game");
		Play.Wait(1);
		KeyCommand pKey = KeyCommand.g_Key;
		// Each row follows an "8" and lists the keys held on each frame; row i should give command
		// i+1.
		string[][] pCommands = {
			new[] { "4", "", "4" }, new[] { "6", "", "6" }, new[] { "2", "24", "4" }, new[] { "2", "26", "6" },
			new[] { "4", "2", "24" }, new[] { "6", "2", "26" }, new[] { "2", "", "2" } };
		for (int i = 0; i < pCommands.Length; i++)
		{
			pKey.InitCommand();
			Hold("8");
			foreach (string szDirs in pCommands[i])
				Hold(szDirs);
			Assert.Equal(i + 1, pKey.CommandCheck());
		}

		Hold("");
		Hold("6");
		// After the 25-frame gap, the first 6 falls out of the window, so 6, gap, 6 gives no
		// command until the next 6.
		Play.Wait(25);
		Hold("");
		Hold("6");
		Assert.Equal(0, pKey.CommandCheck());
		Hold("");
		Hold("6");
		Assert.Equal(2, pKey.CommandCheck());
		pKey.InitCommand();
		Assert.Equal(0, pKey.CommandCheck());
	}

	// Holds exactly the keys named as on a keypad (2 down, 4 left, 6 right, 8 up) for a frame.
	static void Hold(string szDirs)
	{
		UnityEngine.KeyCode[] pKeys = { UnityEngine.KeyCode.DownArrow, UnityEngine.KeyCode.LeftArrow, UnityEngine.KeyCode.RightArrow, UnityEngine.KeyCode.UpArrow };
		for (int i = 0; i < 4; i++)
		{
			if (szDirs.Contains("2468"[i]))
				UnityEngine.Engine.Press(pKeys[i]);
			else
				UnityEngine.Engine.Release(pKeys[i]);
		}
		// InputCommand is called here once per frame, before the frame runs.
		KeyCommand.g_Key.InputCommand();
		Play.Wait(1);
	}
}
