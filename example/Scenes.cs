// The host's part: each scene built as its Unity scene would hold it (objects, components,
// inspector fields, prefabs), registered under its name for Application.LoadLevel.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Builders are stored under the names that LoadScene and Application.LoadLevel use;
	/// Program.Main calls this before Run loads "title".
	/// </summary>
	public static void Register()
	{
		Engine.m_Scenes["title"] = Title;
		Engine.m_Scenes["select"] = Select;
		Engine.m_Scenes["vs"] = Vs;
		Engine.m_Scenes["game"] = Game;
	}

	/// <summary>
	/// With no parent the object stays at the root; with one, its transform is put under the
	/// parent's.
	/// </summary>
	static GameObject Make(string szName, GameObject pParent = null)
	{
		GameObject pObject = new GameObject(szName);
		if (pParent != null)
			pObject.transform.parent = pParent.transform;
		return pObject;
	}

	static GameObject Plane(string szName)
	{
		GameObject pObject = Make(szName);
		pObject.AddComponent<Renderer>();
		return pObject;
	}

	/// <summary>
	/// Adds TextMesh plus SetString, so a script can set the label's text through SetText.
	/// </summary>
	static GameObject Label(string szName, GameObject pParent)
	{
		GameObject pObject = Make(szName, pParent);
		pObject.AddComponent<TextMesh>();
		pObject.AddComponent<SetString>();
		return pObject;
	}

	/// <summary>
	/// HP_bar.Start takes the x scale as its full width, so a bar shows 20 wide at 1.0 and 10 wide
	/// at 0.5.
	/// </summary>
	static GameObject Bar<T>(string szName) where T : HP_bar, new()
	{
		GameObject pObject = Plane(szName);
		pObject.transform.localScale = new Vector3(20, 1, 1);
		pObject.AddComponent<T>();
		return pObject;
	}

	static void Title()
	{
		// First, so that its Start hides the menu and options before theirs run.
		touchscreen pTitle = Make("touchscreen").AddComponent<touchscreen>();
		pTitle.m_pMenu = Make("menu");
		Make("startButton", pTitle.m_pMenu).AddComponent<startButton>();
		Make("optionButton", pTitle.m_pMenu).AddComponent<optionButton>();

		pTitle.m_pOption = Make("option");
		optionManager pManager = pTitle.m_pOption.AddComponent<optionManager>();
		pManager.m_pLevel = Label("level", pTitle.m_pOption);
		pManager.m_pBgm = Label("bgm", pTitle.m_pOption);
		pManager.m_pSound = Label("sound", pTitle.m_pOption);
		Make("levelButton", pTitle.m_pOption).AddComponent<levelButton>();
		Make("bgmButton", pTitle.m_pOption).AddComponent<bgmButton>();
		// Program's click command finds objects by these names, so the lower-case "soundbutton"
		// must be typed as it stands.
		Make("soundbutton", pTitle.m_pOption).AddComponent<soundbutton>();
		Make("backButton", pTitle.m_pOption).AddComponent<backButton>();

		Plane("AniPlane").AddComponent<AniPlane>();
		Plane("FadeBG").AddComponent<FadeBG>();
	}

	static void Select()
	{
		Make("selectproc").AddComponent<selectproc>();
		Plane("SelectUser").AddComponent<SelectUser>();
		Plane("SelectEnemy").AddComponent<SelectEnemy>();

		SelectManager pManager = Make("SelectManager").AddComponent<SelectManager>();
		pManager.m_pFourKingBg = Plane("FourKingBg");
		// Makes one plane per slot, the count set by the length of SelectManager's m_pLoserFace
		// array.
		for (int i = 0; i < pManager.m_pLoserFace.Length; i++)
			pManager.m_pLoserFace[i] = Plane("LoserFace" + i);

		Make("billy").AddComponent<billy>();
		Make("devil").AddComponent<devil>();
		Make("ninja").AddComponent<ninja>();
		Make("gae").AddComponent<gae>();
		Make("bae").AddComponent<bae>();
		Make("toki").AddComponent<toki>();
		Make("moai").AddComponent<moai>();
		Make("roboto").AddComponent<roboto>();
		Plane("FadeBG").AddComponent<FadeBG>();
	}

	static void Vs()
	{
		VSManager pManager = Make("VSManager").AddComponent<VSManager>();
		for (int i = 0; i < 2; i++)
		{
			// Named VSUser1 and VSUser2 but stored at index 0 and 1.
			pManager.m_pUser[i] = Plane("VSUser" + (i + 1));
			pManager.m_pUser[i].AddComponent<VSUser>();
		}
		Plane("FadeBG").AddComponent<FadeBG>();
	}

	static void Game()
	{
		// The fighter is built on what Engine.Prefab returns for the plane, then given the Player
		// tag, a body, a 64 by 70 collider box and the User script.
		GameObject pChar = Engine.Prefab(Plane("User"));
		pChar.tag = "Player";
		pChar.AddComponent<Rigidbody>();
		pChar.AddComponent<Collider>().size = new Vector3(64, 70, 1);
		pChar.AddComponent<User>();
		Make("UserManager").AddComponent<UserManager>().m_pChar = new GameObject[] { pChar };

		GameManager pGame = Make("GameManager").AddComponent<GameManager>();
		// GameManager.Start fills slot 0 and 1 of each HP bar and empties each KI bar, so both
		// slots of both arrays must be set.
		pGame.m_pHPBar[0] = Bar<HP_bar>("HPBar1");
		pGame.m_pHPBar[1] = Bar<HP_bar>("HPBar2");
		pGame.m_pKIBar[0] = Bar<KI_bar>("KIBar1");
		pGame.m_pKIBar[1] = Bar<KI_bar>("KIBar2");
		pGame.m_pSpecialKey = Plane("SpecialKey");
		pGame.m_pMessage = Label("Message", null);

		Make("KeyCommand").AddComponent<KeyCommand>();
		Make("YKey").AddComponent<YKey>();

		// JangManager.AddJang copies this object for each projectile and reads the Jang component
		// from the copy.
		GameObject pJang = Engine.Prefab(Plane("Jang"));
		pJang.AddComponent<Jang>();
		Make("JangManager").AddComponent<JangManager>().m_pJang = pJang;

		// EffectManager.AddEffect copies this object per spark and draws through the copy's
		// Renderer.
		GameObject pEffect = Engine.Prefab(Plane("Effect"));
		Make("EffectManager").AddComponent<EffectManager>().m_pEffect = pEffect;

		Plane("BG").AddComponent<BG>();
		Plane("FadeBG").AddComponent<FadeBG>();
	}
}
