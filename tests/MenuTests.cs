using System.Linq;
using Xunit;

// Title, options, character select and versus screens.
public class MenuTests
{
	static void ShowMenu()
	{
		Play.Load("title");
		// The title accepts a tap only once the fade reaches 21; after 7 frames a tap does
		// nothing.
		Play.Until(() => FadeBG.m_iFadeInOut == 21);
		Play.Tap();
	}

	[Fact]
	public void TitleFadesInAndOnlyThenATapShowsTheMenu()
	{
		Play.Load("title");
		Play.Wait(1);
		// The defaults: level 500, and music and sound on as 1.
		Assert.Equal((500, 1, 1), (Global.Instance.m_iLevel, Global.Instance.m_iBGM, Global.Instance.m_iSOUND));

		Play.Wait(6);
		Play.Tap();
		Assert.False(Play.Shown("startButton"));

		Play.Until(() => FadeBG.m_iFadeInOut == 21);
		Play.Tap();
		Assert.True(Play.Shown("startButton"));
		Assert.True(Play.Shown("optionButton"));
		Assert.False(Play.Shown("levelButton"));
	}

	[Fact]
	public void OptionsCycleAndToggleAndAreKeptAfterARestart()
	{
		ShowMenu();
		Play.Click("optionButton");
		Assert.False(Play.Shown("startButton"));
		Assert.Equal(new[] { "EASY", "ON", "ON" }, new[] { Play.Text("level"), Play.Text("bgm"), Play.Text("sound") });

		string[] pLevels = new string[5];
		for (int i = 0; i < 5; i++)
		{
			Play.Click("levelButton");
			pLevels[i] = Play.Text("level");
		}
		// The levels cycle EASY, NORMAL, HARD, HELL and back, four in all.
		Assert.Equal(new[] { "NORMAL", "HARD", "HELL", "EASY", "NORMAL" }, pLevels);
		Play.Click("bgmButton");
		Play.Click("soundbutton");
		Assert.Equal(new[] { "OFF", "OFF" }, new[] { Play.Text("bgm"), Play.Text("sound") });
		Play.Click("bgmButton");
		Assert.Equal("ON", Play.Text("bgm"));
		// A third click leaves music OFF, which the restart check expects.
		Play.Click("bgmButton");

		Play.Click("backButton");
		Assert.True(Play.Shown("startButton"));
		Assert.False(Play.Shown("levelButton"));

		// A restart: the game state is new, the saved settings stay.
		Global.Instance.m_iLevel = Global.Instance.m_iBGM = Global.Instance.m_iSOUND = 0;
		UnityEngine.Engine.LoadScene("title");
		Play.Until(() => FadeBG.m_iFadeInOut == 21);
		Play.Tap();
		Play.Click("optionButton");
		Assert.Equal(new[] { "NORMAL", "OFF", "OFF" }, new[] { Play.Text("level"), Play.Text("bgm"), Play.Text("sound") });
	}

	[Fact]
	public void StartFadesToBlackAndTheSelectScreenPlaysMusicOnlyWhileItIsOn()
	{
		ShowMenu();
		Play.Click("startButton");
		// Start fades to black first, so select is not loaded yet.
		Assert.False(Play.Loaded("select"));
		Play.Until(() => Play.Loaded("select"));
		Play.Until(() => FadeBG.m_iFadeInOut == 21);
		Assert.Contains("play bgm/select (loop)", Play.Events());

		ShowMenu();
		// -1 is off; on is 1.
		Global.Instance.m_iBGM = -1;
		Play.Click("startButton");
		Play.Until(() => Play.Loaded("select"));
		Play.Until(() => FadeBG.m_iFadeInOut == 21);
		Assert.DoesNotContain("play bgm/select (loop)", Play.Events());
	}

