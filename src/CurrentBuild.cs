/*
 * Drives a bottom-centre panel with an activity tab, showing the build and research queue, and a
 * quest tab. Start builds the panel and repeats counter refreshes for workers, scientists and
 * quests. A tab click marks the tab selected. It then plays the panel's opening animation, or
 * calls showSelectedTab directly if the panel is already open. showSelectedTab refreshes the
 * chosen list once per second, clears the other list and hides the main or social menu. hideMenu
 * undoes all of that. Update calls it for clicks outside the panel, and OpenShop calls it too. The
 * reward and boost handlers map a bar's trailing digit to a list index.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using pumpkin.display;
using pumpkin.swf;
using pumpkin.events;
using pumpkin.text;
using LitJson;

public class CurrentBuild : MonoBehaviour
{
	/// <summary>
	/// No button here selects mail; when it is selected, showSelectedTab only clears both lists.
	/// </summary>
	public enum TabType {
		activity,
		quest,
		mail
	}
	
	private AudioSource aSource;
	private AudioClip guiSound;
	private AudioClip finishNow;
	
	private Stage myStage;
	public MovieClip panelTab;
	private MovieClip currentButton;
	private bool isMenuOpen = false;
	
	/// <summary>
	/// The list refreshes use this period as is; the counters use it plus 0.15 s and 1.15 s.
	/// </summary>
	private float periodTimeUpgrade=1f;
	
	public int activityCount = 0;
	private int oldActivityCount;
	
	public LayerMask maskForLayer;
	
	/// <summary>
	/// Holds the coin total from the last refresh, used to decide whether a boost is affordable.
	/// </summary>
	private int myUni = 0;
	private QuickMenuHandlerScript quickMenu;
	private MapHandlerScript mapMenu;
	
	public TabType selectedTab;
	
	private QuestsHandler questsHandler;
	
	void Start()
	{
		aSource = GameObject.Find("SoundForButtons").GetComponent<AudioSource>();
		
		guiSound = GameObject.Find("FlashGUI").GetComponent<MainMovieClipBehaviour>().buttonClick;
		finishNow = GameObject.Find("FlashGUI").GetComponent<MainMovieClipBehaviour>().upgradeButton;
		quickMenu = GetComponent<QuickMenuHandlerScript>();
		mapMenu = GameObject.Find("FlashGUI_Map").GetComponent<MapHandlerScript>();
		
		myStage = GetComponent<QuickMenuHandlerScript>().stage;
		questsHandler = FindObjectOfType(typeof(QuestsHandler)) as QuestsHandler;
		panelTab = new MovieClip("FlashGUI/animationSources/current.swf:main");
        panelTab.x = Screen.width / 2;
        panelTab.y = Screen.height ;
        // Scales against a 1536-pixel reference height; a 768-pixel screen gives 0.5.
        panelTab.scaleX = Screen.height / 1536f;
        panelTab.scaleY = panelTab.scaleX;
		panelTab.gotoAndStop(1);
		panelTab.looping = false;
		// showSelectedTab runs when the opening animation reaches its "open" frame.
		panelTab.addFrameScript("open",showSelectedTab); 
		panelTab.getChildByName<MovieClip>("curent").gotoAndStop("idle");
		panelTab.getChildByName<MovieClip>("quest").gotoAndStop("idle");
		
		myStage.addChild( panelTab );
		
		InvokeRepeating("numOfWorkerAndScientist", 0f, periodTimeUpgrade+0.15f);
		InvokeRepeating("numOfQuest", 0f, periodTimeUpgrade+1.15f);
		// currentButton is reused for both tab catchers and ends up holding the quest one.
		currentButton = panelTab.getChildByName<MovieClip>("curent").getChildByName<MovieClip>("buttonCatcher");
		currentButton.addEventListener(MouseEvent.CLICK,activityTabButton);
		currentButton = panelTab.getChildByName<MovieClip>("quest").getChildByName<MovieClip>("buttonCatcher");
		currentButton.addEventListener(MouseEvent.CLICK,questTabButton);

	}
	
	private void numOfWorkerAndScientist()
	{
		// Element 0 of the pair is shown as the building count and element 1 as the research
		// count.
		panelTab.getChildByName<MovieClip>("curent").getChildByName<TextField>("buildings").text = "" + EntityManager.GetInstance().TaskQueue.getAvaliableWorkerAndScientistInQueue()[0];
		panelTab.getChildByName<MovieClip>("curent").getChildByName<TextField>("researches").text = "" + EntityManager.GetInstance().TaskQueue.getAvaliableWorkerAndScientistInQueue()[1];
	}
	
	private void numOfQuest()
	{
		panelTab.getChildByName<MovieClip>("quest").getChildByName<TextField>("allQuest").text = "" +questsHandler.quests.Count;
		int completeQuests = 0;
		for(int i=0; i<questsHandler.quests.Count; i++)
		{
			if(questsHandler.quests[i].questCompleted())
				completeQuests++;
		}
		if(completeQuests>0)
		{
			panelTab.getChildByName<MovieClip>("quest").getChildByName<MovieClip>("completeQuest").gotoAndStop("yes");
			panelTab.getChildByName<MovieClip>("quest").getChildByName<MovieClip>("completeQuest").getChildByName<TextField>("rewards").text = "" +completeQuests;
		}
		else
		{
			panelTab.getChildByName<MovieClip>("quest").getChildByName<MovieClip>("completeQuest").gotoAndStop("no");
		}
		
	}

	private void GetActivityData()
	{
		if (EntityManager.GetInstance ().TaskQueue._buildQueue != null)
		{
			myUni = (int)EntityManager.GetInstance().TotalCoins;
			List<int> activity = EntityManager.GetInstance().TaskQueue.getBuildingInQueueAll();
		
			// Element 0 of the list is the number of entries, followed by queue keys; only the
			// first four fill the bars bar1 to bar4.
			activityCount = activity[0];  
			oldActivityCount = activityCount;
	
			for(int i=0; i<4; i++)
			{	
				if(i<activityCount)
				{
					int activityID = activity[i+1];
					// Remaining seconds are the task time minus the time since the build iteration
					// started: a time of 100 started 30 s ago leaves 70.
					int timeUpgrade = (int)(EntityManager.GetInstance().TaskQueue._buildQueue[activityID].Time - (Time.time - EntityManager.GetInstance().TaskQueue._buildIterationStartTime));
					string time = Converter.timeFormat(timeUpgrade);
					float allTime = (int)EntityManager.GetInstance().TaskQueue._buildQueue[activityID].AllTime;
					
					int credits = Converter.timeToCredit(timeUpgrade);
					
					AbstractEconomicsObjectModel node =  EntityManager.GetInstance().TaskQueue._buildQueue[activityID].NodeObject;
					int nextLevel = node.Level + 1;
					// The progress frame runs from 1 to 31: with AllTime 100 and 70 s left,
					// (30/100)*30+1 gives frame 10.
					int progres = (int)((allTime-timeUpgrade) / allTime * 30)+1;
					
					string activityName = node.controll.Name;
					
					MovieClip activityBar = panelTab.getChildByName<MovieClip>("bar"+(i+1));
					activityBar.gotoAndStop("active");
					activityBar.getChildByName<TextField>("Name").text = activityName;
					
					activityBar.getChildByName<TextField>("lvl").text = nextLevel.ToString();

					activityBar.getChildByName<TextField>("timer").text = time;
					activityBar.getChildByName<MovieClip>("button4").getChildByName<TextField>("boost").text = credits.ToString();
					activityBar.getChildByName<MovieClip>("bar").gotoAndStop(progres);
					
					MovieClip buttonBar = activityBar.getChildByName<MovieClip>("button4");
					// An affordable boost routes clicks to the finish handler, otherwise to the
					// shop; each branch removes the other handler.
					if(credits<=myUni)
					{
						buttonBar.gotoAndPlay("idle");
						buttonBar.addEventListener(MouseEvent.CLICK,clickActivityGradeButton);
						buttonBar.removeEventListener(MouseEvent.CLICK,OpenShop);
					}
					else
					{
						buttonBar.gotoAndStop("not_active");
						buttonBar.addEventListener(MouseEvent.CLICK,OpenShop);
						buttonBar.removeEventListener(MouseEvent.CLICK,clickActivityGradeButton);
					}
				}
				else
					panelTab.getChildByName<MovieClip>("bar"+(i+1)).gotoAndStop("idle");
			}
		}
	}
	
	private void GetQuestData()
	{
		if (questsHandler.quests.Count > 0)
		{
			// Five quest bars. Completed quests get a "getReward" frame plus a claim button;
			// others a "reward" frame; unused bars go blank.
			for(int i=0; i<5; i++)
			{
				MovieClip currentBar = panelTab.getChildByName<MovieClip>("quest"+(i+1));
				if(i<questsHandler.quests.Count)
				{
					if(questsHandler.quests[i].questCompleted())
					{
						currentBar.gotoAndStop("getReward"+(int)questsHandler.quests[i].reward.type);
						currentBar.getChildByName<TextField>("mission").text = questsHandler.quests[i].descriptions;
						currentBar.getChildByName<TextField>("details").text = questsHandler.quests[i].tips;
						// The reward array is indexed by the reward type as an int, the same
						// indexing clickGetQuestReward uses with recType.
						currentBar.getChildByName<TextField>("rewardAmount").text = "" + questsHandler.quests[i].reward.reward[(int)questsHandler.quests[i].reward.type];
						currentBar.getChildByName<MovieClip>("getButton").addEventListener(MouseEvent.CLICK,clickGetQuestReward);
					}
					else
					{
						currentBar.gotoAndStop("reward"+(int)questsHandler.quests[i].reward.type);
						currentBar.getChildByName<TextField>("mission").text = questsHandler.quests[i].descriptions;
						currentBar.getChildByName<TextField>("details").text = questsHandler.quests[i].tips;
						currentBar.getChildByName<TextField>("rewardAmount").text = "" + questsHandler.quests[i].reward.reward[(int)questsHandler.quests[i].reward.type];
					}
				}
				else
				{
					currentBar.gotoAndStop("blank");
				}
			}
		}
	}
	
	private void CleanActivityData()
	{
		// Cancels this tab's refresh before resetting all four bars, so the next tick does not
		// refill them.
		CancelInvoke("GetActivityData");
		
		for(int i=0; i<4; i++)
		{
			panelTab.getChildByName<MovieClip>("bar"+(i+1)).gotoAndStop("idle");
		}
	}
	
	private void CleanQuestData()
	{
		CancelInvoke("GetQuestData");
		
		for(int i=0; i<5; i++)
		{
			panelTab.getChildByName<MovieClip>("quest"+(i+1)).gotoAndStop("blank");
		}
	}

	private void clickGetQuestReward(CEvent e)
	{
		string bar = ((MovieClip)e.currentTarget).parent.name;
		// Only the last character is read: "quest3" gives index 2.
		int currentQuest = int.Parse(bar.Substring(bar.Length-1,1))-1;
		aSource.PlayOneShot(finishNow);
		((MovieClip)e.currentTarget).gotoAndPlay("click");
		
		// Each storage total is raised by the matching entry of the reward array.
		EntityManager.GetInstance().TotalR1InStorages += questsHandler.quests[currentQuest].reward.reward[(int)recType.redOre];
		EntityManager.GetInstance().TotalR2InStorages += questsHandler.quests[currentQuest].reward.reward[(int)recType.blueOre];
		EntityManager.GetInstance().TotalR3InStorages += questsHandler.quests[currentQuest].reward.reward[(int)recType.darkOre];
		EntityManager.GetInstance().TotalCoins += questsHandler.quests[currentQuest].reward.reward[(int)recType.uni];
		
		if(questsHandler.quests[currentQuest].reward.reward[(int)recType.uni]>0)
			Camera.main.GetComponentInChildren<QuickMenuHandlerScript>().SetCreditBonus(questsHandler.quests[currentQuest].reward.reward[(int)recType.uni]);
		
		// The server path is built from the UID and the quest id; addNewQuest handles the reply.
		string url = UniverseSystemInfo.server + "completeQuest/" + UniverseSystemInfo.UID+"/"+questsHandler.quests[currentQuest].questId;
		// Run on the quests' object: the warning below deactivates this one, which would stop it.
		questsHandler.StartCoroutine(addNewQuest(url));
		
		if(questsHandler.quests[currentQuest].reward.reward[(int)recType.uni]==300)
		{
			WarningFlashGIU selectWindow = FindObjectOfType(typeof(WarningFlashGIU)) as WarningFlashGIU;
			selectWindow.OnWarning();
		}
		// The quest is removed only after every reward read, because the index refers to it. Later
		// quests shift down one bar on the next refresh.
		questsHandler.quests.RemoveAt(currentQuest);
	}
	
	private IEnumerator addNewQuest(string url)
	{
		WWW www = new WWW (url);
		yield return www;
Debug.Log (www.text);
		// Replies of five characters or fewer are taken as no new quest; longer ones are parsed as
		// a JSON QuestEntity.
		if(www.text.Length>5)
		{
			QuestEntity newQuest = JsonMapper.ToObject<QuestEntity>(www.text);
			questsHandler.addQuest(newQuest);
		}
	}	

	private void clickActivityGradeButton(CEvent e)
	{
		string bar = ((MovieClip)e.currentTarget).parent.name;
		// The bar name's last digit minus one picks the bar's entry in the activity list, as GetActivityData fills it.
		int currentActivity = int.Parse(bar.Substring(bar.Length-1,1))-1;
		aSource.PlayOneShot(finishNow);
		((MovieClip)e.currentTarget).gotoAndPlay("click");
		
		// The +1 skips the count held at element 0 of the queue list.
		AbstractEconomicsObjectModel node = EntityManager.GetInstance().TaskQueue._buildQueue[EntityManager.GetInstance().TaskQueue.getBuildingInQueueAll()[currentActivity+1]].NodeObject;
		node.controll.FinishUpgrade();
	}
	
	
	private void activityTabButton(CEvent e)
	{
		selectedTab = TabType.activity;
		aSource.PlayOneShot(guiSound);
		panelTab.getChildByName<MovieClip>("curent").gotoAndStop("selected");
		panelTab.getChildByName<MovieClip>("quest").gotoAndStop("idle");
		
		PlayFromStartIfNeed();
	}
	
	private void questTabButton(CEvent e)
	{
Debug.Log ("tap quest");
		selectedTab = TabType.quest;
		aSource.PlayOneShot(guiSound);
		panelTab.getChildByName<MovieClip>("quest").gotoAndStop("selected");
		panelTab.getChildByName<MovieClip>("curent").gotoAndStop("idle");
		
		PlayFromStartIfNeed();
	}
	
	/// <summary>
	/// Frame 1 means the panel is closed, so playing it reaches "open" and calls showSelectedTab.
	/// Otherwise the panel is open and the content is switched directly.
	/// </summary>
	private void PlayFromStartIfNeed()
	{
		if (panelTab.currentFrame == 1)
      	{
            panelTab.gotoAndPlay(1);
      	}
		else
        	showSelectedTab(new CEvent(MouseEvent.CLICK));
	}
	
	private void showSelectedTab(CEvent e)
	{
		isMenuOpen = true;
		
		switch(this.selectedTab)
		{
		case TabType.activity:
			// Each tab start begins a repeating refresh; switching tabs cancels the other tab's
			// refresh through its Clean method, and hideMenu cancels both.
			InvokeRepeating("GetActivityData", 0f, periodTimeUpgrade);
			CleanQuestData();
			break;
		case TabType.quest:
			InvokeRepeating("GetQuestData", 0f, periodTimeUpgrade);
			CleanActivityData();
			break;
		case TabType.mail:
			CleanActivityData();
			CleanQuestData();
			break;
		default:
			break;
		}
		// A main camera being present decides whether the quick menu or the map's social menu is
		// hidden; showFlashGUI uses the same test to restore it.
		if (Camera.main)
			quickMenu.mainMenu.gameObject.SetActive(false);
		else
			mapMenu.SocialMenu(false);
	}
	
	public void hideMenu(){
		showFlashGUI();
		CancelInvoke("GetActivityData");
		CancelInvoke("GetQuestData");
		isMenuOpen = false;
        // Returning to frame 1 is what PlayFromStartIfNeed treats as closed.
        panelTab.gotoAndStop(1);
		panelTab.getChildByName<MovieClip>("curent").gotoAndStop("idle");
		panelTab.getChildByName<MovieClip>("quest").gotoAndStop("idle");
	}
	
	private void OpenShop(CEvent e)
	{
		aSource.PlayOneShot(guiSound);
		hideMenu();
		GetComponent<ShopMenu>().OpenShop();
	}
	
	private void showFlashGUI()
	{
		if(Camera.main)
		{
			quickMenu.mainMenu.gameObject.SetActive(true);
			quickMenu.mainMenu.ShowAll();
		}
		else
		{
			mapMenu.SocialMenu(true);
		}
	}
	
	void Update ()
	{
		// While the panel is open, a left click outside its rectangle closes it.
		if (isMenuOpen)
		{
			if (Input.GetMouseButtonDown(0))
			{
				float scaling = Screen.height / 1536f;
				// The mouse y is flipped because Input.mousePosition starts at the bottom. On a
				// 1536-pixel screen the rectangle spans y from 735.7 to 1535.7, about 1330 pixels
				// wide around the centre.
				Rect panelRect = new Rect(Screen.width / 2 - 671.45f * scaling, Screen.height - 800.3F * scaling, 1330f * scaling, 800f * scaling);
				if (!panelRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
				{
					hideMenu();
				}
			}
		}
	}
}
