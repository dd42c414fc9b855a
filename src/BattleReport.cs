/*
 * Shows an animated battle summary of killed and lost ships on a Flash-style stage. Start picks
 * its stage, sounds and data source by whether the loaded scene name contains "Battle", then
 * builds the report clip paused at frame 1. StartReport gathers the ship types with nonzero counts
 * and plays the clip; at its "end" frame showReportResult resets every slot, shows the result and
 * starts a timed reveal. Each showReportSmoothly tick fills one killed slot and one lost slot, and
 * SmoothText counts their amounts up. The close button plays a click, then gotoAdapter leaves the
 * report after half a second.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using LitJson;

public class BattleReport:MonoBehaviour
{
	public int[]			  killed;
	public int[]	      	  lost;
	
	private AudioSource aSource;
	private AudioClip guiSound;	
	
	private Stage myStage;
	private MovieClip Report;
	
	private BattleController battleShipControl;
	private bool inBattleScene;
	
	public List<int> killedShipList = new List<int>();
	public List<int> lostShipList = new List<int>();
	
	private int indexCell;
	
	/// <summary>
	/// battleShipControl is only assigned in the battle branch, so every later use of it sits
	/// behind an inBattleScene check.
	/// </summary>
	void Start ()
	{
		if (Application.loadedLevelName.Contains("Battle"))
			inBattleScene = true;
		else
			inBattleScene = false;
		
		if (inBattleScene)
		{
			myStage = GetComponent<BattleMenu>().stage;
			
			aSource = GameObject.Find("SoundGUI").GetComponent<AudioSource>();
			guiSound = aSource.GetComponent<audioListGUI>().buttonClick;
			
			battleShipControl = Camera.main.GetComponent<BattleController>();
		}
		else
		{
			myStage = GetComponent<WarningFlashGIU>().stage;
			
			aSource = GameObject.Find("SoundForButtons").GetComponent<AudioSource>();
			guiSound = GameObject.Find("FlashGUI").GetComponent<MainMovieClipBehaviour>().buttonClick;
		}
		
		Report = new MovieClip("FlashGUI/animationSources/battle.swf:report");
        Report.x = Screen.width / 2;
        Report.y = Screen.height / 2;
        // Scales against a 1024-pixel reference height; a 768-pixel-high screen gives 0.75.
        Report.scaleX = Screen.height / 1024f;
        Report.scaleY = Report.scaleX;
		Report.looping = false;
		Report.gotoAndStop(1);
		myStage.addChild( Report );
		
		// The clip only exists after Start, so StartReport must run after Start.
		Report.addFrameScript("end",showReportResult); 
	}
	

	public void StartReport()
	{
		// Slot clips are named from 1, so the reveal counter starts at 1 rather than 0.
		indexCell=1;
		killedShipList.Clear();
		lostShipList.Clear();
		
		if (inBattleScene)
		{
			killed = battleShipControl.AtakerLosses;
			lost   = battleShipControl.DefeatLosses;
		}
		else
		{
			killed = BattleAdapter._instance.battleReport.atackerLost;
			lost   = BattleAdapter._instance.battleReport.defenderLost;
		}
		// The lists keep indices of ship types with a nonzero count; killed {0,3,0,5} gives [1,3].
		for(int i=0; i<killed.Length; i++)
		{
			if(killed[i]!=0)
				killedShipList.Add(i);
		}
		for(int i=0; i<lost.Length; i++)
		{
			if(lost[i]!=0)
				lostShipList.Add(i);
		}
		
		Report.gotoAndPlay(1);
		}
	
	void showReportResult(CEvent e)
	{
		// Clears all 8 killed and 16 lost slots before the reveal, so a second report shows no
		// stale entries.
		for (int i=1; i<=8; i++)
			Report.getChildByName<MovieClip>("sk"+i).gotoAndStop(1);
		for (int i=1; i<=16; i++)
			Report.getChildByName<MovieClip>("sl"+i).gotoAndStop(1);
		// Outside the battle scene the result frame is always "defeat".
		if(inBattleScene && battleShipControl.isVictory)
			Report.getChildByName<MovieClip>("result").gotoAndStop("victory");
		else	
			Report.getChildByName<MovieClip>("result").gotoAndStop("defeat");
		
		Report.getChildByName<MovieClip>("btnClose").addEventListener(MouseEvent.CLICK,clickButton);

		// The reveal takes about one second in total: with 4 killed and 2 lost entries the
		// interval is 1/4 = 0.25 s, over four ticks.
		float interval = Mathf.Max(killedShipList.Count, lostShipList.Count);
		interval = 1 / interval;
		InvokeRepeating("showReportSmoothly", 0.1f, interval);
	}
	
	private void clickButton(CEvent e)
	{
		aSource.PlayOneShot(guiSound);
		Report.getChildByName<MovieClip>("btnClose").gotoAndPlay("click");
		// The delay lets the click animation play before the report goes away.
		Invoke("gotoAdapter", 0.5f);
	}
	
	private void gotoAdapter()
	{
		if (inBattleScene)
		{
			if (UniverseSystemInfo.Demo)
			{
				GetComponent<BattleMenu>().OffAllMenu();
				Report.gotoAndStop(1);
				GameObject.Find("LoadingPref").animation.PlayQueued("loadingOnAfterBattle");
			}
			else
				Application.LoadLevel("Adapter");
		}
		else
		{
			Report.gotoAndStop(1);
			GetComponent<WarningFlashGIU>().CloseReport();
		}
	}
	
	/// <summary>
	/// Each tick fills slot number indexCell in each column that has that many entries. It stops
	/// repeating once the index passes both counts.
	/// </summary>
	private void showReportSmoothly()
	{
		
		if(indexCell <= killedShipList.Count)
		{
			Report.getChildByName<MovieClip>("sk"+indexCell).gotoAndStop(2);
			Report.getChildByName<MovieClip>("sk"+indexCell).getChildByName<MovieClip>("icons").gotoAndStop("ship"+killedShipList[indexCell-1]);
			StartCoroutine(SmoothText(Report.getChildByName<MovieClip>("sk"+indexCell).getChildByName<TextField>("amount"), killed[killedShipList[indexCell-1]]));
		}
		if(indexCell <= lostShipList.Count)
		{
			Report.getChildByName<MovieClip>("sl"+indexCell).gotoAndStop( 2);
			Report.getChildByName<MovieClip>("sl"+indexCell).getChildByName<MovieClip>("icons").gotoAndStop("ship"+lostShipList[indexCell-1]);
			StartCoroutine(SmoothText(Report.getChildByName<MovieClip>("sl"+indexCell).getChildByName<TextField>("amount"), lost[lostShipList[indexCell-1]]));
		}
	
		indexCell ++;
		if((indexCell > killedShipList.Count)&&(indexCell > lostShipList.Count))
			CancelInvoke("showReportSmoothly");
	}
	
	IEnumerator SmoothText(TextField nameField, int amount)
	{
		int i = 1;
		// For 35 the step is 3, so the text shows 1, 4, …, 34 and then 35. Amounts below 20 step
		// by 1. For zero the loop is skipped.
		int step = Mathf.Max(1, amount / 10);
		while(i<=amount)
		{
			nameField.text = "" + i;
			yield return new WaitForSeconds(0.1f);
			
			i = i + step;
		}
		// Sets the exact amount, because the steps can skip past it.
		nameField.text = "" + amount;
	}
	
	void Update ()
	{
	
	}
}