	[Fact]
	public void SelectPreviewsThenConfirmsAndShowsTheFirstOpponentBeforeVersus()
	{
		Play.Load("select");
		Play.Wait(1);
		// The first click previews the character with select_char, and a second click on the same
		// one confirms it.
		Play.Click("ninja");
		Assert.Equal("img/ninja/0", Play.Texture("SelectUser"));
		Assert.Equal("play sound/select_char", Play.Events().Last());
		Play.Click("ninja");
		Assert.Equal("play sound/select_complete", Play.Events().Last());
		// Once a character is confirmed, clicking another changes neither the choice nor the
		// portrait.
		Play.Click("gae");
		Assert.Equal(2, Global.Instance.m_iSelectChar1);
		Assert.Equal("img/ninja/0", Play.Texture("SelectUser"));

		Play.Until(() => UnityEngine.GameObject.Find("SelectEnemy").GetComponent<UnityEngine.Renderer>().material.mainTexture != null);
		Assert.Equal("img/" + Global.Instance.GetSprChar(Global.Instance.m_iStage[0]) + "/0", Play.Texture("SelectEnemy"));
		Assert.Equal(Global.Instance.m_iStage[0], Global.Instance.m_iSelectChar2);
		Play.Until(() => Play.Loaded("vs"));

		// billy shows from the start, so one click on him confirms him over the earlier ninja.
		Play.Load("select");
		Play.Wait(1);
		Play.Click("billy");
		Assert.Equal("play sound/select_complete", Play.Events().Last());
		Assert.Equal(0, Global.Instance.m_iSelectChar1);
	}

	[Fact]
	public void SelectWithAnEnemyCarriedOverShowsTheNextStageAndTheBeatenFaces()
	{
		Play.Load("title");
		Global.Instance.m_iSelectChar1 = 3;
		Global.Instance.SetRandomEnemy();
		// Eight stages are beaten. With the enemy carried over, select skips choosing and goes
		// straight to the next stage.
		Global.Instance.m_iStageCount = 8;
		Global.Instance.m_bSetEnemyFlag = true;
		UnityEngine.Engine.LoadScene("select");
		Play.Wait(1);
		Play.Click("billy");

		Assert.Equal("img/gae/0", Play.Texture("SelectUser"));
		Assert.True(Play.Shown("FourKingBg"));
		for (int i = 0; i < 12; i++)
			Assert.Equal(Global.Instance.m_iStage.Take(8).Contains(i), Play.Shown("LoserFace" + i));

		Play.Until(() => Play.Events().Contains("play sound/select_complete"));
		Play.Wait(1);
		// SetRandomEnemy always puts 9 at m_iStage[8], so this opponent is fixed.
		Assert.Equal("img/supergario/0", Play.Texture("SelectEnemy"));
		Assert.Equal(3, Global.Instance.m_iSelectChar1);
		Play.Until(() => Play.Loaded("vs"));
	}

	[Fact]
	public void VersusSlidesBothPortraitsInThenLoadsTheFight()
	{
		Play.Load("vs");
		Global.Instance.m_iSelectChar1 = 0;
		Global.Instance.m_iSelectChar2 = 11;
		Play.Until(() => FadeBG.m_iFadeInOut == 100);
		Assert.Contains("play sound/vs", Play.Events());
		Play.Wait(10);
		float fLeft = UnityEngine.GameObject.Find("VSUser1").transform.position.x;
		// Ten frames in, each portrait is still sliding toward ±121.5.
		Assert.True(fLeft > -244 && fLeft < -122);
		Assert.True(UnityEngine.GameObject.Find("VSUser2").transform.position.x > 122);
		Play.Wait(40);
		Assert.Equal(-121.5f, UnityEngine.GameObject.Find("VSUser1").transform.position.x);
		Assert.Equal(121.5f, UnityEngine.GameObject.Find("VSUser2").transform.position.x);
		Assert.Equal("img/garius/0", Play.Texture("VSUser2"));

		Play.Wait(90);
		Assert.False(Play.Loaded("game"));
		// The fight loads within 120 frames after that.
		Play.Until(() => Play.Loaded("game"), 120);
	}

	[Fact]
	public void SoundEffectsPlayOnlyWhileSoundIsOn()
	{
		Play.Load("select");
		Global.Instance.m_iSOUND = -1;
		Play.Wait(1);
		Play.Click("toki");
		Play.Click("toki");
		Play.Until(() => Play.Loaded("vs"));
		Assert.DoesNotContain(Play.Events(), e => e.StartsWith("play sound/"));
	}
}
