/*
 * Runs the in-mission pause screen. When the global pause flag changes, OnGUI shows or hides a
 * background panel, switches the main camera off or on and plays a sound. While paused, it
 * raycasts mouse clicks or a single touch through CamGUIMain and acts on the collider name only if
 * the press and release hit the same collider. Tapping a stat icon opens a popup whose stored
 * (row, tier) pair steers checkMode, BTBuy and BTActive through the GlobalVar.statMode,
 * statReqPoint and statPrice tables. Cash buttons send OpenBuy and show a loading object. Purchase
 * callbacks flash a message. Every timer here is counted down per OnGUI call, not in seconds.
 */
using UnityEngine;
using System.Collections;
public class ScriptGUIMainGame : MonoBehaviour {
	
	public Camera CamGUIMain;
	/// <summary>
	/// Indexed by (int)LocalizeManager.language in Start and in the fade helpers, so it needs one
	/// texture for each language value that can be set.
	/// </summary>
	public Texture[] overScreenTexture;
	
	/// <summary>
	/// Chooses which set of button names updateRay answers: the icon and menu set while false, the
	/// popup set while true. Escape also checks it to decide between closing the popup and
	/// unpausing.
	/// </summary>
	bool popupActive = false;
	public Transform popup;
	/// <summary>
	/// The popup's on-screen position, saved in Start. The popup is hidden by moving it to y = 1000
	/// and shown by moving it back here.
	/// </summary>
	private Vector3 popupPosition;
	
	/// <summary>
	/// The icon name last passed to popupActiveMode. activeStat reads it later to know which tier
	/// to apply.
	/// </summary>
	string nameActive = string.Empty;
	
	/// <summary>
	/// Layout of bg as set up in the scene, captured in Start before bg is collapsed. updatePauseBG
	/// restores these values when the game pauses.
	/// </summary>
	Vector3 posBgOri,scaleBgOri;
	public Transform bg;
	/// <summary>
	/// Where bg is parked, at zero scale, while the game runs.
	/// </summary>
	Vector3 posBgOut = new Vector3(0,0,7.5f);
	
	Camera GlobalCam;
	Collider bgCollider;
	
	public tk2dTextMesh textShowLevel;
	public tk2dTextMesh textShowExp;
	public tk2dTextMesh textShowMoney;
	public UILabel textShowPoint;
	
	/// <summary>
	/// [0] is the stat row 0..4 and [1] is the tier 0..4. checkMode(string) sets them, and they
	/// index every GlobalVar stat table used by the popup buttons.
	/// </summary>
	int[]popupActiveIndex = new int[2]; // stat , mode
	
	public Transform[] showCashAll;
	public Transform[] showConfirmMainmenu;
	
	public AudioClip sf_openUI;
	public AudioClip sf_closeUI;
	public AudioClip sf_buySkill;
	public AudioClip sf_activeSkill;
	
	/// <summary>
	/// Collider name hit on press. A release acts only when it hits a collider with this same name,
	/// so dragging off a button cancels the press.
	/// </summary>
	string tmpTouchName = string.Empty;
	/// <summary>
	/// Grows by 0.05 on each updateRay call. UnPause and Escape need it above 1.0, which takes
	/// about 20 calls after it is reset to 0.
	/// </summary>
	float tCoolDown = 0.0f;
	
	/// <summary>
	/// Sum of statReqPoint for every tier marked 3 (active) in the popup's row, computed by
	/// checkMode. BTActive treats it as the points that are handed back when the active tier
	/// changes.
	/// </summary>
	int tmpPoint;
	
	/// <summary>
	/// Set to 1.0 by activeWarning. OnGUI counts it down by 0.01 per call, then fades the warning
	/// out.
	/// </summary>
	float warningTime = 0.0f;
	
	public tk2dTextMesh warningInternet;
	public Transform[] btCash;
	public GameObject BGWarning;
	
	/// <summary>
	/// Set false after a cash button is pressed and set true again once countimeCanBuy reaches
	/// zero. This stops one tap from sending OpenBuy repeatedly.
	/// </summary>
	bool CanClickBuyCash = true;
	bool CanClickBuyInApp = true;
	
	/// <summary>
	/// Set to 1 on a cash press and reduced by 0.1 per OnGUI call, so the cash buttons unlock after
	/// about 10 calls.
	/// </summary>
	float countimeCanBuy = 0;
	float countTimeBuyInApp = 0;
	
	public GameObject Loading;
	/// <summary>
	/// True from a cash press until CloseLoading. While set, further cash presses are ignored, even
	/// after the click cooldown has ended.
	/// </summary>
	bool isLoading = false;
	
	public tk2dTextMesh textProductDescribe;
	
	/// <summary>
	/// Set to 1.0 by the purchase callbacks and reduced by 0.01 per OnGUI call. The message hides
	/// after about 100 calls.
	/// </summary>
	float CountProducDescript = 0.0f;
	
