/*
 * Builds the two battle fleets from per-slot ship counts and then replays a battle whose rounds
 * are already computed. Awake fills 22-slot count arrays, either from a fixed test setup or from
 * AdaptersManager, and InitiateFleets turns each non-zero slot into a group object whose Army
 * component is tagged with its side, slot and visible cell count. StartBattleCycle walks the
 * rounds held by BattleAdapter, pointing each group at its recorded target, adding recorded kills
 * to the loss arrays and calling ShipKilled so the visible cells shrink in proportion. After the
 * last round, firing is switched off and WhoWin compares cost-weighted loss shares for the report.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
/// Prefab variants for one fleet slot: InitiateFleets uses element n-1 to show a group of n cells,
/// and the list length sets how many cells the largest slot gets.
/// </summary>
[Serializable]
public class MyPrefabs
{
    public string type;
    public List<GameObject> prefForType;
}

/// <summary>
/// Класс занят тем, чтобы создать флоты в битве и запустить ход боя.
/// </summary>
public class BattleController : MonoBehaviour
{
    /// <summary>
    /// Indexed by slot 0..21 in the same order as the count arrays; InitiateFleets reads
    /// allPref[poz] for every slot with a non-zero count, so each such slot needs an entry.
    /// </summary>
    [SerializeField]
    public List<MyPrefabs> allPref;

    /// <summary>
    /// Флот атакующего
    /// </summary>
    public GameObject[] AtakerFleet;

    /// <summary>
    /// Флот защищающегося
    /// </summary>
    public GameObject[] DefeatFleet;

	/// <summary>
	/// Сколько каких кораблей у атакующего
	/// </summary>
	public int[] AtakerFleetCount;

	/// <summary>
	/// Сколько каких кораблей у Защитника
	/// </summary>
	public int[] DefeatFleetCount;

    public GameObject AttakerContainer;

    public GameObject DefenderContainer;

    /// <summary>
    /// Координаты для построения атакующего флота
    /// </summary>
    public GameObject[] AtakerPos;

    /// <summary>
    /// Координаты для построения защищающегося флота
    /// </summary>
    public GameObject[] DefeatPos;
	public int[] AbilityNum;
	
	/// <summary>
	/// Read by ship scripts every frame to pause or resume movement; Awake clears it, the V key
	/// toggles it and BattleCycle clears it when the replay ends.
	/// </summary>
	public static bool StartFight;
	/// <summary>
	/// Set in Awake to this component.
	/// </summary>
	public static BattleController battleControll;

	/// <summary>
	/// Running kill totals per defender slot, grown from each round's attacker shots; BattleCycle
	/// compares them with DefeatFleetCount to size the visible group, and WhoWin prices them.
	/// </summary>
	public int[] DefeatLosses;
	public int[] AtakerLosses;

	/// <summary>
	/// Rebuilt on every ShipKilled call from the chosen group's cells; random picks are removed
	/// from it one by one.
	/// </summary>
	public List<GameObject> tempCell;

	/// <summary>
	/// Percentage from 0 to 100 used by SomeTrophy: 25 gives about a one-in-four chance of a
	/// trophy.
	/// </summary>
	public float maxPercent;

	public int AdditionalSi = 0;
	public int AdditionalTi = 0;

	/// <summary>
	/// Candidate test fleets; Awake picks one of them at random when no adapter data is used.
	/// </summary>
	private List<int[]> AllfleetsAtaker;
	private List<int[]> AllfleetsDefender;

	#region Итоговые цели

	public float[] DefeatLossesTarget;

	public float[] AtakerLossesTarget;

	/// <summary>
	/// Of this region, only these two count arrays receive values in this class: BattleCycle adds
	/// each round's kill counts to them, keyed by target slot, after the kill animation.
	/// </summary>
	public int[] DefeatLossesTargetCount;
	public int[] AtakerLossesTargetCount;
	#endregion

	/// <summary>
	/// Массив стоимости в центах.
	/// </summary>
	private float[] costsForShips;

	public AudioSource soundForIncoming;

	/// <summary>
	/// Set by WhoWin when the replay ends.
	/// </summary>
	public bool isVictory = true;
	
	private void Awake()
	{
		// One cost per slot 0..21, used only by WhoWin to weight counts; a slot whose cost is 0
		// adds nothing to either side's value.
		costsForShips = new float[]{1.0f, 0f, 0f, 0f, 2.0f, 0f, 0f, 0f, 4.0f, 8.0f, 26.6f, 13.3f, 40.0f, 200.0f, 1.3f, 0f, 2.6f, 5.3f, 12.3f, 0f, 53.3f, 80.0f};

		AllfleetsAtaker = new List<int[]>();
		AllfleetsDefender = new List<int[]>();
		
		// Every per-slot array is sized 22 to match the loops in InitiateFleets, BattleCycle and
		// WhoWin, which always run from 0 to 21.
		AtakerFleet = new GameObject[22];
		DefeatFleet = new GameObject[22];
		AtakerLosses = new int[22];
		DefeatLosses = new int[22];
		AbilityNum = new int[22];
		for (int i = 0; i < AbilityNum.Length;i++ )
		{
			AbilityNum[i] = 2;
		}
		
		DefeatLossesTargetCount = new int[22];
		AtakerLossesTargetCount = new int[22];
		DefeatLossesTarget = new float[22];
		AtakerLossesTarget = new float[22];

		// With no AdaptersManager instance, or when its IamFensanix flag is false, the fixed test
		// battle is used; otherwise the counts come from the adapter.
		if (AdaptersManager.Instance() == null || !AdaptersManager.Instance().IamFensanix)
		{
			#region Тестовые конфигурации флота
			AllfleetsAtaker.Add(new int[]{1000, 0,0,0, //истребители
				800, 0,0,0, //тяжелые
				500, //крейсер
				50,  //боевой
				80,  //линейный
				160, //бомбардировщик
				60,  //уничтожитель
				0,
				0,	// ракетная установка
				0,
				0,  // лазер
				0,  // тяж. лазер
				0,  // ион. пушка
				0,
				0,  // доп 3
				0,
			});//Атакер

			// Only one test fleet is added, so Random.Range(0, 1) always returns 0; adding more
			// entries would make the pick random.
			AtakerFleetCount = AllfleetsAtaker[UnityEngine.Random.Range(0, AllfleetsAtaker.Count)];

			AllfleetsDefender.Add(new int[]{500, 0,0,0,//истребители
				1000, 0,0,0,//тяжелые
				600,  //крейсер
				100,  //линейный
				0, //линейный крейсер
				60, //бомбер
				100,  //уничтожитель
				0, 
				10,  // ракетная установка (0) ! меняется
				0,	 // геоцентр (+)
				50, //лазер легкий (+)
				20, //лазер тяжелый (+)
				20, // ион (+)
				0,
				20, //гаусс (+)
				10,	 //плазма (+)
			});//Defeat

			DefeatFleetCount = AllfleetsDefender[UnityEngine.Random.Range(0, AllfleetsDefender.Count)];
			#endregion
		}
		else
		{
			AdaptersManager adapter = AdaptersManager.Instance();
			// Slots 13..21 are always zero for the attacker, so it never brings defence
			// structures.
			AtakerFleetCount = new int[]{
				adapter.AtakerLightFigthers, 0,0,0,
				adapter.AtakerHeavyFigthers, 0,0,0,
				adapter.AtakerCruzers,
				adapter.AtakerBattleShips,
				adapter.AtakerBattleCrusers,
				adapter.AtakerBombers,
				adapter.AtakerDestroyers,
				0,
				0, //rocket
				0,
				0, //laser
				0, // heav
				0, // 1on
				0,
				0,
				0,
			};

			// Slots 14, 16, 17, 18, 20 and 21 carry the defence structures; InitiateFleets treats
			// every slot from 14 up as an existing object rather than a spawned group.
			DefeatFleetCount = new int[]{
				adapter.DefenceLightFigthers, 0,0,0,
				adapter.DefenceHeavyFigthers, 0,0,0,
				adapter.DefenceCruzers,
				adapter.DefenceBattleShips,
				adapter.DefenceBattleCrusers,
				adapter.DefenceBombers,
				adapter.DefenceDestroyers,
				0, adapter.DefenceRockets, //rocket
				0,
				adapter.DefenceLightLasers, //laser
				adapter.DefenceHeavyLasers, // heav
				adapter.DefenceIonCannon, // 1on
				0,
				adapter.DefenceGauss, //gauss
				adapter.DefencePlasma, // plasma
			};
		}

		StartFight = false;
		InitiateFleets();
		battleControll = GetComponent<BattleController>();

		AdditionalTi = 0;
		AdditionalSi = 0;

	}

    /// <summary>
    /// Процедура создаёт флоты, по данным в полях примерно таких:
    /// Флот атаки:
    /// Количество Лёгких истребителей = 150
    /// Количество Тяжелых истребителей = 50
    /// Количество Крейсеров = 40
    /// Количество Линкоров = 0
    /// Количество Линейных крейсеров = 35
    /// Количество Бомбардировщиков = 0
    /// Количество Уничтожителей = 30
    ///Пушек = 0
    ///Ракетных установок = 0
    ///Лёгких лазеров = 0
    ///Тяжёлых лазеров = 0
    ///Ионных пушек = 0
    ///Планетарных щитов = 0
    ///Защиты (Гаусс) = 0
    ///Плазменных орудий = 0
    ///Малых транспортов = 0
    ///Больших транспортов = 0
    ///Шпионских зондов = 1
    ///Солнечных спутников = 16
    ///
    /// Флот обороны:
    ///Лёгких истребителей = 15
    ///Тяжелых истребителей = 25
    ///Крейсеров = 10
    ///Линкоров = 15
    ///Линейных крейсеров = 20
    ///Бомбардировщиков = 15
    ///Уничтожителей = 2
    ///Пушек = 200
    ///Ракетных установок = 30
    ///Лёгких лазеров = 30
    ///Тяжёлых лазеров = 30
    ///Ионных пушек = 30
    ///Большой щит ионной пушки = 0
    ///Защиты (Гаусс) = 30
    ///Плазменных орудий = 30
    ///Малых транспортов = 10
    ///Больших транспортов = 50
    ///Шпионских зондов = 1
    ///Солнечных спутников = 16
    /// </summary>
    private void InitiateFleets()
    {
        // The first pass finds each side's largest slot count, so the scaling below gives that
        // slot the full number of prefab variants.
        int maxAttackerCount = 0;
        int maxDefenderCount = 0;
        int countInCell;
        for (int i = 0; i<22; i++ )
        {
            if (AtakerFleetCount[i] > maxAttackerCount)
            {
                maxAttackerCount = AtakerFleetCount[i];
            }
            if (DefeatFleetCount[i] > maxDefenderCount)
            {
                maxDefenderCount = DefeatFleetCount[i];
            }
        }
        for (int poz = 0; poz < 22; poz++)
        {
            //Атакер
            countInCell = AtakerFleetCount[poz];
            if (countInCell > 0)
            {
                // Scales against the side's largest slot: with 5 variants, a largest slot of 1000
                // and 160 bombers, 160*5/1000 = 0.8 rounds to 1, while the largest slot gets 5.
                // The clamp keeps every non-empty slot at one cell or more, so the index
                // countInCell - 1 is never negative.
                countInCell = Mathf.RoundToInt((float)countInCell * allPref[poz].prefForType.Count / maxAttackerCount);
                countInCell = Mathf.Clamp(countInCell, 1, 10);

                // Attackers face yaw 120 and defenders yaw 300, 180 degrees apart, so the two
                // lines face each other.
                GameObject attackerGroup =
                    Instantiate(allPref[poz].prefForType[countInCell - 1], AtakerPos[poz].transform.position,
                                Quaternion.Euler(new Vector3(0, 120, 0))) as GameObject;
                attackerGroup.transform.parent = AttakerContainer.transform;

                // howMuchInCell is the cell count at full strength; BattleCycle later scales it by
                // the surviving share of the slot.
                Army armyComponent = attackerGroup.GetComponent<Army>();
                armyComponent.Attaker = true;
                armyComponent.numberInArray = poz;
                armyComponent.howMuchInCell = countInCell;

                // Ship slots 0..13 have a "sample" model in each cell: each of the first
                // countInCell cells is tinted red and moved to layer 14, cell and model alike.
                if (poz >= 0 && poz < 14)
                {
                    for (int cell = 0; cell < countInCell; cell++)
                    {
                        GameObject child = armyComponent.cells[cell].transform.FindChild("sample").gameObject;
                        child.renderer.material.SetColor("_ColorIllum", Color.red);
                        child.layer = 14;
                        armyComponent.cells[cell].layer = 14;

                        // Models that have an Animation component are hidden at once and brought
                        // back by warp after a random delay.
                        if (child.animation != null)
                        {
                            Debug.Log("was animation");
                            StartCoroutine(warp(child, poz, cell));
                        }
                    }
                }

                // Slots with a zero count stay null; BattleCycle, ShipKilled and the target
                // pickers all test for null to skip them.
                AtakerFleet[poz] = attackerGroup;
            }

            //Защитник
            countInCell = DefeatFleetCount[poz];
            if (countInCell > 0)
            {
                countInCell = Mathf.RoundToInt((float)countInCell * allPref[poz].prefForType.Count / maxDefenderCount);
                countInCell = Mathf.Clamp(countInCell, 1, 10);

                GameObject defenderGroup;
                if (poz < 14)
                {
                    defenderGroup =
                        Instantiate(allPref[poz].prefForType[countInCell - 1], DefeatPos[poz].transform.position,
                                    Quaternion.Euler(new Vector3(0, 300, 0))) as GameObject;
                    defenderGroup.transform.parent = DefenderContainer.transform;
                }
                else
                {
                    // Structure slots 14..21 are not spawned: the list entry itself is used and
                    // marked alive, so it is neither moved to DefeatPos nor parented to
                    // DefenderContainer.
                    defenderGroup = allPref[poz].prefForType[countInCell - 1];
                    defenderGroup.GetComponent<Army>().alive = true;

                }
                Army armyComponent = defenderGroup.GetComponent<Army>();
                armyComponent.Attaker = false;
                armyComponent.numberInArray = poz;
                armyComponent.howMuchInCell = countInCell;

                // Ship slots 0-13 get the grey tint, layer 14 and lose their engine trails.
                if (poz >= 0 && poz < 14)
                {
                    for (int cell = 0; cell < countInCell; cell++)
                    {
                        GameObject child = armyComponent.cells[cell].transform.FindChild("sample").gameObject;

                        if (child.transform.childCount > 0)
                        {
                            Destroy(child.transform.FindChild("trail container").gameObject);
                        }

                        child.renderer.material.SetColor("_ColorIllum", new Color32(190, 190, 190, 255));
                        child.layer = 14;
                        armyComponent.cells[cell].layer = 14;
                    }
                }
                DefeatFleet[poz] = defenderGroup;
            }
        }

    }

	/// <summary>
	/// Hides one cell's model, waits between 2.5 and 3.7 seconds, then shows it and plays its
	/// animation; the incoming sound starts only when it is not already playing, so staggered
	/// arrivals share one playback.
	/// </summary>
	IEnumerator warp(GameObject ship, int numberInArray, int cell)
	{
		Debug.Log("Start coroutine - " + DateTime.Now.Millisecond);
		ship.SetActive(false);
		yield return new WaitForSeconds(2.5f + UnityEngine.Random.Range(0.0f, 1.2f));

		if (!soundForIncoming.isPlaying)
		{
			soundForIncoming.Play();
		}
		Debug.Log("PlayAnimation - " + DateTime.Now.Millisecond);

		ship.SetActive(true);
		ship.animation.Play();
	}

	private void Update()
	{
		// Debug keys: Z removes two cells from attacker slot 0, X one from slot 4, C two from slot
		// 8, and V toggles StartFight and hides the grid.
		if (Input.GetKeyDown(KeyCode.Z))
		{
			ShipKilled(true, 0, 2);
		}
		if (Input.GetKeyDown(KeyCode.X))
		{
			ShipKilled(true, 4, 1);
		}
		if (Input.GetKeyDown(KeyCode.C))
		{
			ShipKilled(true, 8, 2);
		}
		if (Input.GetKeyDown(KeyCode.V))
		{
			StartFight = !StartFight;
			transform.GetComponentInChildren<GridControll>().hideGrid();
		}

	}
	
	/// <summary>
	/// Запускает процедуру симуляции битвы.
	/// </summary>
	public void StartBattleCycle()
	{
		// Needs a boomAndSlow in the scene; StartFight is not changed here.
		boomAndSlow cameraMove = FindObjectOfType(typeof(boomAndSlow)) as boomAndSlow;
		cameraMove.StartCannon();
		StartCoroutine(BattleCycle());
	}

	IEnumerator BattleCycle()
	{
		//получем данные
		if (BattleAdapter._instance != null && BattleAdapter._instance.battleInfo != null)
		{
			// Reached only when BattleAdapter holds battle data; otherwise the coroutine ends at
			// once with no report. Each round sets targets and losses, waits 4 s, shrinks groups,
			// waits 0.13 s and tallies target counts; the loop stops at the first null round.
			int round = 0; //цыкл
			while (round < BattleAdapter._instance.battleInfo.rounds.Length)
			{
				//если список имеет элемент
				if (BattleAdapter._instance.battleInfo.rounds[round] != null)
				{
					//Вычисляем стрельбу кораблей

					#region цыкл 22 корабля
					for (int i = 0; i < 22; i++)
					{
						ShotsInfo info;
						//защита
						if (DefeatFleet[i] != null)
						{
							// Shot arrays are indexed by the shooter's slot; numberOfTarget is a
							// slot on the other side, and that slot's loss total grows by
							// killCount. If that slot never spawned, mainTarget becomes null.
							info = BattleAdapter._instance.battleInfo.rounds[round].defenderShots[i];
							if (info != null)
							{
								DefeatFleet[i].GetComponent<Army>().mainTarget = AtakerFleet[info.numberOfTarget];
								AtakerLosses[info.numberOfTarget] += info.killCount;
							}
						}
						//атака
						if (AtakerFleet[i] != null)
						{
							info = BattleAdapter._instance.battleInfo.rounds[round].atackerShots[i];
							if (info != null)
							{
								AtakerFleet[i].GetComponent<Army>().mainTarget = DefeatFleet[info.numberOfTarget];
								DefeatLosses[info.numberOfTarget] += info.killCount;
							}

						}
					}
					#endregion
					
					//пауза
					yield return new WaitForSeconds(4f);
					
					#region Прорисовка убийства
					for (int i = 0; i < 22; i++)
					{
						//защита
						if (DefeatFleet[i] != null)
						{
							var army = DefeatFleet[i].GetComponent<Army>();
							int cellShipCount = army.cells.Count;
							// Surviving share of the slot times its full-strength cells, rounded
							// up: 1000 ships with 400 lost and 5 cells gives ceil(600/1000*5) = 3,
							// so two cells go if five remain. A non-null group always has a count
							// above zero, so this never divides by zero.
							int shouldBeCount = Mathf.CeilToInt(((float)DefeatFleetCount[i] - DefeatLosses[i]) / DefeatFleetCount[i] * army.howMuchInCell);
							if (shouldBeCount < cellShipCount)
							{
								ShipKilled(false, i, cellShipCount - shouldBeCount);
							}
						}
						//атака
						if (AtakerFleet[i] != null)
						{
							var army = AtakerFleet[i].GetComponent<Army>();

							int cellShipCount = army.cells.Count;
							int shouldBeCount = Mathf.CeilToInt(((float)AtakerFleetCount[i] - AtakerLosses[i]) / AtakerFleetCount[i] * army.howMuchInCell);
							if (shouldBeCount < cellShipCount)
							{
								ShipKilled(true, i, cellShipCount - shouldBeCount);
							}
						}
					}
					#endregion
					
					//пауза
					yield return new WaitForSeconds(0.13f);
					//Задаем боссов для новой проверки в следующем раунде
					#region Цели для сбора
					for (int i = 0; i < 22; i++)
					{
						// This pass keys on counts above zero rather than on spawned groups, and
						// adds only shots that killed something.
						ShotsInfo info;
						//защита
						if (DefeatFleetCount[i] > 0)
						{
							info = BattleAdapter._instance.battleInfo.rounds[round].defenderShots[i];
							if (info != null)
							{
								if (info.killCount > 0)
								{	
									AtakerLossesTargetCount[info.numberOfTarget] += info.killCount;

								}
							}
						}
						//атака
						if (AtakerFleetCount[i] > 0)
						{
							info = BattleAdapter._instance.battleInfo.rounds[round].atackerShots[i];
							if (info != null)
							{
								if (info.killCount > 0)
								{
									DefeatLossesTargetCount[info.numberOfTarget] += info.killCount;
								}

							}

						}
					}
					#endregion
				}
				//если в списке пусто
				else { break; }
				round++;
			}


			//пауза
			yield return new WaitForSeconds(5f);

			//cброс стрельбы
			#region Выключение стрельбы
			for (int i = 0; i < 22; i++)
			{
				// Runs after a final 5 s pause and turns off every Shots component under each
				// group still present.
				if (DefeatFleet[i] != null)
				{
					Shots[] allShots = DefeatFleet[i].GetComponentsInChildren<Shots>();
					for (int j = 0; j < allShots.Length; j++)
				    {
						allShots[j].canShoot = false;
				    }
				}
				if (AtakerFleet[i] != null)
				{
					Shots[] allShots = AtakerFleet[i].GetComponentsInChildren<Shots>();
					for (int j = 0; j < allShots.Length; j++)
				    {
						allShots[j].canShoot = false;
				    }
				}

			}
			#endregion

			//запускаем рассчет победителя
			Debug.Log("Win");
			
			// isVictory is updated before the menu's report and log calls run.
			BattleMenu battleMenu = FindObjectOfType(typeof (BattleMenu)) as BattleMenu;
			isVictory = WhoWin();
			battleMenu.showReport();
			battleMenu.updateLog(-1, false);
			//заканчиваем битву
			StartFight = false;
		}
	}

	/// <summary>
	/// Уничтожает указанное количество кораблей в группе.
	/// </summary>
	/// <param name="attaker">Атакер?</param>
	/// <param name="numberInArray">Номер группы в текущем флоте.</param>
	public void ShipKilled(bool attaker, int numberInArray, int countToKill)
	{
		// The group's cells are copied into tempCell; each of countToKill steps removes one at
		// random and stores its index, or leaves -1 once the slot is empty or the list runs out.
		int[] chosenFree = new int[countToKill];
		GameObject group = null;
		tempCell = new List<GameObject>(countToKill);
		if (attaker)
		{
			if (AtakerFleet[numberInArray] != null)
			{
				group = AtakerFleet[numberInArray];
				for (int i = 0; i < group.GetComponent<Army>().cells.Count; i++)
					tempCell.Add(group.GetComponent<Army>().cells[i]);
			}
		}
		else
		{
			if (DefeatFleet[numberInArray] != null)
			{
				group = DefeatFleet[numberInArray];
				for (int i = 0; i < group.GetComponent<Army>().cells.Count; i++)
				    tempCell.Add(group.GetComponent<Army>().cells[i]);
			}
		}

		for (int i = 0; i < countToKill; i++)
		{
			chosenFree[i] = -1;
			if(attaker)
			{
				if (AtakerFleet[numberInArray] != null)
				{
				    if (tempCell.Count > 0)
				    {
						chosenFree[i] = UnityEngine.Random.Range(0, tempCell.Count);
						tempCell.RemoveAt(chosenFree[i]);
				    }
				}
			}
			else
			{
				if (DefeatFleet[numberInArray] != null)
				{
					if (tempCell.Count > 0)
					{
						chosenFree[i] = UnityEngine.Random.Range(0, tempCell.Count);
						tempCell.RemoveAt(chosenFree[i]);
					}
				}
			}
		}


		// chosenFree[0] is -1 when the slot has no group or the group has no cells. Otherwise
		// Army.ShouldDie gets a random 0.1 to 0.85 timer, the full countToKill and the group's
		// Army runtime type.
		if (group != null && chosenFree[0] != -1)
		{
			group.GetComponent<Army>().ShouldDie(UnityEngine.Random.Range(0.1f, 0.85f), countToKill, group.GetComponent<Army>().GetType());
		}
	}
	/// <summary>
	/// С некоторой вероятностью показывает трофей в указанной точке.
	/// </summary>
	/// <param name="position"></param>
	private void SomeTrophy(Vector3 position)
	{
		// The roll lies in [0, 100), so a maxPercent of 30 succeeds about 30% of the time. Metal
		// is 100..999 and countOfDilitium is 0 or 1, because the integer Range excludes its
		// maximum.
		float number = UnityEngine.Random.Range(0f, 100f);
		if (number < maxPercent)
		{
			BattleMenu battleMenu = FindObjectOfType(typeof(BattleMenu)) as BattleMenu;
			if (battleMenu.needNewTrothy)
			{
				int countOfMetall = UnityEngine.Random.Range(100, 1000);
				int countOfDilitium = UnityEngine.Random.Range(0, 2);

				battleMenu.ShowTrophy(position, countOfMetall, countOfDilitium);
			}
		}
	}
	/// <summary>
	/// Возвращает новую цель для атакующего флота.
	/// </summary>
	/// <returns></returns>
	public GameObject GetNewTargetA()
	{
		// Rolls random slots until it hits a spawned group; the all-null check first makes sure at
		// least one exists.
		if (!CheckForAllAtakerNull())
		{
		    
			GameObject group = AtakerFleet[UnityEngine.Random.Range(0, AtakerFleet.Length)];
			while (group == null)
			{
				group = AtakerFleet[UnityEngine.Random.Range(0, AtakerFleet.Length)];
			}
			return group;
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Возвращает новую цель для защитного флота.
	/// </summary>
	/// <returns></returns>
	public GameObject GetNewTargetD()
	{
		// Rolls random slots until it hits a spawned group; the all-null check first makes sure at
		// least one exists.
		if (!CheckForAllDefenseNull())
		{
		    
			GameObject group = DefeatFleet[UnityEngine.Random.Range(0, DefeatFleet.Length)];
			while (group == null)
			{
				group = DefeatFleet[UnityEngine.Random.Range(0, DefeatFleet.Length)];
			}
			return group;
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Проверка, есть ли в защитном флоте хоть, что-то живое.
	/// </summary>
	/// <returns></returns>
	private bool CheckForAllDefenseNull()
	{
		// Stays true only when every slot is null.
		bool check = true;
		for (int i = 0; i < DefeatFleet.Length; i++)
		{
			if (DefeatFleet[i] != null)
			{
				check = false;
				break;
			}
		}
		return check;
	}
	/// <summary>
	/// Проверка, есть ли в атакующем флоте хоть, что-то живое.
	/// </summary>
	/// <returns></returns>
	private bool CheckForAllAtakerNull()
	{
		// Stays true only when every slot is null.
		bool check = true;
		for (int i = 0; i < AtakerFleet.Length; i++)
		{
			if (AtakerFleet[i] != null)
			{
				check = false;
				break;
			}
		}
		return check;
	}
	/// <summary>
	/// Оценка выживания защитника из расчета центов.
	/// </summary>
	/// <returns>true, если парень выжил</returns>
	bool WhoWin()
	{
		// Compares the share of starting value each side lost: the defender losing 30 of 100 (0.3)
		// against the attacker losing 50 of 200 (0.25) returns false. A tie counts as a defender
		// win.
		float allA = 0;
		float allD = 0;
		float losA = 0;
		float losD = 0;

		for (int i = 0; i < 22; i++)
		{
			if (AtakerFleetCount[i] > 0)
			{
				allA += AtakerFleetCount[i] * costsForShips[i];
			}
			if (DefeatFleetCount[i] > 0)
			{
				allD += DefeatFleetCount[i] * costsForShips[i];
			}
			losA += AtakerLosses[i] * costsForShips[i];
			losD += DefeatLosses[i] * costsForShips[i];
		}

		float percD = losD/allD;
		float percA = losA/allA;

		return percD <= percA;
	}
}
