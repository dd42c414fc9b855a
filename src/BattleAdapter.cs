/*
 * Fetches battle data over HTTP with Unity's WWW and maps the JSON text to adapter objects through
 * LitJson. A lazily created singleton that persists across scenes runs one download at a time.
 * Both loaders share the static coroutineGo flag, so a request made while either load is running
 * is dropped, and the flag clears 0.1 seconds after a load ends. A successful battle-info load
 * starts the fight through BattleController.
 */
using System.Collections;
using LitJson;
using UnityEngine;

public class BattleAdapter : MonoBehaviour {
	public BattleInfoAdapter battleInfo { get; set; }
	public BattleReportAdapter battleReport { get; set; }
	private static bool coroutineGo;
	public static BattleAdapter _instance;

	public static BattleAdapter Instance(){
		if(_instance == null){
			GameObject _go = new GameObject("BA");
			_go.AddComponent<BattleAdapter>();
			// AddComponent runs Awake at once, and Awake already stores _instance; this line
			// stores the same component again.
			_instance = _go.GetComponent<BattleAdapter>();
		}
		return _instance;
	}

	public void Awake(){
		DontDestroyOnLoad(gameObject);
		_instance = GetComponent<BattleAdapter>();
		coroutineGo = false;
		battleInfo = null;
	}

	public void GetBattleInfo(string url){
		if(!coroutineGo){
			StartCoroutine(LoadBattleInfo(url));
		}
	}

	private IEnumerator LoadBattleInfo(string url){
		coroutineGo = true;
		battleInfo = null;
		Debug.Log(url);
		WWW www = new WWW(url);
		yield return www;
		Debug.Log(www.text);
		if(www.error == null){
			battleInfo = JsonMapper.ToObject<BattleInfoAdapter> (www.text);
			BattleController.StartFight = true;
			BattleController.battleControll.StartBattleCycle();
		}else{
			// On error the failure is only logged and no fight is started.
			Debug.Log(www.error);
		}
		// The short wait keeps the busy flag set for a moment after the result has been handled.
		yield return new WaitForSeconds(0.1f);
		coroutineGo = false;
	}
	public void GetBattleReport(string url){
		if(!coroutineGo){
			StartCoroutine(LoadBattleReport(url));
		}
	}

    private IEnumerator LoadBattleReport(string url)
    {
		coroutineGo = true;
		battleInfo = null;
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            battleReport = JsonMapper.ToObject<BattleReportAdapter>(www.text);
			// FindObjectOfType returns null when no BattleReport is in the scene; the report is then
			// only kept, and the busy flag is still reset below.
			BattleReport report = (BattleReport) FindObjectOfType(typeof(BattleReport));
			if (report != null)
				report.StartReport();
		}
		else
		{
			Debug.Log(www.error);
		}
        yield return new WaitForSeconds(0.1f);
		coroutineGo = false;
    }
}