	/// <summary>
	/// Loads the save, hides every overlay (confirm dialog, cash table, warning, popup, pause
	/// panel, product text, loading) and fades the scene in. It then derives the combat stats from
	/// the saved levels.
	/// </summary>
	void Start () {
		// Must run first, because every GlobalVar value read below and in updateText comes from
		// the loaded save.
		GlobalVar.loadGame();
		
		GlobalCam = GlobalVar.cam.camera;
		// Cached because updatePauseBG turns this collider on and off on every pause change.
		bgCollider = this.bg.collider;
		
		foreach(Transform t in showConfirmMainmenu)
			t.gameObject.active = false;
		// The cash table is hidden by turning off renderers and colliders, not by deactivating
		// objects. The null checks allow children that have only one of the two. OpenBuyTable
		// reverses this.
		foreach(Transform t in showCashAll){
			if(t.renderer != null)
				t.renderer.enabled = false;
			if(t.collider != null)
				t.collider.enabled = false;
		}
		
		// Starts fully transparent. activeWarning sets it to opaque white, and OnGUI fades it back
		// out.
		warningInternet.color = Color.clear;
		warningInternet.Commit();
		
		// Time 0 makes BGWarning's alpha 0 at once. ignoretimescale lets the tween run even when
		// the game is paused.
		iTween.FadeTo(BGWarning,iTween.Hash("alpha",0,"time",0,"ignoretimescale",true));
		
        CamGUIMain.enabled = true;	
		
		// Overlays the language's fade texture and fades it out over 1 second. The helper object
		// iTween creates is destroyed after that same second so it does not stay in the scene.
		iTween.CameraFadeAdd(overScreenTexture[(int)LocalizeManager.language] as Texture2D);
        iTween.CameraFadeFrom(1,1);
		Destroy(GameObject.Find("iTween Camera Fade"),1);
		
		// Remember where the popup belongs, then move it far off screen until an icon is tapped.
		popupPosition = popup.position;
		popup.position = new Vector3(0,1000,0);
		
		// The order matters: the original scale and position must be stored before bg is
		// collapsed. Otherwise updatePauseBG would later "restore" it to zero scale.
		this.bgCollider.enabled = false;
		this.scaleBgOri = bg.localScale;
		this.posBgOri = bg.localPosition;
		this.bg.localScale = Vector3.zero;
		this.bg.localPosition = posBgOut;
		useGUILayout = false;
		// Pushes each saved statMode value to the 25 icons so they show the right state before any
		// input.
		updateStat();
		
		// Each stat is looked up in its value table at the saved level, the same way activeStat
		// sets it when a tier is activated.
		GlobalVar.atkDamage = GlobalVar.atkDamageValue[GlobalVar.atkLevel];
		GlobalVar.defPercent = GlobalVar.defPercentValue[GlobalVar.defLevel];
		GlobalVar.maxCombo = GlobalVar.maxComboValue[GlobalVar.comboLevel];
		GlobalVar.agility = GlobalVar.agilityValue[GlobalVar.agiLevel];
		GlobalVar.skillDamage = GlobalVar.skillDamageValue[GlobalVar.skillLevel];
		
		updateText();
		
		// Hidden until a purchase callback shows it.
		textProductDescribe.gameObject.SetActiveRecursively(false);
		
		Loading.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Runs once per GUI event, and Unity may call OnGUI several times a frame. All the counters
	/// below therefore tick per call, not per second or per frame. Input is handled only while
	/// GlobalVar.isPause is true.
	/// </summary>
	void OnGUI(){
		updatePauseBG();
		if(GlobalVar.isPause){
			updateRay();
			updateText();
		}
		
		// Every btCash entry is hidden on every call, so these buttons never stay visible. This
		// assumes each entry has both a renderer and a collider.
		foreach(Transform t in btCash){
			if(t.renderer.enabled){
				t.renderer.enabled = false;
				t.collider.enabled = false;
			}
		}
		
		// Cash click cooldown: 1.0 minus 0.1 per call reaches zero after about 10 calls.
		if(!CanClickBuyCash){
			countimeCanBuy -= 0.1f;
			if(countimeCanBuy <= 0){
				CanClickBuyCash = true;
			}
		}
		
		if(!CanClickBuyInApp){
			countTimeBuyInApp -= 0.1f;
			if(countTimeBuyInApp <= 0){
				CanClickBuyInApp = true;
			}
		}
		
		//productDescribe
		if(textProductDescribe.gameObject.active){
			// The product message counts down from 1.0 at 0.01 per call and then deactivates
			// itself.
			if(CountProducDescript > 0)
				CountProducDescript -= 0.01f;
			else
				textProductDescribe.gameObject.SetActiveRecursively(false);
		}
		
		// The warning stays fully visible while warningTime runs down. After that, each call
		// subtracts 0.03 from every colour channel, alpha included, of both the text and BGWarning
		// until the text's alpha reaches zero.
		if(warningTime > 0.0f){
			warningTime -= 0.01f;
		}else{
			if(warningInternet.color.a > 0){
				warningInternet.color -= Color.white * 0.03f;
				warningInternet.Commit();
				BGWarning.renderer.material.color -= Color.white * 0.03f;
			}
		}
	}
	
	// UpdatePause
	void updatePauseBG(){
		// GlobalCam.enabled serves as the record of whether the panel is shown. The open steps run
		// only when the game is paused and that camera is still on, and the close steps only in
		// the reverse case. As a result, each sound plays once per change instead of on every
		// call.
		if(GlobalVar.isPause){
			if(this.GlobalCam.enabled){
				this.bgCollider.enabled = true; // on click
				bg.localScale = this.scaleBgOri;
				bg.localPosition = this.posBgOri;
				this.GlobalCam.enabled = false;
				
				AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
			}
		}else{
			if(!this.GlobalCam.enabled){
				this.GlobalCam.enabled = true;
				bg.localScale = Vector3.zero;
				bg.localPosition = posBgOut;
				this.bgCollider.enabled = false; // off click
				
				AudioSource.PlayClipAtPoint(sf_closeUI,Vector3.zero,GlobalVar.soundVolume);
			}
		}
	}
	
	/// <summary>
	/// Only called while paused. Desktop builds (editor, web player, Windows) read the left mouse
	/// button; any other platform reads touches. Both paths use the same press/release name match
	/// and a 10-unit ray from CamGUIMain.
	/// </summary>
	void updateRay(){
		// Advances the cooldown that guards UnPause and Escape.
		tCoolDown += 0.05f;
		//PC
		if(Application.isEditor || Application.isWebPlayer || Application.platform == RuntimePlatform.WindowsPlayer){
			if(Input.GetMouseButtonDown(0)){
				//Shoot out our ray in the last place where we touched the screen
				RaycastHit findCollider;
				// A press that hits nothing clears tmpTouchName. A release then cannot match it,
				// because a release is handled only when its ray hits a collider.
				if(Physics.Raycast(CamGUIMain.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0)),out findCollider,10f))
				{//Define Objects
					tmpTouchName = findCollider.collider.name;
							
				}else{
					tmpTouchName = string.Empty;
				}
				
			}else if(Input.GetMouseButtonUp(0)){
				RaycastHit findCollider;
				if(Physics.Raycast(CamGUIMain.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0)),  out findCollider,10f))
				{//Define Objects
					Collider tmp = findCollider.collider;
					
					// Fires only if the release lands on the collider that was pressed. Comparison
					// is by name, so two colliders with the same name count as a match.
					if(tmpTouchName==tmp.name){
						string _name = tmp.name;
						// Main pause panel: unpause, cash, skill icons and the main-menu
						// confirmation.
						if(!popupActive){
							
							if(_name == "UnPause"){
									// Ignored until the cooldown passes, so a tap made right after
									// an unpause or popup close cannot trigger it. After setting
									// isPause false, the next OnGUI call's updatePauseBG hides the
									// panel and turns GlobalCam back on.
									if(tCoolDown>1.0f){
										if(GameObject.FindGameObjectsWithTag("Monster").Length > 0 && LunarAdmob.cur != null)
										{
											LunarAdmob.cur.HideBanner();
										}
										GlobalVar.isPause = false;
										Time.timeScale = 1;
										tCoolDown = 0.0f;
										
										// In the tutorial scene the tutorial controller is told to
										// show icon 10.
										if(Application.loadedLevelName=="MissionTutorial"){
											GameObject.Find("TutorIconControl").SendMessage("activeIcon",10);
											
										}		
									}
							}
							//Cash
							else if(_name == "BTCash1"){
								// Sends OpenBuy to this GameObject and shows Loading. isLoading
								// then blocks further cash presses until CloseLoading runs, for
								// example from ExitCash.
								if(CanClickBuyCash && !isLoading){
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
								this.gameObject.SendMessage("OpenBuy");
								
								CanClickBuyCash = false;
								countimeCanBuy = 1;
									Loading.SetActiveRecursively(true);
									isLoading = true;
								}
								
							}else if(_name == "ExitCash"){
								// Closes the loading view and the cash table by turning off
								// renderers and colliders, matching how Start hid them.
								CloseLoading();
								foreach(Transform t in showCashAll){
									if(t.renderer != null)
										t.renderer.enabled = false;
									if(t.collider != null)
										t.collider.enabled = false;
								}
								AudioSource.PlayClipAtPoint(sf_closeUI,Vector3.zero,GlobalVar.soundVolume);
							//ability
							}else if(_name == "atk0"){ //click on skill
								// Every skill icon name opens the popup for that tier.
								// popupActiveMode reads the row and tier from the name itself.
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "atk1"){ //click on skill
								popupActiveMode(_name);	
								// Tier-1 icons also advance the tutorial: in tutorial state 1,
								// icon 3 is shown.
								if(Application.loadedLevelName=="MissionTutorial"){
									if(ScriptTutorialIconControl.stateTu == 1){	
										GameObject.Find("TutorIconControl").SendMessage("activeIcon",3);									
									}
								}
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "atk2"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "atk3"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "atk4"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "def0"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "def1"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
								if(Application.loadedLevelName=="MissionTutorial"){
									if(ScriptTutorialIconControl.stateTu == 1){	
										GameObject.Find("TutorIconControl").SendMessage("activeIcon",3);									
									}
								}
							}else if(_name == "def2"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "def3"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "def4"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "combo0"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "combo1"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
								if(Application.loadedLevelName=="MissionTutorial"){
									if(ScriptTutorialIconControl.stateTu == 1){	
										GameObject.Find("TutorIconControl").SendMessage("activeIcon",3);									
									}
								}
							}else if(_name == "combo2"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "combo3"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "combo4"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "agi0"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "agi1"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
								if(Application.loadedLevelName=="MissionTutorial"){
									if(ScriptTutorialIconControl.stateTu == 1){	
										GameObject.Find("TutorIconControl").SendMessage("activeIcon",3);									
									}
								}
							}else if(_name == "agi2"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "agi3"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "agi4"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "skill0"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "skill1"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
								if(Application.loadedLevelName=="MissionTutorial"){
									if(ScriptTutorialIconControl.stateTu == 1){	
										GameObject.Find("TutorIconControl").SendMessage("activeIcon",3);									
									}
								}
							}else if(_name == "skill2"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "skill3"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "skill4"){ //click on skill
								popupActiveMode(_name);
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "MainMenuIcon"){
								// In this mouse path the game is saved when the confirmation
								// opens. The touch path saves on btShowYes instead.
								GlobalVar.saveGame();
								foreach(Transform t in showConfirmMainmenu)
									t.gameObject.active = true;
									
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
							}else if( _name == "btShowYes"){
								foreach(Transform t in showConfirmMainmenu)
									t.gameObject.active = false;
								// After the whole dialog is deactivated, element 0's renderer and
								// collider are switched on again before fadeOutExit starts loading
								// MainMenu.
								this.showConfirmMainmenu[0].renderer.enabled = true;
								this.showConfirmMainmenu[0].collider.enabled = true;
								StartCoroutine(fadeOutExit());
								
								// Save Continue
								if(Application.loadedLevelName != "MissionTutorial" && Application.loadedLevelName != "MissionArena"){
									PlayerPrefs.SetInt("continue",1);
									PlayerPrefs.SetString("continueMission",Application.loadedLevelName);
								}
								
								AudioSource.PlayClipAtPoint(sf_activeSkill,Vector3.zero,GlobalVar.soundVolume);
								// This message is sent only in the mouse path. GameObject.Find
								// requires an object with this name in the scene.
								GameObject.Find("XSoundSceneControl").SendMessage("changeSceneMusicDown");
							}else if( _name == "btShowNo"){
								foreach(Transform t in showConfirmMainmenu)
									t.gameObject.active = false;	
								
								AudioSource.PlayClipAtPoint(sf_closeUI,Vector3.zero,GlobalVar.soundVolume);
							}
							// Runs after any matched release in this branch, so icon states are
							// redrawn even when the tap changed nothing.
							updateStat();
						}else{
							//menu/////////////////
							if(_name == "ExitPopupIcon"){
								CloseLoading();
								popupDeactiveMode();
								tCoolDown = 0;
								AudioSource.PlayClipAtPoint(sf_closeUI,Vector3.zero,GlobalVar.soundVolume);
							}else if(_name == "BTActive"){
								// Affordable when statPoint minus (cost of this tier minus the
								// refund tmpPoint from the last checkMode) is not negative.
								// Example: statPoint 3, tier cost 5, active tier cost 4 gives 3 -
								// (5 - 4) = 2, so it passes. The loop refunds 4 (statPoint becomes
								// 7), demotes that tier from 3 to 2, and the next lines charge 5,
								// leaving 2.
								if(GlobalVar.statPoint-(GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]] - tmpPoint) >= 0){
									for(int i=0;i<5;i++){
										if(GlobalVar.statMode[popupActiveIndex[0],i] == 3){
											GlobalVar.statMode[popupActiveIndex[0],i] = 2;
											GlobalVar.statPoint = GlobalVar.statPoint + GlobalVar.statReqPoint[popupActiveIndex[0],i];
										}
									}
									// At most one tier per row is marked 3, because the loop above
									// first demoted any others.
									GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]] = 3;
							GlobalVar.statPoint = GlobalVar.statPoint - GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]];
									checkMode();
									activeStat();
									// Set before popupDeactiveMode, which turns tutorial state 3
									// into 4 and shows icon 6.
									ScriptTutorialIconControl.stateTu = 3;
									popupDeactiveMode();
									AudioSource.PlayClipAtPoint(sf_activeSkill,Vector3.zero,GlobalVar.soundVolume);
								}
							}else if(_name == "BTBuy"){
								// Charges statPrice only if money stays at zero or above. The tier
								// becomes 2, so it can be activated, and the next tier becomes 4,
								// so it can be bought. Tier 4 has no next tier, so nothing is
								// unlocked after it. checkMode then redraws the popup in its new
								// state.
								if(GlobalVar.money-GlobalVar.statPrice[popupActiveIndex[0],popupActiveIndex[1]] >= 0){
									GlobalVar.money = GlobalVar.money - GlobalVar.statPrice[popupActiveIndex[0],popupActiveIndex[1]];
									GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]] = 2;
									if(popupActiveIndex[1]!=4)GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]+1] = 4;
									checkMode();
									
									// The first purchase in the tutorial moves from state 1 to 2
									// and shows icon 4.
									if(Application.loadedLevelName=="MissionTutorial"){
										if(ScriptTutorialIconControl.stateTu == 1){	
											GameObject.Find("TutorIconControl").SendMessage("activeIcon",4);
											ScriptTutorialIconControl.stateTu = 2;
										}
										
									}
									AudioSource.PlayClipAtPoint(sf_buySkill,Vector3.zero,GlobalVar.soundVolume);
								}
							//Cash
							}else if(_name == "BTCash2"){
								if(CanClickBuyCash && !isLoading){
								AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
								this.gameObject.SendMessage("OpenBuy");
								
								CanClickBuyCash = false;
								countimeCanBuy = 1;
									Loading.SetActiveRecursively(true);
									isLoading = true;
								}
							}else if(_name == "ExitCash"){
								CloseLoading();
								foreach(Transform t in showCashAll){
									if(t.renderer != null)
										t.renderer.enabled = false;
									if(t.collider != null)
										t.collider.enabled = false;
								}
								AudioSource.PlayClipAtPoint(sf_closeUI,Vector3.zero,GlobalVar.soundVolume);
							}
							
						}
						
					}
					
				}else{
					tmpTouchName = string.Empty;
				}
				
			}else{
				// Holding on UnPause hides the banner on every frame of the hold, where a monster
				// exists and LunarAdmob.cur is set, as on the release.
				if(Input.GetMouseButton(0)){ // hold
				RaycastHit findCollider;
					if(Physics.Raycast(CamGUIMain.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0)),out findCollider,10f))
					{//Define Objects
						if(findCollider.collider.name=="UnPause"){
							if(GameObject.FindGameObjectsWithTag("Monster").Length > 0 && LunarAdmob.cur != null)
							{
								LunarAdmob.cur.HideBanner();
							}
						}
					}
					
				}
			}
		//Device
		}else{
			// Handles only the case of exactly one finger on screen. With two or more touches
			// nothing is processed, including releases, so a press can be left unmatched.
			if(Input.touchCount == 1){
				//1 finger	
				foreach (Touch tmp_touch in Input.touches) {
					if(tmp_touch.phase == TouchPhase.Began){
						RaycastHit findCollider;
						if(Physics.Raycast(CamGUIMain.ScreenPointToRay(new Vector3(tmp_touch.position.x,tmp_touch.position.y,0)),  out findCollider,10f))
						{//Define Objects
							tmpTouchName = findCollider.collider.name;
						}else{
							tmpTouchName = string.Empty;
						}
						
					}else if(tmp_touch.phase == TouchPhase.Ended){
						RaycastHit findCollider;
						if(Physics.Raycast(CamGUIMain.ScreenPointToRay(new Vector3(tmp_touch.position.x,tmp_touch.position.y,0)),  out findCollider,10f))
						{//Define Objects
							Collider tmp = findCollider.collider;
							
							if(tmpTouchName==tmp.name){
								string _name = tmp.name;
								if(!popupActive){
									
									if(_name == "UnPause"){
											if(tCoolDown>1.0f){
												if(GameObject.FindGameObjectsWithTag("Monster").Length > 0 && LunarAdmob.cur != null)
												{
													LunarAdmob.cur.HideBanner();
												}
												GlobalVar.isPause = false;
												Time.timeScale = 1;
												tCoolDown = 0.0f;
												if(Application.loadedLevelName=="MissionTutorial"){
													GameObject.Find("TutorIconControl").SendMessage("activeIcon",10);
													
												}
											}
									}
									//Cash
									else if(_name == "BTCash1"){
										if(CanClickBuyCash && !isLoading){
											AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
											this.gameObject.SendMessage("OpenBuy");
											
											CanClickBuyCash = false;
											countimeCanBuy = 1;
											Loading.SetActiveRecursively(true);
											isLoading = true;
										}
									}else if(_name == "ExitCash"){
										CloseLoading();
										foreach(Transform t in showCashAll){
											if(t.renderer != null)
												t.renderer.enabled = false;
											if(t.collider != null)
												t.collider.enabled = false;
										}
										AudioSource.PlayClipAtPoint(sf_closeUI,Vector3.zero,GlobalVar.soundVolume);
									//ability
									}else if(_name == "atk0"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "atk1"){ //click on skill
										popupActiveMode(_name);
										if(Application.loadedLevelName=="MissionTutorial"){
											if(ScriptTutorialIconControl.stateTu == 1){	
												GameObject.Find("TutorIconControl").SendMessage("activeIcon",3);									
											}
										}
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "atk2"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "atk3"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "atk4"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "def0"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "def1"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
										if(Application.loadedLevelName=="MissionTutorial"){
											if(ScriptTutorialIconControl.stateTu == 1){	
												GameObject.Find("TutorIconControl").SendMessage("activeIcon",3);									
											}
										}
									}else if(_name == "def2"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "def3"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "def4"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "combo0"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "combo1"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
										if(Application.loadedLevelName=="MissionTutorial"){
											if(ScriptTutorialIconControl.stateTu == 1){	
												GameObject.Find("TutorIconControl").SendMessage("activeIcon",3);									
											}
										}
									}else if(_name == "combo2"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "combo3"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "combo4"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "agi0"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "agi1"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
										if(Application.loadedLevelName=="MissionTutorial"){
											if(ScriptTutorialIconControl.stateTu == 1){	
												GameObject.Find("TutorIconControl").SendMessage("activeIcon",3);									
											}
										}
									}else if(_name == "agi2"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "agi3"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "agi4"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "skill0"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "skill1"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
										if(Application.loadedLevelName=="MissionTutorial"){
											if(ScriptTutorialIconControl.stateTu == 1){	
												GameObject.Find("TutorIconControl").SendMessage("activeIcon",3);									
											}
										}
									}else if(_name == "skill2"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "skill3"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "skill4"){ //click on skill
										popupActiveMode(_name);
										AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "MainMenuIcon"){
										foreach(Transform t in showConfirmMainmenu)
											t.gameObject.active = true;
											AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
									}else if( _name == "btShowYes"){
										// Saving happens here in the touch path, just before the
										// scene starts to fade to MainMenu.
										GlobalVar.saveGame();
										foreach(Transform t in showConfirmMainmenu)
											t.gameObject.active = false;
										this.showConfirmMainmenu[0].renderer.enabled = true;
										this.showConfirmMainmenu[0].collider.enabled = true;
										StartCoroutine(fadeOutExit());
										
										// Save Continue
										if(Application.loadedLevelName != "MissionTutorial" && Application.loadedLevelName != "MissionArena"){
											PlayerPrefs.SetInt("continue",1);
											PlayerPrefs.SetString("continueMission",Application.loadedLevelName);
										}
										
										AudioSource.PlayClipAtPoint(sf_activeSkill,Vector3.zero,GlobalVar.soundVolume);
									}else if( _name == "btShowNo"){
										foreach(Transform t in showConfirmMainmenu)
											t.gameObject.active = false;	
										
										AudioSource.PlayClipAtPoint(sf_closeUI,Vector3.zero,GlobalVar.soundVolume);
									}
									// Redraws the icons after every matched release outside the
									// popup, as in the mouse path.
									updateStat();
								}else{
									//menu/////////////////
									if(_name == "ExitPopupIcon"){
										CloseLoading();
										popupDeactiveMode();
										tCoolDown = 0;
										AudioSource.PlayClipAtPoint(sf_closeUI,Vector3.zero,GlobalVar.soundVolume);
									}else if(_name == "BTActive"){
										if(GlobalVar.statPoint-(GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]] - tmpPoint) >= 0){
											for(int i=0;i<5;i++){
												if(GlobalVar.statMode[popupActiveIndex[0],i] == 3){
													GlobalVar.statMode[popupActiveIndex[0],i] = 2;
													GlobalVar.statPoint = GlobalVar.statPoint + GlobalVar.statReqPoint[popupActiveIndex[0],i];
												}
											}
											GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]] = 3;
									GlobalVar.statPoint = GlobalVar.statPoint - GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]];
											checkMode();
											activeStat();
											ScriptTutorialIconControl.stateTu = 3;
											popupDeactiveMode();
											AudioSource.PlayClipAtPoint(sf_activeSkill,Vector3.zero,GlobalVar.soundVolume);
										}
									}else if(_name == "BTBuy"){
										if(GlobalVar.money-GlobalVar.statPrice[popupActiveIndex[0],popupActiveIndex[1]] >= 0){
											GlobalVar.money = GlobalVar.money - GlobalVar.statPrice[popupActiveIndex[0],popupActiveIndex[1]];
											GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]] = 2;
											if(popupActiveIndex[1]!=4)GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]+1] = 4;
											checkMode();
											
											if(Application.loadedLevelName=="MissionTutorial"){
												if(ScriptTutorialIconControl.stateTu == 1){	
													GameObject.Find("TutorIconControl").SendMessage("activeIcon",4);
													ScriptTutorialIconControl.stateTu = 2;
												}
												
											}
											AudioSource.PlayClipAtPoint(sf_buySkill,Vector3.zero,GlobalVar.soundVolume);
										}
									//cash
									}else if(_name == "BTCash2"){
										if(CanClickBuyCash && !isLoading){
											AudioSource.PlayClipAtPoint(sf_openUI,Vector3.zero,GlobalVar.soundVolume);
											this.gameObject.SendMessage("OpenBuy");
											
											CanClickBuyCash = false;
											countimeCanBuy = 1;
											Loading.SetActiveRecursively(true);
											isLoading = true;
										}
									}else if(_name == "ExitCash"){
										CloseLoading();
										foreach(Transform t in showCashAll){
											if(t.renderer != null)
												t.renderer.enabled = false;
											if(t.collider != null)
												t.collider.enabled = false;
										}
										AudioSource.PlayClipAtPoint(sf_closeUI,Vector3.zero,GlobalVar.soundVolume);
									}
									
									
								}// end inpopup
								
							}
							
						}else{
							tmpTouchName = string.Empty;
						}
						
					}else if(tmp_touch.phase == TouchPhase.Stationary){
						RaycastHit findCollider;
						if(Physics.Raycast(CamGUIMain.ScreenPointToRay(new Vector3(tmp_touch.position.x,tmp_touch.position.y,0)),  out findCollider,10f))
						{//Define Objects
							if(findCollider.collider.name=="UnPause"){
								CloseLoading();
							}
						}
						
					}
				}
			} // end 1 finger
		}
		
		// Works on every platform but needs the same cooldown as UnPause. It closes the popup if
		// one is open; otherwise it unpauses. Unlike the UnPause button, it does not hide the
		// banner.
		if(Input.GetKeyDown(KeyCode.Escape) && tCoolDown>1.0f){
			if(popupActive){
				popupDeactiveMode();
				tCoolDown = 0;
				AudioSource.PlayClipAtPoint(sf_closeUI,Vector3.zero,GlobalVar.soundVolume);
			}else{
			
				GlobalVar.isPause = false;
				Time.timeScale = 1;
				tCoolDown = 0.0f;
				if(Application.loadedLevelName=="MissionTutorial"){
					GameObject.Find("TutorIconControl").SendMessage("activeIcon",10);
				}
			}
		}
	}
	
	/// <summary>
	/// Clears isLoading so the cash buttons work again, and hides the loading object.
	/// </summary>
	void CloseLoading(){
		this.isLoading = false;
		this.Loading.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Applies the tier named in nameActive: sets that row's level, looks up its derived value in
	/// the matching table, and reports the choice through PlaytomicManager. Only the 25 names
	/// atk0..skill4 are matched; any other name changes nothing but still marks the sword changed
	/// and saves.
	/// </summary>
	void activeStat(){
	
		if(nameActive == "atk0"){ //click on skill
			GlobalVar.atkLevel = 0;
			GlobalVar.atkDamage = GlobalVar.atkDamageValue[GlobalVar.atkLevel];
			PlaytomicManager.ClickActiveAtkLv1();
		}else if(nameActive == "atk1"){ //click on skill
			GlobalVar.atkLevel = 1;
			GlobalVar.atkDamage = GlobalVar.atkDamageValue[GlobalVar.atkLevel];
			PlaytomicManager.ClickActiveAtkLv2();
		}else if(nameActive == "atk2"){ //click on skill
			GlobalVar.atkLevel = 2;
			GlobalVar.atkDamage = GlobalVar.atkDamageValue[GlobalVar.atkLevel];
			PlaytomicManager.ClickActiveAtkLv3();
		}else if(nameActive == "atk3"){ //click on skill
			GlobalVar.atkLevel = 3;
			GlobalVar.atkDamage = GlobalVar.atkDamageValue[GlobalVar.atkLevel];
			PlaytomicManager.ClickActiveAtkLv4();
		}else if(nameActive == "atk4"){ //click on skill
			GlobalVar.atkLevel = 4;
			GlobalVar.atkDamage = GlobalVar.atkDamageValue[GlobalVar.atkLevel];
			PlaytomicManager.ClickActiveAtkLv5();
			// Tier 4 of each row unlocks an achievement once. The PlayerPrefs flag keeps it from
			// being added again, and the display name is queued only for English or Chinese.
			if(PlayerPrefs.GetInt("aDestroyer") < 1)
			{	PlayerPrefs.SetInt("aDestroyer", 1);
				if(LocalizeManager.language == Language.En)
					GlobalVar.achiveUnlock.Add("Destroyer");
				else if(LocalizeManager.language == Language.Cn)
					GlobalVar.achiveUnlock.Add("毁灭者");
			}
		}else if(nameActive == "def0"){ //click on skill
			GlobalVar.defLevel = 0;
			GlobalVar.defPercent = GlobalVar.defPercentValue[GlobalVar.defLevel];
			PlaytomicManager.ClickActiveDefLv1();
		}else if(nameActive == "def1"){ //click on skill
			GlobalVar.defLevel = 1;
			GlobalVar.defPercent = GlobalVar.defPercentValue[GlobalVar.defLevel];
			PlaytomicManager.ClickActiveDefLv2();
		}else if(nameActive == "def2"){ //click on skill
			GlobalVar.defLevel = 2;
			GlobalVar.defPercent = GlobalVar.defPercentValue[GlobalVar.defLevel];
			PlaytomicManager.ClickActiveDefLv3();
		}else if(nameActive == "def3"){ //click on skill
			GlobalVar.defLevel = 3;
			GlobalVar.defPercent = GlobalVar.defPercentValue[GlobalVar.defLevel];
			PlaytomicManager.ClickActiveDefLv4();
		}else if(nameActive == "def4"){ //click on skill
			GlobalVar.defLevel = 4;
			GlobalVar.defPercent = GlobalVar.defPercentValue[GlobalVar.defLevel];
			PlaytomicManager.ClickActiveDefLv5();
			if(PlayerPrefs.GetInt("aGuardian") < 1)
			{	PlayerPrefs.SetInt("aGuardian", 1);
				if(LocalizeManager.language == Language.En)
					GlobalVar.achiveUnlock.Add("Guardian");
				else if(LocalizeManager.language == Language.Cn)
					GlobalVar.achiveUnlock.Add("守卫者");
			}
		}else if(nameActive == "combo0"){ //click on skill
			GlobalVar.comboLevel = 0;
			GlobalVar.maxCombo = GlobalVar.maxComboValue[GlobalVar.comboLevel];
			PlaytomicManager.ClickActiveComboLv1();
		}else if(nameActive == "combo1"){ //click on skill
			GlobalVar.comboLevel = 1;
			GlobalVar.maxCombo = GlobalVar.maxComboValue[GlobalVar.comboLevel];
			PlaytomicManager.ClickActiveComboLv2();
		}else if(nameActive == "combo2"){ //click on skill
			GlobalVar.comboLevel = 2;
			GlobalVar.maxCombo = GlobalVar.maxComboValue[GlobalVar.comboLevel];
			PlaytomicManager.ClickActiveComboLv3();
		}else if(nameActive == "combo3"){ //click on skill
			GlobalVar.comboLevel = 3;
			GlobalVar.maxCombo = GlobalVar.maxComboValue[GlobalVar.comboLevel];
			PlaytomicManager.ClickActiveComboLv4();
		}else if(nameActive == "combo4"){ //click on skill
			GlobalVar.comboLevel = 4;
			GlobalVar.maxCombo = GlobalVar.maxComboValue[GlobalVar.comboLevel];
			PlaytomicManager.ClickActiveComboLv5();
			if(PlayerPrefs.GetInt("aBladeDancer") < 1)
			{	PlayerPrefs.SetInt("aBladeDancer", 1);
				if(LocalizeManager.language == Language.En)
					GlobalVar.achiveUnlock.Add("Blade Dancer");
				else if(LocalizeManager.language == Language.Cn)
					GlobalVar.achiveUnlock.Add("剑舞者");
			}
		}else if(nameActive == "agi0"){ //click on skill
			GlobalVar.agiLevel = 0;
			GlobalVar.agility = GlobalVar.agilityValue[GlobalVar.agiLevel];
			PlaytomicManager.ClickActiveAgiLv1();
		}else if(nameActive == "agi1"){ //click on skill
			GlobalVar.agiLevel = 1;
			GlobalVar.agility = GlobalVar.agilityValue[GlobalVar.agiLevel];
			PlaytomicManager.ClickActiveAgiLv2();
		}else if(nameActive == "agi2"){ //click on skill
			GlobalVar.agiLevel = 2;
			GlobalVar.agility = GlobalVar.agilityValue[GlobalVar.agiLevel];
			PlaytomicManager.ClickActiveAgiLv3();
		}else if(nameActive == "agi3"){ //click on skill
			GlobalVar.agiLevel = 3;
			GlobalVar.agility = GlobalVar.agilityValue[GlobalVar.agiLevel];
			PlaytomicManager.ClickActiveAgiLv4();
		}else if(nameActive == "agi4"){ //click on skill
			GlobalVar.agiLevel = 4;
			GlobalVar.agility = GlobalVar.agilityValue[GlobalVar.agiLevel];
			PlaytomicManager.ClickActiveAgiLv5();	
			if(PlayerPrefs.GetInt("aWindRunner") < 1)
			{	PlayerPrefs.SetInt("aWindRunner", 1);
				if(LocalizeManager.language == Language.En)
					GlobalVar.achiveUnlock.Add("Wind Runner");
				else if(LocalizeManager.language == Language.Cn)
					GlobalVar.achiveUnlock.Add("风行者");
			}	
		}else if(nameActive == "skill0"){ //click on skill
			GlobalVar.skillLevel = 0;
			GlobalVar.skillDamage = GlobalVar.skillDamageValue[GlobalVar.skillLevel];
			PlaytomicManager.ClickActiveSkillLv1();
		}else if(nameActive == "skill1"){ //click on skill
			GlobalVar.skillLevel = 1;
			GlobalVar.skillDamage = GlobalVar.skillDamageValue[GlobalVar.skillLevel];
			PlaytomicManager.ClickActiveSkillLv2();
		}else if(nameActive == "skill2"){ //click on skill
			GlobalVar.skillLevel = 2;
			GlobalVar.skillDamage = GlobalVar.skillDamageValue[GlobalVar.skillLevel];
			PlaytomicManager.ClickActiveSkillLv3();
		}else if(nameActive == "skill3"){ //click on skill
			GlobalVar.skillLevel = 3;
			GlobalVar.skillDamage = GlobalVar.skillDamageValue[GlobalVar.skillLevel];
			PlaytomicManager.ClickActiveSkillLv4();
		}else if(nameActive == "skill4"){ //click on skill
			GlobalVar.skillLevel = 4;
			GlobalVar.skillDamage = GlobalVar.skillDamageValue[GlobalVar.skillLevel];
			PlaytomicManager.ClickActiveSkillLv5();
			if(PlayerPrefs.GetInt("aTemplar") < 1)
				{	PlayerPrefs.SetInt("aTemplar", 1);
					if(LocalizeManager.language == Language.En)
						GlobalVar.achiveUnlock.Add("Templar");
					else if(LocalizeManager.language == Language.Cn)
						GlobalVar.achiveUnlock.Add("圣堂武士");
					}
		}
		
		// Marks the stats as changed and saves immediately, so the new active tier survives even
		// if the mission is left without another save.
		GlobalVar.isChangeSword = true;
		GlobalVar.saveGame();
	}
	
	//Cash
	void OpenBuyTable(){
		this.Loading.SetActiveRecursively(false);
		Debug.Log("ShowBuyTable");
		foreach(Transform t in showCashAll){
			if(t.renderer!=null)t.renderer.enabled = true;
			if(t.collider!=null)t.collider.enabled = true;
		}
	}
	
	
	//////////////
	void activeWarning(){
		// Shows the warning at full strength. warningTime 1.0 holds it for about 100 OnGUI calls,
		// after which OnGUI fades it out.
		warningInternet.color = Color.white;
		warningInternet.Commit();
		
		warningTime = 1.0f;
		// Dark backdrop at 0.7 alpha. OnGUI's fade subtracts 0.03 per call from all its channels.
		BGWarning.renderer.material.color = new Color(0,0,0,0.7f);
	}
	
	//popupActiveMode
	void popupActiveMode(string _name){
		nameActive = _name;
		popup.SendMessage("messageShowDes",_name);
		checkMode(_name);
		popupActive = true;
		popup.position = popupPosition;
	}
	
	/// <summary>
	/// Redraws the popup for the tier already stored in popupActiveIndex, after a buy or
	/// activation. Unlike checkMode(string), its price-mode text has no brackets and no
	/// affordability check. It ends by refreshing all icons.
	/// </summary>
	void checkMode(){
		if(GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]] == 2){
			popup.SendMessage("messageMode",2);
			// Recomputed from the current table so BTActive's refund matches what is active now.
			tmpPoint = 0;
			for(int i=0;i<5;i++){
				if(GlobalVar.statMode[popupActiveIndex[0],i] == 3){
					tmpPoint += GlobalVar.statReqPoint[popupActiveIndex[0],i];
				}
			}
			// Shows the net point change. Example: tier cost 5 with tmpPoint 4 shows "(-1Point)".
			// Tier cost 3 with tmpPoint 4 falls into the else branch and shows "(+1Point)". Only
			// English and Chinese get text.
			if(GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]]-tmpPoint > 0){
				if(LocalizeManager.language==Language.En){
					popup.SendMessage("messageShow","(-"+(GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]]-tmpPoint).ToString()+"Point)");
				}else if(LocalizeManager.language==Language.Cn){
					popup.SendMessage("messageShow","(-"+(GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]]-tmpPoint).ToString()+"点数)");
				}
			}else{
				if(LocalizeManager.language==Language.En){
					popup.SendMessage("messageShow","(+"+Mathf.Abs(GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]]-tmpPoint).ToString()+"Point)");
				}else if(LocalizeManager.language==Language.Cn){
					popup.SendMessage("messageShow","(+"+Mathf.Abs(GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]]-tmpPoint).ToString()+"点数)");
				}
			}
			// Same test as BTActive. When it fails, the popup text turns red and the popup is
			// switched to mode 4.
			if(GlobalVar.statPoint-(GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]] - tmpPoint) < 0){
				popup.SendMessage("messageColor",Color.red);
				popup.SendMessage("messageMode",4);
			}
			
		}else if(GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]] == 3){
			// Mode 3 in the table means this tier is the active one, and the popup is sent mode 1.
			popup.SendMessage("messageMode",1);
			if(LocalizeManager.language==Language.En){
					popup.SendMessage("messageShow","(Is Active)");
			}else if(LocalizeManager.language==Language.Cn){
					popup.SendMessage("messageShow","(已激活)");
			}
			
		}else if(GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]] == 4){
			popup.SendMessage("messageMode",3);
			popup.SendMessage("messageShow","$"+GlobalVar.statPrice[popupActiveIndex[0],popupActiveIndex[1]].ToString());
		}
		
		updateStat();
	}
	
	/// <summary>
	/// Reads the row from the name's second character: 't' atk, 'e' def, 'o' combo, 'g' agi, 'k'
	/// skill; any other character falls back to row 0. The tier comes from the last character, so
	/// "combo3" gives row 2, tier 3. A name that does not end in a digit makes int.Parse throw.
	/// </summary>
	void checkMode(string _name){
		//atk0
		//define mode
		int _stat = 0;
		if(_name[1]=='t'){
			_stat = 0;
		}else if(_name[1]=='e'){
			_stat = 1;
		}else if(_name[1]=='o'){
			_stat = 2;
		}else if(_name[1]=='g'){
			_stat = 3;
		}else if(_name[1]=='k'){
			_stat = 4;
		}
		
		popupActiveIndex[0] = _stat;
		popupActiveIndex[1] = int.Parse(_name[(_name.Length-1)].ToString());
		
		// Table mode 2 (bought, not active): show the net point cost, and mark it red with popup
		// mode 4 if statPoint cannot cover it.
		if(GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]] == 2){
			popup.SendMessage("messageMode",2);
			tmpPoint = 0;
			for(int i=0;i<5;i++){
				if(GlobalVar.statMode[popupActiveIndex[0],i] == 3){
					tmpPoint += GlobalVar.statReqPoint[popupActiveIndex[0],i];
				}
			}
			if(GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]]-tmpPoint > 0){
				if(LocalizeManager.language==Language.En){
					popup.SendMessage("messageShow","(-"+(GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]]-tmpPoint).ToString()+"Point)");
				}else if(LocalizeManager.language==Language.Cn){
					popup.SendMessage("messageShow","(-"+(GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]]-tmpPoint).ToString()+"点数)");
				}
			}else{
				if(LocalizeManager.language==Language.En){
					popup.SendMessage("messageShow","(+"+Mathf.Abs(GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]]-tmpPoint).ToString()+"Point)");
				}else if(LocalizeManager.language==Language.Cn){
					popup.SendMessage("messageShow","(+"+Mathf.Abs(GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]]-tmpPoint).ToString()+"点数)");
				}
			}
			if(GlobalVar.statPoint-(GlobalVar.statReqPoint[popupActiveIndex[0],popupActiveIndex[1]] - tmpPoint) < 0){
				popup.SendMessage("messageColor",Color.red);
				popup.SendMessage("messageMode",4);
			}
			
		}else if(GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]] == 3){
			popup.SendMessage("messageMode",1);
			if(LocalizeManager.language==Language.En){
				popup.SendMessage("messageShow","(Is Active)");
			}else if(LocalizeManager.language==Language.Cn){
				popup.SendMessage("messageShow","(已激活)");
			}
			
		}else if(GlobalVar.statMode[popupActiveIndex[0],popupActiveIndex[1]] == 4){
			// Table mode 4 (available to buy): show the price, and mark it red with popup mode 4
			// if money would go negative. BTBuy makes the same check.
			popup.SendMessage("messageMode",3);
			popup.SendMessage("messageShow","(-$"+GlobalVar.statPrice[popupActiveIndex[0],popupActiveIndex[1]].ToString()+")");
			if(GlobalVar.money-GlobalVar.statPrice[popupActiveIndex[0],popupActiveIndex[1]] < 0){
				popup.SendMessage("messageColor",Color.red);
				popup.SendMessage("messageMode",4);
			}
		}
		
	}
	
	/// <summary>
	/// Hides the popup by moving it off screen and redraws the icons. In the tutorial it shows the
	/// next icon for the current state: 1 gives 2, 2 gives 10, and 3 gives 6 and moves the state to
	/// 4.
	/// </summary>
	void popupDeactiveMode(){
		popupActive = false;
		popup.position = new Vector3(0,1000,0);
		updateStat();
		
		if(Application.loadedLevelName=="MissionTutorial"){
			if(ScriptTutorialIconControl.stateTu == 1){
				GameObject.Find("TutorIconControl").SendMessage("activeIcon",2);
			}else if(ScriptTutorialIconControl.stateTu == 2){
				GameObject.Find("TutorIconControl").SendMessage("activeIcon",10);
			}else if(ScriptTutorialIconControl.stateTu == 3){
				GameObject.Find("TutorIconControl").SendMessage("activeIcon",6);
				ScriptTutorialIconControl.stateTu = 4;
			}
			
		}
	}
	
	/// <summary>
	/// Purchase callbacks, received by name as messages. Each shows a fixed text and sets the
	/// countdown that OnGUI runs down, hiding the text after about 100 calls.
	/// </summary>
	void PurchaseSuccessful(){
		textProductDescribe.gameObject.SetActiveRecursively(true);
		textProductDescribe.text = "purchase successful";
		textProductDescribe.Commit();
		
		CountProducDescript = 1.0f;
	}
	
	void ProductListRequestFailed(){
		textProductDescribe.gameObject.SetActiveRecursively(true);
		textProductDescribe.text = "productList requestFailed";
		textProductDescribe.Commit();
		
		CountProducDescript = 1.0f;
	}
	
	void PurchaseFailed(){
		textProductDescribe.gameObject.SetActiveRecursively(true);
		textProductDescribe.text = "purchase failed";
		textProductDescribe.Commit();
		CountProducDescript = 1.0f;
	}
	void PurchaseCancelled(){
		textProductDescribe.gameObject.SetActiveRecursively(true);
		textProductDescribe.text = "purchase cancelled";
		textProductDescribe.Commit();
		CountProducDescript = 1.0f;
	}
	
	/// <summary>
	/// The text's \n splits the message over two lines.
	/// </summary>
	void CantAccessAppStore(){
		textProductDescribe.gameObject.SetActiveRecursively(true);
		textProductDescribe.text = "Can't connect to the App Store. \n Please Try Again Later";
		textProductDescribe.Commit();
		CountProducDescript = 1.0f;
	}
	
	
	IEnumerator ResetCanClickBuyCash(){
		yield return new WaitForSeconds(0.1f);
		CanClickBuyCash = true;
	}
	
	/// <summary>
	/// Looks up all 25 icons by name on every call and sends each its statMode value. A missing
	/// object named atk0..skill4 would make the SendMessage call fail.
	/// </summary>
	void updateStat(){
		for(int i=0;i<5;i++){
			GameObject.Find("atk"+i).SendMessage("messageMode",GlobalVar.statMode[0,i]);
			GameObject.Find("def"+i).SendMessage("messageMode",GlobalVar.statMode[1,i]);
			GameObject.Find("combo"+i).SendMessage("messageMode",GlobalVar.statMode[2,i]);
			GameObject.Find("agi"+i).SendMessage("messageMode",GlobalVar.statMode[3,i]);
			GameObject.Find("skill"+i).SendMessage("messageMode",GlobalVar.statMode[4,i]);
		}
	}
	
	/// <summary>
	/// Writes level, experience, money and points to the labels. At level 25 or higher the
	/// experience shows MAX instead of reading expLevelGage.
	/// </summary>
	void updateText(){
		//level
		textShowLevel.text = "LV."+GlobalVar.level;
		textShowLevel.Commit();
		if(GlobalVar.level<25)
		{
			textShowExp.text = "EXP."+ GlobalVar.exp + "/"+ GlobalVar.expLevelGage[GlobalVar.level];
		}else
		{
			textShowExp.text = "EXP. MAX";
		}
		textShowExp.Commit();
		//money 
		textShowMoney.text = GlobalVar.money.ToString();
		textShowMoney.Commit();
		
		//point
		if(LocalizeManager.language==Language.En){
			textShowPoint.text = "Points  :  "+GlobalVar.statPoint;
		}else if(LocalizeManager.language==Language.Cn){
			textShowPoint.text = "点数  :  "+GlobalVar.statPoint;
		}
		
	}
	
	/// <summary>
	/// Message entry point so other objects can start the exit fade by name.
	/// </summary>
	void mesageFadeOutExit(){
		StartCoroutine(fadeOutExit());
	}
	
	/// <summary>
	/// WaitForSeconds counts scaled time, so timeScale is set to 1 first. Otherwise a paused game
	/// would never finish the one-second fade before MainMenu loads.
	/// </summary>
	IEnumerator fadeOutExit(){
		Time.timeScale = 1;
		iTween.CameraFadeAdd(overScreenTexture[(int)LocalizeManager.language] as Texture2D);
        iTween.CameraFadeTo(1,1);
		yield return new WaitForSeconds(1);
		Application.LoadLevel("MainMenu");
	}
	
	/// <summary>
	/// Partial fade-in starting at 0.5 over 1 second. The helper object is destroyed after a
	/// second, as in Start.
	/// </summary>
	void messageFade(){
		iTween.CameraFadeAdd(overScreenTexture[(int)LocalizeManager.language] as Texture2D);
        iTween.CameraFadeFrom(0.5f,1);
		Destroy(GameObject.Find("iTween Camera Fade"),1);
	}
	
	/// <summary>
	/// Fades the overlay to fully opaque over 1 second and leaves it in place, since nothing here
	/// removes it.
	/// </summary>
	void messageFadeOut(){
		iTween.CameraFadeAdd(overScreenTexture[(int)LocalizeManager.language] as Texture2D);
        iTween.CameraFadeTo(1,1);
	}
}
