// The host's part: it opens a level, builds the pause screen's scene in code with the names that the
// code looks up, runs frames of 1/60 s and takes typed commands, one a line (see README.md).
using UnityEngine;
using System;
using System.Linq;

public static class Host {
	/// <summary>
	/// Set by open; state and the send command read it, and state treats its object's presence in
	/// Engine.scene as the screen still existing.
	/// </summary>
	public static ScriptGUIMainGame screen;
	/// <summary>
	/// The GUI camera stays at the origin; press subtracts its position from an object's and
	/// ScreenPointToRay adds it back, so a press lands on the object's centre.
	/// </summary>
	static Camera camGUI;
	/// <summary>
	/// Rows of the tile grid and the prefixes of tile names, in the same order as the [stat, tier]
	/// rows of GlobalVar's tables.
	/// </summary>
	static string[] stats = {"atk","def","combo","agi","skill"};
	
	/// <summary>
	/// Arguments are level, platform and language, defaulting to Mission1, WindowsPlayer and En. A
	/// command that throws, for example one missing its argument, gives an error line and the loop
	/// goes on; the state is printed after every line either way.
	/// </summary>
	public static void Main(string[] args){
		open(args.Length > 0 ? args[0] : "Mission1", args.Length > 1 ? args[1] : "WindowsPlayer", args.Length > 2 ? args[2] : "En");
		Console.WriteLine(state());
		string line;
		while((line = Console.ReadLine()) != null){
			try{
				command(line);
			}catch(Exception e){
				Console.WriteLine("error: " + e.Message);
			}
			Console.WriteLine(state());
		}
	}
	
