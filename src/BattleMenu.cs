/*
 * Drives the battle screen's Flash menus over the 3D scene. Start reads both fleets from
 * BattleController, gives their ships layers and box colliders for raycasts, and builds the
 * battle, touch, ability, trophy and tip clips. Labelled frames on the main battle clip call back
 * into this class, so that clip's timeline moves the flow from tactics through the log to the
 * result and the report. In tactics, Update turns a click on a player ship and then a click on an
 * enemy ship into an entry in targetFleetList; activeBattle then closes the selection UI and sends
 * every per-slot array to the server in one path-style URL. During the fight, Update eases the
 * loss values and redraws the squad counters, and ShowTrophy shows a resource pickup whose click
 * adds to BattleController's totals.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using pumpkin.display;
using pumpkin.swf;
using pumpkin.text;
using pumpkin.events;

/// <summary>
/// 	BattleMenu отвечает за взаимодействие с Flash'овской библиотекой, в которой отрисовываются все окна.
/// 	Также здесь отрисовывается всплывающий трофей.
/// </summary>
public class BattleMenu : MonoBehaviour
{
		/// <summary>
		/// Start takes the audio source and all three clips from the object named "SoundGUI" and
		/// its audioListGUI component, so that object must exist when this component starts.
		/// </summary>
		private AudioSource buttonsAudio;
		private AudioClip currentMenuClick;
		private AudioClip gridSound;
		private AudioClip woob;

		/// <summary>
		/// Start reads the main stage from this behaviour, and every menu clip except the trophy is
		/// added to that stage.
		/// </summary>
		private MovieClipOverlayCameraBehaviour fg; // Enabling flash on object
		public Stage stage; // Stage for main movieClip
		/// <summary>
		/// Start takes this stage from the InteractiveMovieClipBehaviour on "TrophyGUI". Only the
		/// trophy clip goes here, so moving that object in ShowTrophy moves the trophy in world
		/// space.
		/// </summary>
		public Stage stage3D; // Stage for unity3d movieClip
		private MovieClip battle; // The Main MovieClip of the Battle
		private GridControll Grid;

		private BattleController battleShipController;

		/// <summary>
		/// Only StartBattleMenu sets this flag, and Update ignores enemy-target clicks until it is
		/// set.
		/// </summary>
		private bool isMenuOpen;// If the menu is already opened
		public GameObject prefSelect; // A prefab of the Enemy ship circle
		public Material matDefeatCell; // MatAfterDefeat
		public Material matAttackCell; // Matafterattack

		private  GameObject selectPlayer; // Zero select effect(for Player ships)
		private  GameObject selectEnemy; // Zero select effect(for Enemy ships)

		/// <summary>
		/// Start assigns the BattleController arrays themselves here. An index is a fleet slot, and
		/// the same slot numbers index every per-slot array in this class.
		/// </summary>
		public GameObject[] fleetObj; // All Ship objects
		public GameObject[] fleetAttackObj;// All attacking fleet objects
		public GameObject[] fleetTargetObj;// All target fleet objects

		public LayerMask selectMaskForEnemy;// Mask for the raycast (For enemy ships)
		public LayerMask selectMaskForPlayer;// Mask for the raycast (For self ships)

		private List<GameObject> selectEffectList = new List<GameObject> ();
		/// <summary>
		/// Indexed by slot, 22 entries. Start spawns one selection effect for each existing player
		/// ship, and activeBattle destroys them all.
		/// </summary>
		private GameObject[] selectPlayerEffect;

		/// <summary>
		/// The index is a player slot and the value is the chosen enemy slot, with -1 for no target
		/// yet. The whole array, empty slots included, goes into the server URL.
		/// </summary>
		public int[] targetFleetList = new int[22];// List with all the targets

		/// <summary>
		/// Both lists hold, in ascending order, the slot indices whose fleet object is not null.
		/// Most loops walk these lists instead of the 22-slot arrays so that empty slots are
		/// skipped.
		/// </summary>
		private List<int> listFleetPlayer = new List<int> ();// List with the number of existing ships
		private List<int> listFleetEnemy = new List<int> ();// List with the number of existing enemy ships


		/// <summary>
		/// fillGridAmount uses the first seven entries for enemy cells and all thirteen for player
		/// cells; each value becomes part of a grid child name such as "enemy9".
		/// </summary>
		private int[] numberFleet = new int[]{0, 4, 8, 9, 10, 11, 12, 14, 16, 17, 18, 20, 21};
		// Массив с конкретными номерами флота (нужно при составлении лога)

		private float battleTime = 15f;
		private float switchTime = 1f;
		/// <summary>
		/// Set to true once a player ship is clicked. Update then stops looking for a player ship
		/// and waits for a click on an enemy target.
		/// </summary>
		private bool selectShip;
		/// <summary>
		/// Only battleUpdateInv flips this flag. While it is true, Update animates losses and
		/// ignores targeting clicks.
		/// </summary>
		private bool isBattle;
		public int currentShip;
		/// <summary>
		/// Position in listFleetPlayer. Start sets it to 0 and chooseNextTarget advances it.
		/// </summary>
		private int shipSwitch;

		private TextField[] youHaveText;
		private TextField[] youLostText;

		private TextField[] enemyHaveText;
		private TextField[] enemyLostText;

		private MovieClip[] SquadForEnemy; // SquadForAttacker
		private MovieClip[] SquadForPlayer; // SquadForPlayer

		private MovieClip ability;

		private MovieClip touchEffect;// Esfect when touch the screen
		private MovieClip[] tropheis; // Массив с трофеями

		/// <summary>
		/// Incremented once per ShowTrophy call.
		/// </summary>
		private int trophyCount; // Максимальное кол-во трофеев
		/// <summary>
		/// Public so it can be read from outside. removeOldTrothy clears it for the 3.5 seconds a
		/// trophy is up, then sets it again.
		/// </summary>
		public bool needNewTrothy; // Нужен ли новый трофей
		public GameObject trophyGameObject;
		MovieClip trophyMC;
	
		/// <summary>
		/// The order inside Start matters. BattleController's fleet arrays must already be filled,
		/// because the fleet lists are built from them here, and the colliders and effects are
		/// added after the lists exist.
		/// </summary>
		private void Start ()
		{
				selectPlayerEffect = new GameObject[22];
				needNewTrothy = true;
				tropheis = new MovieClip[100];
				trophyCount = 0;
				buttonsAudio = GameObject.Find ("SoundGUI").audio;
				currentMenuClick = buttonsAudio.GetComponent<audioListGUI> ().buttonClick;
				woob = buttonsAudio.GetComponent<audioListGUI> ().woob;
				gridSound = buttonsAudio.GetComponent<audioListGUI> ().grid;

				shipSwitch = 0;
		
				// A new array replaces the field initializer and any inspector value, and it is
				// then filled with -1 so no ship starts with a target.
				targetFleetList = new int[22];
				// Инициализируем массив
				for (int a = 0; a < targetFleetList.Length; a++) {
						targetFleetList [a] = -1;
				}
				Grid = GetComponent<GridControll> ();

				// Camera.main must carry BattleController, or the reads of DefeatFleet and
				// AtakerFleet below fail.
				battleShipController = Camera.main.GetComponent<BattleController> (); // Get access to script "BattleSystemController"
				fleetObj = battleShipController.DefeatFleet; // Уже инициализированный массив Fleet
				fleetAttackObj = battleShipController.AtakerFleet; // Уже инициализированный массив Fleet

				// Заполняем список "численность кораблей атакующих"
				for (int a = 0; a < fleetAttackObj.Length; a++) {
						if (fleetAttackObj [a]) {
								listFleetEnemy.Add (a);
						}
				}
				// Заполняем флот конкретного игрока
				for (int i = 0; i < fleetObj.Length; i++) {
						if (fleetObj [i]) {
								listFleetPlayer.Add (i);
						}
				}
				// The current ship starts at the lowest player slot. With no player ships the list
				// is empty and this index throws.
				currentShip = listFleetPlayer [shipSwitch];

				// Отключаем все коллайдеры и выставляем layer Enemy Ship

				for (int a = 0; a < listFleetEnemy.Count; a++) {
						fleetAttackObj [listFleetEnemy [a]].layer = 17; // 17 - layer для коробля Прочего 
						// Each ship gets a BoxCollider so the raycasts in Update can hit it: 3
						// units for attacking ships and 2 units for player ships.
						fleetAttackObj [listFleetEnemy [a]].AddComponent<BoxCollider> ().size = new Vector3 (3.0f, 3.0f, 3.0f);
				}

				// Для своего флота
				for (int i = 0; i < listFleetPlayer.Count; i++) {
						fleetObj [listFleetPlayer [i]].layer = 16; // 16 - layer для self коробля
						fleetObj [listFleetPlayer [i]].AddComponent<BoxCollider> ().size = new Vector3 (2.0f, 2.0f, 2.0f);

						// Инициализируем эффект выбора игрока
						selectPlayerEffect [listFleetPlayer [i]] = Instantiate (prefSelect, fleetObj [listFleetPlayer [i]].transform.position, Quaternion.identity) as GameObject;
				}
			

				// Для показа битвы 
				fg = GetComponent<MovieClipOverlayCameraBehaviour> ();
				if (fg == null) {
						Debug.Log ("Can`t find overlay behaviour ");
				}



				stage = fg.stage;
				//Инициализируем трофей
				trophyGameObject = GameObject.Find ("TrophyGUI");
				stage3D = trophyGameObject.GetComponent<InteractiveMovieClipBehaviour> ().stage;

				// Объявляем наше основное окно сражения
				battle = new MovieClip ("FlashGUI/animationSources/battle.swf:log");
				battle.x = 0;
				battle.y = Screen.height;
				battle.scaleX = Screen.height / 1536.0f;
				battle.scaleY = battle.scaleX;

				battle.gotoAndStop ("start");
				battle.looping = false;
		
				// These frame scripts link the timeline to code. "tactics" runs tacticStartWindow,
				// "endStart" jumps back to tactics, "log" builds the squad log, "result" sets the
				// result picture, and "end" wires the report button.
				battle.addFrameScript ("tactics", tacticStartWindow);
				battle.addFrameScript ("endStart", switchAfterDeley);
				battle.addFrameScript ("log", battleLog);
				battle.addFrameScript ("result", showResult);
				battle.addFrameScript ("end", windowVictory);
				stage.addChild (battle);

				touchEffect = new MovieClip ("FlashGUI/animationSources/touch.swf:touch");
				// The touch effect starts one screen width off to the left and stays there until
				// Update moves it to a click.
				touchEffect.x = -Screen.width;
				touchEffect.y = 0;
				touchEffect.scaleX = Screen.height / 1536.0f;
				touchEffect.scaleY = touchEffect.scaleX;
				touchEffect.looping = false;
				touchEffect.gotoAndStop (1);

				stage.addChild (touchEffect);
		
				float koef = Screen.height / 1536.0f;
				ability = new MovieClip ("FlashGUI/animationSources/battle.swf:abilities");
				ability.scaleX = koef;
				ability.scaleY = koef;
		
				// This is the default place for the ability panel, 325 and 239.85 scaled units
				// from the bottom-left. chooseAbility moves it next to the chosen grid cell.
				Vector2 pos = new Vector2 (325.0f * koef, Screen.height - 239.85f * koef);
				ability.x = pos.x;
				ability.y = pos.y;
				ability.looping = false;
				ability.gotoAndStop (1);
				ability.addFrameScript ("end", addListenersAndStopBlink);
			
				// MovieClip отвечающий за отрисовку трофея
				trophyMC = new MovieClip ("FlashGUI/animationSources/battle.swf:trophy");
				// The trophy is drawn at 2.5 times the usual screen factor and lives on stage3D,
				// not on the main stage.
				trophyMC.scaleX = Screen.height * 2.5f / 1536.0f;
				trophyMC.scaleY =  Screen.height * 2.5f / 1536.0f;
				trophyMC.gotoAndStop ("idle");
				// The trophy listener is registered once here. collectTrophyClick ignores clicks
				// unless canClick is true.
				trophyMC.addEventListener (MouseEvent.MOUSE_DOWN, collectTrophyClick);
				stage3D.addChild (trophyMC);

				// Выключаем коллайдеры у флота игрока
				AllPlayerCollider (false);

				// Active Animation Text
				interFlash = GameObject.Find ("FlashGUI").GetComponent<InteractiveMovieClipBehaviour> ();
				animText = new MovieClip ("FlashGUI/animationSources/battle.swf:tip_interactive");
				// The tip uses a fixed 910/1536 scale that does not depend on screen size.
				// hideAnimText returns it to frame 1.
				animText.scaleX = 910.0f / 1536.0f;
				animText.scaleY = 910.0f / 1536.0f;
				animText.looping = false;
				animText.gotoAndStop (1);
				interFlash.stage.addChild (animText);

				Grid.ShowGridWithDeley ();
		}
	

	/// <summary>
	/// Runs when the timeline reaches "endStart". It jumps to "tactics", which fires
	/// tacticStartWindow, and shows the grid again.
	/// </summary>
	void switchAfterDeley (CEvent e)
	{
		battle.gotoAndPlay ("tactics");
		Grid.ShowGridWithDeley ();
	}

	/// <summary>
	/// Начало окна боя (/втипа предупреждения/)
	/// </summary>
	public void StartBattleMenu ()
	{
		// Replays the window from "start" and sets isMenuOpen, which lets Update accept
		// enemy-target clicks.
		battle.gotoAndPlay ("start");
		buttonsAudio.PlayOneShot (woob);
		isMenuOpen = true;
	}
		
	/// <summary>
	///  Обновление лушк на сетке
	/// </summary>
	public void fillGridAmount ()
	{
		// For each listed slot, a grid cell whose ship count is zero plays "fade". Otherwise it is
		// held on "default" and its amount text shows the count, so 5 ships in slot 9 show "5" in
		// cell "player9". After that, every enemy cell is made to blink.
		MovieClip tempGrid = Grid.grid;

				for (int i = 0; i < 7; i++) {
						if (battleShipController.AtakerFleetCount [numberFleet [i]] == 0) {
								tempGrid.getChildByName<MovieClip> ("enemy" + numberFleet [i]).gotoAndPlay ("fade");
						} else {
								tempGrid.getChildByName<MovieClip> ("enemy" + numberFleet [i]).gotoAndStop ("default");
								tempGrid.getChildByName<MovieClip> ("enemy" + numberFleet [i]).getChildByName<TextField> ("amount").text = "" + battleShipController.AtakerFleetCount [numberFleet [i]];
						}
				}

				for (int i = 0; i < numberFleet.Length; i++) {
						if (battleShipController.DefeatFleetCount [numberFleet [i]] == 0) {
								tempGrid.getChildByName<MovieClip> ("player" + numberFleet [i]).gotoAndPlay ("fade");
						} else {
								tempGrid.getChildByName<MovieClip> ("player" + numberFleet [i]).gotoAndStop ("default");
								tempGrid.getChildByName<MovieClip> ("player" + numberFleet [i]).getChildByName<TextField> ("amount").text = "" + battleShipController.DefeatFleetCount [numberFleet [i]];
						}
				}
				blinkAllEnemy ();
		}
	
	void battleUpdateInv ()
	{
		// This toggles rather than sets, so each call reverses the battle state. battleLog
		// schedules one call half a second after the log frame.
		isBattle = !isBattle;
	}
		
	/// Выключает все меню(fleetBattleMenu)
	public void OffAllMenu ()
	{
			// Relies on battleLog having created both squad arrays, since these arrays are filled
			// only there.
			for (int i = 0; i < listFleetEnemy.Count; i++) {
					SquadForEnemy [listFleetEnemy [i]].visible = false;
			}
			for (int i = 0; i < listFleetPlayer.Count; i++) {
					SquadForPlayer [listFleetPlayer [i]].visible = false;
			}
		
			// labels stays null until battleLog runs, hence the check.
			if (labels != null) {
					labels.visible = false;
			}
	}
	/// Главный лог битвы
	void battleLog (CEvent e)
	{
		// Runs at the "log" frame. It builds one squad counter clip per existing ship and a
		// centred labels clip.
		Invoke ("battleUpdateInv", 0.5f);
				float koef = Screen.height / 1536.0f;
				// Рисуем десантом ( {небо: не нужно} )
				SquadForEnemy = new MovieClip[22];
				for (int i = 0; i < listFleetEnemy.Count; i++) {
						SquadForEnemy [listFleetEnemy [i]] = new MovieClip ("FlashGUI/animationSources/battle.swf:squad_enemy");
						SquadForEnemy [listFleetEnemy [i]].scaleX = Screen.height / 1536.0f;
						SquadForEnemy [listFleetEnemy [i]].scaleY = SquadForEnemy [listFleetEnemy [i]].scaleX;
						// Enemy squads run along the top edge, 120 scaled units apart, with a
						// 10-unit margin. At koef 0.5 the third listed enemy (i = 2) sits at x = 5
						// + 120 = 125.
						SquadForEnemy [listFleetEnemy [i]].x = 10.0f * koef + i * 120 * koef;
						SquadForEnemy [listFleetEnemy [i]].y = 10.0f * koef + 0;
						SquadForEnemy [listFleetEnemy [i]].gotoAndPlay (1);
						SquadForEnemy [listFleetEnemy [i]].getChildByName<MovieClip> ("icons").gotoAndStop ("ship" + listFleetEnemy [i]);
						stage.addChild (SquadForEnemy [listFleetEnemy [i]]);
				}
				// Десантуем своих
				SquadForPlayer = new MovieClip[22];
				int leftCount = 0;
				int rightCount = 0;
		
				for (int i = 0; i < listFleetPlayer.Count; i++) {
						// Player slots below 14 form the left group and slots 14 and above form
						// the right group.
						if (listFleetPlayer [i] < 14) {
								leftCount++;
						} else {
								rightCount++;
						}
				}

				float startLeftX = Screen.width - 10.0f * koef - leftCount * 120 * koef; // для левого ряда
				// The right group starts rightCount × 120 scaled units left of the right edge,
				// plus the margin. With width 1024, koef 0.5 and 3 right ships, it starts at 1024
				// + 5 − 180 = 849, and the ships sit at 849, 909 and 969. (i − leftCount) counts
				// from 0 only because listFleetPlayer is ascending, so every slot below 14 comes
				// first.
				float startRightX = Screen.width + 10.0f * koef - rightCount * 120 * koef; // Для правого ряда
		
				buttonsAudio.PlayOneShot(woob);

				for (int i = 0; i < listFleetPlayer.Count; i++) {
						if (listFleetPlayer [i] < 14) {
								// Left-group player squads use the squad_enemy clip and
								// bottom-left placement. Right-group squads use the squad clip
								// placed from startRightX.
								SquadForPlayer [listFleetPlayer [i]] = new MovieClip ("FlashGUI/animationSources/battle.swf:squad_enemy");
								SquadForPlayer [listFleetPlayer [i]].scaleX = Screen.height / 1536.0f;
								SquadForPlayer [listFleetPlayer [i]].scaleY = SquadForPlayer [listFleetPlayer [i]].scaleX;
								SquadForPlayer [listFleetPlayer [i]].x = 10.0f * koef + i * 120 * koef;
								SquadForPlayer [listFleetPlayer [i]].y = Screen.height - 110.0f * koef;
								SquadForPlayer [listFleetPlayer [i]].gotoAndPlay (1);
								SquadForPlayer [listFleetPlayer [i]].getChildByName<MovieClip> ("icons").gotoAndStop ("ship" + listFleetPlayer [i]);
								stage.addChild (SquadForPlayer [listFleetPlayer [i]]);
						} else {
								SquadForPlayer [listFleetPlayer [i]] = new MovieClip ("FlashGUI/animationSources/battle.swf:squad");
								SquadForPlayer [listFleetPlayer [i]].scaleX = Screen.height / 1536.0f;
								SquadForPlayer [listFleetPlayer [i]].scaleY = SquadForPlayer [listFleetPlayer [i]].scaleX;
								SquadForPlayer [listFleetPlayer [i]].x = startRightX + (i - leftCount) * 120 * koef;
								SquadForPlayer [listFleetPlayer [i]].y = Screen.height - 110.0f * koef;
								SquadForPlayer [listFleetPlayer [i]].gotoAndPlay (1);
								SquadForPlayer [listFleetPlayer [i]].getChildByName<MovieClip> ("icons").gotoAndStop ("ship" + listFleetPlayer [i]);
								stage.addChild (SquadForPlayer [listFleetPlayer [i]]);
						}
				}

				// labels is kept in a field so OffAllMenu can hide it later.
				labels = new MovieClip ("FlashGUI/animationSources/battle.swf:Labels");
				labels.scaleX = Screen.height / 1536.0f;
				labels.scaleY = labels.scaleX;
				labels.x = Screen.width / 2;
				labels.y = Screen.height / 2;
				stage.addChild (labels);
		}
		/// Обновляет лог битвы по окончанию
		/// <param name="index">Index.</param>
		/// <param name="attacker">If set to <c>true</c> attacker.</param>
	public void updateLog (int index, bool attacker)
	{
		if (index < 0) {
						// Обновляем лог игрока
				for (int i = 0; i < listFleetPlayer.Count; i++) {
						// The all-squads branch truncates the eased loss value. The single-squad
						// branches below round it up, so 2.3 losses of 8 show 6 here and 5 there.
						int currentCount = battleShipController.DefeatFleetCount [listFleetPlayer [i]] - (int)battleShipController.DefeatLossesTarget [listFleetPlayer [i]];
						int labelIndex = Mathf.CeilToInt (battleShipController.DefeatLossesTarget [listFleetPlayer [i]] / battleShipController.DefeatFleetCount [listFleetPlayer [i]] * 10.0f) + 19;
						SquadForPlayer [listFleetPlayer [i]].gotoAndStop (labelIndex);
						SquadForPlayer [listFleetPlayer [i]].getChildByName<TextField> ("amount").text = "" + currentCount;
				}
		
				// Обновляем лог противника
				for (int i = 0; i < listFleetEnemy.Count; i++) {
						int currentCountEnemy = battleShipController.AtakerFleetCount [listFleetEnemy [i]] - (int)battleShipController.AtakerLossesTarget [listFleetEnemy [i]];
						int labelIndexEnemy = Mathf.CeilToInt (battleShipController.AtakerLossesTarget [listFleetEnemy [i]] / battleShipController.AtakerFleetCount [listFleetEnemy [i]] * 10.0f) + 19;
						SquadForEnemy [listFleetEnemy [i]].gotoAndStop (labelIndexEnemy);
						SquadForEnemy [listFleetEnemy [i]].getChildByName<TextField> ("amount").text = "" + currentCountEnemy;
				}

				} else if (attacker) {
						int currentCount = battleShipController.AtakerFleetCount [index] - Mathf.CeilToInt (battleShipController.AtakerLossesTarget [index]);
						int labelIndex = Mathf.CeilToInt (battleShipController.AtakerLossesTarget [index] / battleShipController.AtakerFleetCount [index] * 10.0f) + 19;
						SquadForEnemy [index].gotoAndStop (labelIndex);
						SquadForEnemy [index].getChildByName<TextField> ("amount").text = "" + currentCount;
				} else {
						int currentCount = battleShipController.DefeatFleetCount [index] - Mathf.CeilToInt (battleShipController.DefeatLossesTarget [index]);
						int labelIndex = Mathf.CeilToInt (battleShipController.DefeatLossesTarget [index] / battleShipController.DefeatFleetCount [index] * 10.0f) + 19;
						SquadForPlayer [index].gotoAndStop (labelIndex);
						SquadForPlayer [index].getChildByName<TextField> ("amount").text = "" + currentCount;
				}

		}
		
	public void victory ()
	{
			// Plays the result section directly, skipping the tactics frame check.
			buttonsAudio.PlayOneShot(woob);
			battle.gotoAndPlay ("result");
	}
		
	private void tacticStartWindow (CEvent e)
	{
		// Runs each time "tactics" is reached. If the battle is already running it goes on to the
		// result; otherwise it wires the startAnyway button to start the battle.
		if (isBattle) {
						buttonsAudio.PlayOneShot(woob);
						battle.gotoAndPlay ("result");
		} else {
				battle.getChildByName<MovieClip> ("startAnyway").addEventListener (MouseEvent.MOUSE_DOWN, startBattleByButton);
		}

	}
	/// Выставляет картинку, в зависимости от результата боя		
	private void showResult (CEvent e)
	{
		// Shows the victory or defeat child depending on BattleController.isVictory.
		if (battleShipController.isVictory) {
				battle.getChildByName<MovieClip> ("result").gotoAndStop ("victory");
		} else {
				battle.getChildByName<MovieClip> ("result").gotoAndStop ("defeat");
		}
	}
	/// Регистрирует нажацтие кнопки на окне победы	
	private void windowVictory (CEvent e)
	{
		// Wires the report button that appears at the "end" frame.
		battle.getChildByName<MovieClip> ("btnReport").addEventListener (MouseEvent.MOUSE_DOWN, clickButtonReport);
	}
		/// Событие на нажатие кнопки (после победы)
	private void clickButtonReport (CEvent e)
	{
		// showReport runs half a second later, while the button plays its click animation.
		Invoke("showReport", 0.5f);
		Debug.Log ("click");
		battle.getChildByName<MovieClip>("btnReport").gotoAndPlay("click");
		buttonsAudio.PlayOneShot (currentMenuClick);

	}
	
	public void showReport ()
	{
			// Rewinds the battle clip to frame 1 and hands control to BattleReport for the result
			// window.
			battle.gotoAndStop (1);
			buttonsAudio.PlayOneShot(woob);
			GetComponent<BattleReport> ().StartReport (); // Показываем окно с результатом боя
	}
	/// Включает возможность нажатия на коллайдер кораблей пользователя
	/// <param name="on">If set to <c>true</c>.</param>
	public void AllPlayerCollider (bool On)
	{
		// Assumes every listed player ship has the BoxCollider that Start added.
		for (int i = 0; i < listFleetPlayer.Count; i++) {
			fleetObj [listFleetPlayer [i]].GetComponent<BoxCollider> ().enabled = On;
		}
	}
	
	private void Update ()
	{
		// Each battle frame moves the shown loss value toward its target by a factor of deltaTime
		// × 1.2. At 60 fps that closes about 2% of the remaining gap per frame, so counters slow
		// as they near the final figure.
		if (isBattle) {
			for (int i = 0; i < listFleetPlayer.Count; i++) { 
				battleShipController.DefeatLossesTarget [listFleetPlayer [i]] = Mathf.Lerp (battleShipController.DefeatLossesTarget [listFleetPlayer [i]], battleShipController.DefeatLossesTargetCount [listFleetPlayer [i]], Time.deltaTime * 1.2f);
				updateLog (listFleetPlayer [i], false);
			}

			for (int i = 0; i < listFleetEnemy.Count; i++) {
				battleShipController.AtakerLossesTarget [listFleetEnemy [i]] = Mathf.Lerp (battleShipController.AtakerLossesTarget [listFleetEnemy [i]], battleShipController.AtakerLossesTargetCount [listFleetEnemy [i]], Time.deltaTime * 1.2f);
				updateLog (listFleetEnemy [i], true);
			}
		}
		// Эффект нажатия на экран
		if (Input.GetMouseButtonDown (0))
		{
				// The touch effect jumps to the click. y is flipped because Input.mousePosition
				// counts from the bottom while the stage counts from the top.
				touchEffect.gotoAndPlay ("click");

				touchEffect.x = Input.mousePosition.x;
				touchEffect.y = Screen.height - Input.mousePosition.y;
		}
		

		// Поведения игрока за раужами атакующего флота
		if (!isBattle) {
			// Selection takes two steps. With no ship selected, a click on the player mask picks
			// one. With a ship selected and the menu open, a click on the enemy mask sets that
			// ship's target.
			if (selectShip && isMenuOpen) {
				Ray rayPsbTarget = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hitPsbTarget;

				if (Input.GetMouseButtonDown (0) && Physics.Raycast (rayPsbTarget, out hitPsbTarget, 1000, selectMaskForEnemy)) {

						// Deselects any previous target cell first, so retargeting does not leave
						// the old enemy highlighted.
						if (targetFleetList [currentShip] >= 0) {
								Grid.deSelect (targetFleetList [currentShip]);
						}
						// The target is recorded twice: as the Army's mainTarget object and as the
						// enemy slot number in targetFleetList.
						battleShipController.DefeatFleet [currentShip].GetComponent<Army> ().mainTarget = hitPsbTarget.collider.gameObject;
						targetFleetList [currentShip] = hitPsbTarget.collider.gameObject.GetComponent<Army> ().numberInArray;
						Grid.tapPlayer (currentShip);
						Grid.tapEnemy (targetFleetList [currentShip]);
						buttonsAudio.PlayOneShot (gridSound);
						selectEffectList.Add (selectPlayer);


						// Создаем selectLink (линия)
						selectPlayerEffect [currentShip].GetComponent<selectLine> ().target = hitPsbTarget.collider.gameObject;
						selectPlayerEffect [currentShip].GetComponent<selectLine> ().Start ();
		
						selectShip = false;
						
						// Player colliders come back on so another ship can be picked.
						AllPlayerCollider (true);
						// While any player ship has no target, the timeline holds at "endTactics".
						// Once all have one, it shows "needStart" with bigStart wired to
						// startBattleByButton.
						if (!AllShipHasTarget ()) {
							
							battle.gotoAndStop ("endTactics");
							
						} else {
								battle.gotoAndStop ("needStart");
								battle.getChildByName<MovieClip> ("bigStart").addEventListener (MouseEvent.MOUSE_DOWN, startBattleByButton);
						}
						
						if (stage.contains (ability)) {
							stage.removeChild (ability);
						}
				}
			} else {
				Ray raySelect = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hitSelect;
				
				if (Input.GetMouseButtonDown (0) && Physics.Raycast (raySelect, out hitSelect, 1000, selectMaskForPlayer)) {
					selectShip = true;
					AllPlayerCollider (false);
					// The ship's Army.numberInArray must equal its slot index, since it indexes
					// every per-slot array here.
					currentShip = hitSelect.collider.gameObject.GetComponent<Army> ().numberInArray;
					battle.gotoAndPlay ("startShip" + currentShip);
					Grid.playerActive (currentShip);
					
					// Only slots below 14 get the ability picker; for other slots any open picker
					// is removed.
					if (currentShip < 14 ) {
							chooseAbility ();
					} else {
							if (stage.contains (ability))
									stage.removeChild (ability);
					}
				}

			}
		}
	
		}
		
	/// <summary>
	/// Returns false if any existing player ship still has target −1, and true for an empty fleet.
	/// </summary>
	private bool AllShipHasTarget ()
	{
		bool canStart = true;
			for (int i = 0; i < listFleetPlayer.Count; i++) {
					if (targetFleetList [listFleetPlayer [i]] < 0) {
							canStart = false;
					}
			}
		
		return canStart;
	}
	
	private void chooseAbility ()
	{
		float koef = Screen.height / 1536.0f;
		
		// Grid cell coordinates are unscaled and relative to the screen centre. With koef 0.5, a
		// 1024×768 screen and a cell at (−100, 50), pos is (462, 409) and the panel goes to
		// (578.5, 429).
		MovieClip gridCell = Grid.grid.getChildByName<MovieClip> ("player" + currentShip);
		
		Vector2 pos = new Vector2 (gridCell.x * koef + Screen.width / 2, gridCell.y * koef + Screen.height / 2);
		
		Vector2 mainPos = new Vector2 (pos.x + 233.0f * koef, pos.y + 40.0f * koef);
		
		ability.x = mainPos.x;
		ability.y = mainPos.y;
		ability.gotoAndPlay (1);
		
		ability.addFrameScript ("end", addListenersAndStopBlink);
		stage.addChild (ability);
		
	}
	private void addListenersAndStopBlink (CEvent e)
	{
		// Resets buttons btn0 to btn2 to idle, sends clicks to abilityClick, and removes the panel
		// when a button reaches its "endClick" frame.
		for (int i = 0; i < 3; i++) {
			ability.getChildByName<MovieClip> ("btn" + i).gotoAndStop ("idle");
			ability.getChildByName<MovieClip> ("btn" + i).addEventListener (MouseEvent.CLICK, abilityClick);
			ability.getChildByName<MovieClip> ("btn" + i).addFrameScript ("endClick", canNext);
		}
		
	}
	
	/// <summary>
	/// Removes the ability panel once a pressed button finishes its click animation.
	/// </summary>
	private void canNext (CEvent e)
	{
		stage.removeChild (ability);
	}
		
	private void abilityClick (CEvent e)
	{
			MovieClip mc = ((e.currentTarget) as MovieClip);
			mc.gotoAndPlay ("blink");
			buttonsAudio.PlayOneShot (currentMenuClick);
			string clipName = mc.name; // Получаем имя клика
			// The ability number is the last character of the button name, so "btn2" gives 2. This
			// only works for single-digit suffixes.
			int abilityNumber = int.Parse (clipName.Substring (clipName.Length - 1, 1)); // Закидываем имя в числовой формат
			Debug.Log (abilityNumber);
			// The chosen number is stored per slot for the server URL, and the ship's grid cell
			// shows the matching "abilityN" frame.
			battleShipController.AbilityNum [currentShip] =  abilityNumber; // выставляем номер абилки !!!
			Grid.grid.getChildByName<MovieClip> ("player" + currentShip).getChildByName<MovieClip> ("addAbility").gotoAndStop ("ability" + abilityNumber);
	}
	private void startBattleByButton (CEvent e)
	{
		MovieClip mc = ((e.currentTarget) as MovieClip);
		mc.gotoAndPlay ("click");
		buttonsAudio.PlayOneShot(currentMenuClick);

		// Stopping by name before starting means a repeated press restarts the sequence instead of
		// running a second copy. This works because both calls use the string form.
		StopCoroutine ("activeBattle");
		// Каждый переход в этого окна (7 ракет) добавляется по новой сопрограмме
		StartCoroutine ("activeBattle"); // But i want to Call ONLY 1
		}
		
	private void hideAnimText ()
	{
		animText.gotoAndStop (1);
	}
		
	private void activeBattleByDeley ()
	{
		StartCoroutine ("activeBattle");
	}
	
	/// <summary>
	/// Основа боя. Тут активиуется отслеживание движения на сцене игрока.
	/// </summary>
	/// <returns>The battle.</returns>
	private IEnumerator activeBattle ()
	{
		// Деляй скилла (до этого устанавливается скилл)
		yield return new WaitForSeconds (0.3f);
			// After a 0.3 second delay, each player slot from 14 upward that has ships gets a
			// random attacking slot as its mainTarget, 0.4 seconds apart. These picks do not go
			// into targetFleetList. With no attacking ships, Random.Range(0, 0) returns 0 and the
			// list index throws.
			int targetSlot;
				for (int i = 14; i < battleShipController.DefeatFleet.Length; i++) {
					if (battleShipController.DefeatFleetCount [i] > 0) {
							targetSlot = listFleetEnemy [Random.Range (0, listFleetEnemy.Count)];
							battleShipController.DefeatFleet [i].GetComponent<Army> ().mainTarget = battleShipController.AtakerFleet [targetSlot];
							yield return new WaitForSeconds (0.4f);
					}
				}
				
		// The worker child may be absent at this frame, so it is checked before being hidden.
		if (battle.getChildByName<MovieClip> ("worker") != null) {
				battle.getChildByName<MovieClip> ("worker").gotoAndPlay ("hide");
		}

				// Отключаем все эффекты выбора
				Camera.main.GetComponent<AnimationController> ().playAnimation = true;
				// Destroys every selection effect; empty slots are skipped.
				for (int i = 0; i < selectPlayerEffect.Length; i++) {
						if (selectPlayerEffect [i] != null) {
								Destroy (selectPlayerEffect [i]);
						}
				}
				AllPlayerCollider (false);

				// Сетка должна быть выключена!
				Grid.hideGrid ();

				battle.gotoAndStop ("log");
				stage.removeChild (battle);

				// Выключаем все коллайдеры
				for (int i = 0; i < listFleetEnemy.Count; i++) {
						fleetAttackObj [listFleetEnemy [i]].GetComponent<BoxCollider> ().enabled = false;
				}
		
		
				// The URL is the server address plus "simulateFighting", then four groups of
				// values each prefixed by "/": targets, attacker counts, defender counts and
				// abilities. Targets {−1, 5} become "/-1/5". The loop runs to
				// targetFleetList.Length, so the other three arrays need at least that many
				// entries.
				string url = UniverseSystemInfo.server + "simulateFighting";
				string urlTargets = "";
				string urlAt = "";
				string urlDef = ""; 
				string urlAb = "";

				for (int i = 0; i < targetFleetList.Length; i++) {
						urlTargets = (urlTargets + "/") + targetFleetList [i];
						urlAt = (urlAt + "/") + battleShipController.AtakerFleetCount [i];
						urlDef = urlDef + "/" + battleShipController.DefeatFleetCount [i];
						urlAb = urlAb + "/" + battleShipController.AbilityNum [i];
				}
				BattleAdapter.Instance ().GetBattleInfo (url + urlTargets + urlAt + urlDef + urlAb);
		}
		
		/// <summary>
		/// Moves to the next player ship in list order and plays its start section; stepping past
		/// the last ship throws.
		/// </summary>
		private void chooseNextTarget ()
		{
				shipSwitch++;
				currentShip = listFleetPlayer [shipSwitch];
				battle.gotoAndPlay ("startShip" + currentShip);
		}

		/// <summary>
		/// Draw trophy 
		/// </summary>
		/// <param name="positionInScene">Position in scene.</param>
		/// <param name="resourceAmount">Resource amount.</param>
		/// <param name="resType">0 - Ti 1 - Si</param>
		public void ShowTrophy (Vector3 positionInScene, int resourceAmount, int resType)
		{
				// Places the trophy 18 units from the camera on the line toward the ship, so it
				// appears at a fixed distance however far the ship is. The "derbis" prefab from
				// Resources is spawned at that same point.
				Vector3 shipToCamera = Camera.main.transform.position - positionInScene;
				positionInScene = Camera.main.transform.position - shipToCamera.normalized * 18.0f;
				GameObject derbis = Instantiate (Resources.Load ("derbis"), positionInScene, Quaternion.identity) as GameObject;

		trophyMC.getChildByName<MovieClip> ("amount").getChildByName<TextField> ("amount").text = resourceAmount.ToString ();
		// A resType below 1 means Ti and any other value means Si. The clip name stores type and
		// amount, such as "Ti_150", which collectTrophyClick parses back.
		if (resType < 1) {
			trophyMC.getChildByName<MovieClip> ("amount").getChildByName<TextField> ("resourseType").text = "Ti";
			trophyMC.name = "Ti_" + resourceAmount;
				} else {
			trophyMC.getChildByName<MovieClip> ("amount").getChildByName<TextField> ("resourseType").text = "Si";
						trophyMC.name = "Si_" + resourceAmount;
				}
				trophyMC.gotoAndPlay ("idle");
				trophyGameObject.transform.position = positionInScene;
		
				// The single trophyMC is reused, so each new trophy overwrites the previous text
				// and name.
				StartCoroutine (removeOldTrothy (trophyMC, derbis));
				trophyCount++;
		}

		/// <summary>
		/// Set to true by removeOldTrothy for the trophy's 3.5-second window, and toggled off after
		/// one collection, so each shown trophy pays out at most once.
		/// </summary>
		bool canClick = false;

		public void collectTrophyClick (CEvent e)
		{
			if (canClick) {
			MovieClip mc = ((e.currentTarget) as MovieClip);
			mc.gotoAndPlay ("click");
			Debug.Log (mc);
			string clipName = mc.name; // Получаем имя клика

			// Splitting "Si_40" gives ["Si", "40"], which adds 40 to AdditionalSi. Any prefix
			// other than "Ti" counts as Si.
			string[] nameArray = clipName.Split (new char[] {'_'}); 
			int amount = int.Parse (nameArray [1]); // Закидываем имя в числовой формат
			if (nameArray [0].Equals ("Ti")) {
				BattleController.battleControll.AdditionalTi += amount;
				} else {
					BattleController.battleControll.AdditionalSi += amount;
				}
			canClick = !canClick;
			}
		}

		/// <summary>
		/// Opens the collection window, then closes it after 3.5 seconds. The clip plays "hide"
		/// only if it sits on its "stop" label at that moment.
		/// </summary>
		private IEnumerator removeOldTrothy (MovieClip movieClip, GameObject derbis)
		{
				needNewTrothy = false;
		canClick = true;
				yield return new WaitForSeconds (3.5f);
				needNewTrothy = true;
		canClick = false;
				if (movieClip != null && movieClip.currentLabel.Equals ("stop")) {
						movieClip.gotoAndPlay ("hide");
				}
		}
		private MovieClip animText;

		private InteractiveMovieClipBehaviour interFlash;

		// Вывести сообщения о потере соединения с сервером
		MovieClip connectionLost;
		MovieClip labels;

		/// <summary>
		/// Logs the loss and puts a touch.swf clip at the right screen edge on the main stage,
		/// playing from frame 1.
		/// </summary>
		internal void LostConnectionShow()
		{
				Debug.Log ("LostConnection");
				connectionLost = new MovieClip ("FlashGUI/animationSources/touch.swf:touch");
				connectionLost.x = Screen.width;
				connectionLost.y = 0;
				connectionLost.scaleX = Screen.height / 1536.0f;
				connectionLost.scaleY = connectionLost.scaleX;
				connectionLost.gotoAndPlay (1);
				stage.addChild (connectionLost);
		
		}

		/// <summary>
		/// Loads the "Demo Kick" scene 0.3 seconds after the click, through LoadDemoKick.
		/// </summary>
		void clickLostConnection (CEvent e)
		{
				Invoke ("LoadDemoKick", 0.3f);
		}
		void LoadDemoKick()
		{
				Application.LoadLevel ("Demo Kick");
		}
		
		/// <summary>
		/// All last sentence about target for end
		/// </summary>
		internal void blinkAllEnemy()
		{
				// Makes every attacking-fleet grid cell blink and routes a press on any of them to
				// clickAnyEnemy.
				MovieClip tempGrid = Grid.grid;
				for (int i = 0; i < listFleetEnemy.Count; i++) {
						Debug.Log ("i - " + i + " ; num - " + listFleetEnemy[i]);
						tempGrid.getChildByName<MovieClip> ("enemy" + listFleetEnemy [i]).gotoAndPlay ("blink");
						tempGrid.getChildByName<MovieClip> ("enemy" + listFleetEnemy [i]).addEventListener (MouseEvent.MOUSE_DOWN, clickAnyEnemy);		
				}
		}
		
		/// <summary>
		/// Plays "tap" on all enemy cells, restarts activeBattle the same way startBattleByButton
		/// does, and logs an analytics event.
		/// </summary>
		private void clickAnyEnemy (CEvent e)
		{
				buttonsAudio.PlayOneShot (currentMenuClick);
				MovieClip tempGrid = Grid.grid;
				for (int i = 0; i < listFleetEnemy.Count; i++) { // same 
						tempGrid.getChildByName<MovieClip> ("enemy" + listFleetEnemy [i]).gotoAndPlay ("tap");
				}
				StopCoroutine ("activeBattle");
				// Каждый переход в этого окна (7 ракет) добавляется по новой сопрограмме
				StartCoroutine ("activeBattle"); // But i want to Call ONLY 1
				
				FlurryAnalytics.Instance ().LogEvent ("attack_press_enemyfleet");
		}
		
}