	/// <summary>
	/// Physics.Raycast can hit this object anywhere within width by height around (x, y). Among
	/// overlapping hits the smaller z wins, since the distance is z minus 0.5 from the camera at z
	/// 0, floored at 0.
	/// </summary>
	static GameObject make(string name, float x, float y, float z, float width, float height){
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x,y,z);
		g.transform.localScale = new Vector3(width,height,1);
		g.AddComponent<Renderer>();
		g.AddComponent<Collider>();
		return g;
	}
	
	/// <summary>
	/// Only a Transform and T, so no ray can hit this object.
	/// </summary>
	static T add<T>(string name) where T : Component, new(){
		return new GameObject(name).AddComponent<T>();
	}
	
	/// <summary>
	/// Opens the level and builds the scene; platform is a RuntimePlatform name (WindowsPlayer takes the
	/// mouse, IPhonePlayer and Android touch) and language a Language name. The level then plays 70
	/// frames, the screen's fade-in, before the first command.
	/// </summary>
	public static void open(string level, string platform, string language){
		// Enum.Parse throws for a name outside the enum, so a misspelt platform or language stops
		// the host before the level opens.
		Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform);
		LocalizeManager.language = (Language)Enum.Parse(typeof(Language), language);
		// Loading empties the scene, so it must come before every object built below.
		Application.LoadLevel(level);
		// These statics outlive a level change, so any pause left from an earlier level is cleared
		// here.
		GlobalVar.isPause = false;
		Time.timeScale = 1;
		
		camGUI = add<Camera>("CamGUIMain");
		GlobalVar.cam = add<Camera>("MainCamera").gameObject;
		add<ScriptSoundSceneControl>("XSoundSceneControl").music = new AudioClip{ name = "music" + level };
		add<LunarAdmob>("AdMob");
		new GameObject("Monster").tag = "Monster";
		// Only the tutorial gets hint icons, TutorIcon0 to TutorIcon10, all inactive so that
		// GameObject.Find misses each one until it is shown.
		if(level == "MissionTutorial")
			add<ScriptTutorialIconControl>("TutorIconControl").icons = Enumerable.Range(0,11).Select(n => new GameObject("TutorIcon" + n){ active = false }).ToArray();
		// Tier t of stat s sits at x 100 + 60t, y 400 - 60s; for example def2 is at (220, 340),
		// and the 50-unit tiles leave 10-unit gaps.
		for(int s=0;s<5;s++)
			for(int t=0;t<5;t++)
				make(stats[s] + t, 100 + 60 * t, 400 - 60 * s, 2, 50, 50).AddComponent<ScriptSkillIcon>();
		make("UnPause", 600, 440, 2, 50, 50);
		make("MainMenuIcon", 700, 440, 2, 50, 50);
		make("BTCash1", 600, 380, 2, 50, 50);
		
		// The buttons are listed in the order ScriptSkillPopup expects. At z 1 (distance 0.5) they
		// win a ray over BGPause at z 5 (distance 4.5).
		ScriptSkillPopup popup = add<ScriptSkillPopup>("Popup");
		popup.transform.position = new Vector3(560, 220, 1);
		popup.textName = add<tk2dTextMesh>("PopupName");
		popup.textDescribe = add<tk2dTextMesh>("PopupDescribe");
		popup.textCost = add<tk2dTextMesh>("PopupCost");
		popup.buttons = new Transform[]{ make("ExitPopupIcon", 680, 280, 1, 40, 40).transform, make("BTActive", 460, 160, 1, 60, 30).transform,
			make("BTBuy", 540, 160, 1, 60, 30).transform, make("BTCash2", 620, 160, 1, 60, 30).transform };
		
		// AddComponent runs any Awake at once, before the fields below are set; Start comes only
		// with the first frame, once all of them are in place.
		screen = new GameObject("GUIMainGame").AddComponent<ScriptGUIMainGame>();
		screen.gameObject.AddComponent<InAppStore>();
		screen.CamGUIMain = camGUI;
		// Indexed by Language: En first, then Cn.
		screen.overScreenTexture = new Texture[]{ new Texture2D{ name = "overScreenEn" }, new Texture2D{ name = "overScreenCn" } };
		screen.popup = popup.transform;
		screen.bg = make("BGPause", 400, 240, 5, 800, 480).transform;
		screen.textShowLevel = add<tk2dTextMesh>("TextLevel");
		screen.textShowExp = add<tk2dTextMesh>("TextExp");
		screen.textShowMoney = add<tk2dTextMesh>("TextMoney");
		screen.textShowPoint = add<UILabel>("TextPoint");
		// Element 0 is a Renderer-only object; state reads its renderer to tell whether the shop
		// shows.
		screen.showCashAll = new Transform[]{ add<Renderer>("ShopPanel").transform, make("ExitCash", 700, 60, 0.4f, 50, 50).transform };
		// Objects at z 0.5 down to 0.3 all floor to distance 0. On such ties the object later in
		// the scene wins, so btShowYes beats ConfirmBG, and an active Loading beats both where
		// they overlap.
		screen.showConfirmMainmenu = new Transform[]{ make("ConfirmBG", 400, 240, 0.5f, 800, 480).transform,
			make("btShowYes", 350, 200, 0.4f, 60, 30).transform, make("btShowNo", 450, 200, 0.4f, 60, 30).transform };
		screen.sf_openUI = new AudioClip{ name = "sf_openUI" };
		screen.sf_closeUI = new AudioClip{ name = "sf_closeUI" };
		screen.sf_buySkill = new AudioClip{ name = "sf_buySkill" };
		screen.sf_activeSkill = new AudioClip{ name = "sf_activeSkill" };
		screen.warningInternet = add<tk2dTextMesh>("WarningInternet");
		screen.warningInternet.text = "No internet connection";
		screen.btCash = new Transform[]{ make("btCash0", 300, 100, 0.4f, 50, 50).transform, make("btCash1", 400, 100, 0.4f, 50, 50).transform };
		screen.BGWarning = make("BGWarning", 400, 240, 6, 800, 480);
		screen.Loading = make("Loading", 400, 240, 0.3f, 100, 100);
		screen.textProductDescribe = add<tk2dTextMesh>("ProductDescribe");
		for(int i=0;i<70;i++)
			frame();
	}
	
	/// <summary>
	/// RunFrame scales this time by Time.timeScale, so at timeScale 0 game time stands still and
	/// only per-frame yields move on.
	/// </summary>
	static void frame(){
		Engine.RunFrame(1 / 60f);
	}
	
	// Presses (Began), holds (Stationary) or releases (Ended) at the middle of the named object, seen
	// through CamGUIMain: with the mouse on WindowsPlayer, else with one finger.
	static void press(string name, TouchPhase phase){
		// First throws when no object has the name, and unlike GameObject.Find it also matches
		// inactive objects.
		Vector3 p = Engine.scene.First(g => g.name == name).transform.position, c = camGUI.transform.position;
		if(Application.platform == RuntimePlatform.WindowsPlayer){
			Input.mousePosition = new Vector3(p.x - c.x, p.y - c.y, 0);
			Input.mouseDown = phase == TouchPhase.Began;
			Input.mouseHeld = phase == TouchPhase.Stationary;
			Input.mouseUp = phase == TouchPhase.Ended;
		}else
			Input.touches = new Touch[]{ new Touch{ position = new Vector2(p.x - c.x, p.y - c.y), phase = phase } };
		// The input lasts this one frame, because RunFrame clears it afterwards.
		frame();
	}
	
	public static void command(string line){
		// The line is split into at most two parts, so the argument keeps its spaces; a missing
		// argument throws on words[1].
		string[] words = line.Trim().Split(new char[]{' '}, 2);
		switch(words[0]){
		// One frame runs so the screen can react to isPause.
		case "pause":
			GlobalVar.isPause = true;
			Time.timeScale = 0;
			frame();
			break;
		// A press frame, then a release frame, then one frame with no input, so whatever the
		// release starts gets a frame to run.
		case "click":
			press(words[1], TouchPhase.Began);
			press(words[1], TouchPhase.Ended);
			frame();
			break;
		case "hold":
			press(words[1], TouchPhase.Stationary);
			break;
		case "escape":
			// The key counts as down in the first frame only.
			Input.keyDown = KeyCode.Escape;
			frame();
			frame();
			break;
		case "frames":
			// A count of 0 or less still runs one frame; a non-number throws FormatException.
			for(int i = Math.Max(1, int.Parse(words[1])); i > 0; i--)
				frame();
			break;
		case "send":
			// Every behaviour on the screen's object receives the message, InAppStore included;
			// when none has the method, an error line is printed instead of an exception.
			screen.gameObject.SendMessage(words[1]);
			frame();
			break;
		default:
			Console.WriteLine("commands: pause, click NAME, hold NAME, escape, frames N, send MESSAGE");
			break;
		}
	}
	
	static string shown(string what, bool show){
		return show ? " | " + what : "";
	}
	
	/// <summary>
	/// What the screen shows, a part a line.
	/// </summary>
	public static string state(){
		// Once the screen's object has left the scene, for example after a level load, only the
		// level is reported.
		if(!Engine.scene.Contains(screen.gameObject))
			return "level " + Application.loadedLevelName;
		ScriptSkillPopup popup = screen.popup.gameObject.GetComponent<ScriptSkillPopup>();
		// Find skips inactive objects, so icon is the first tutorial icon showing, or null when
		// none is.
		GameObject fade = GameObject.Find("iTween Camera Fade"), icon = Enumerable.Range(0,11).Select(n => GameObject.Find("TutorIcon" + n)).FirstOrDefault(g => g != null);
		// Five lines: level and pause, texts, each stat's five tile modes as digits, the popup
		// followed by optional parts, and stats as level=value. The popup counts as parked at y
		// 1000. Substring(9) drops the nine letters of TutorIcon, leaving the icon's number.
		return "level " + Application.loadedLevelName + " | paused " + GlobalVar.isPause + " | timeScale " + Time.timeScale
			+ " | camera " + (GlobalVar.cam.camera.enabled ? "on" : "off") + " | background " + (screen.bg.collider.enabled ? "on" : "off")
			+ "\n" + screen.textShowLevel.shownText + " | " + screen.textShowExp.shownText + " | money " + screen.textShowMoney.shownText + " | " + screen.textShowPoint.text
			+ "\ntiles " + string.Join(" ", stats.Select(s => s + " " + string.Concat(Enumerable.Range(0,5).Select(t => GameObject.Find(s + t).GetComponent<ScriptSkillIcon>().mode))))
			+ "\npopup " + (screen.popup.position.y == 1000 ? "parked" : "shown | " + popup.textName.shownText + " | " + popup.textDescribe.shownText + " | "
				+ popup.textCost.shownText + " | " + (popup.textCost.shownColor.Equals(Color.red) ? "red" : "normal") + " | mode " + popup.mode)
			+ shown("shop", screen.showCashAll[0].renderer.enabled) + shown("Loading", screen.Loading.active) + shown("confirm", screen.showConfirmMainmenu[0].gameObject.active)
			+ shown("warning " + screen.warningInternet.shownText + " alpha " + screen.warningInternet.shownColor.a.ToString("0.00") + " background alpha "
				+ screen.BGWarning.renderer.material.color.a.ToString("0.00"), screen.warningInternet.shownColor.a > 0)
			+ shown("product " + screen.textProductDescribe.shownText, screen.textProductDescribe.gameObject.active)
			+ shown("fade " + (fade == null ? 0 : fade.renderer.material.color.a).ToString("0.00"), fade != null)
			+ shown("tutorial icon " + (icon == null ? "none" : icon.name.Substring(9)), GameObject.Find("TutorIconControl") != null)
			+ "\nstats atk " + GlobalVar.atkLevel + "=" + GlobalVar.atkDamage + " def " + GlobalVar.defLevel + "=" + GlobalVar.defPercent
			+ " combo " + GlobalVar.comboLevel + "=" + GlobalVar.maxCombo + " agi " + GlobalVar.agiLevel + "=" + GlobalVar.agility
			+ " skill " + GlobalVar.skillLevel + "=" + GlobalVar.skillDamage + " | music " + GameObject.Find("XSoundSceneControl").GetComponent<ScriptSoundSceneControl>().volume.ToString("0.00");
	}
}
