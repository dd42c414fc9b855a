/*
 * Base behaviour for upgradeable buildings and research objects. It prices the next level, sends
 * upgrade, accelerate and cancel requests to the server, and applies each reply to the model, the
 * stored resources and the shared build queue. Subclasses implement the abstract actions by
 * passing their own type to the three *Virt methods. Those methods look up the node name and model
 * type in the build manager's maps and build the request URL from them. Each request runs as a
 * coroutine guarded by coroutineGo, so one object never has two requests in flight. Start must run
 * first, because it sets up the popup view, the task queue and the answer adapter.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;

public abstract class AbstractEconomicsObjectController : MonoBehaviour{
	public GenericPopup View;
    public AbstractEconomicsObjectModel Model;
    public string Name = "SomeThing";
    public string Description = "A Titanium mine is a building that produces titanium. It is one of the 3 basic resources required "+
		" for the construction of structures and ships, and researching.";
	/// <summary>
	/// The shared queue from EntityManager, assigned in Start. The coroutines add, upgrade and
	/// delete this object's Model in it.
	/// </summary>
	protected Queue TaskQueue;
	/// <summary>
	/// Set true on the first line of each request coroutine and cleared 0.1 s after the reply.
	/// While it is true, the *Virt methods start nothing.
	/// </summary>
	public bool coroutineGo;

	//Price of upgrade
	public int metalCost;
	public int crystalCost;
	public int deitrCost;
	/// <summary>
	/// Filled only by PriceRepeate. Start leaves it at zero.
	/// </summary>
	public int timeCost;

	/// <summary>
	/// Gates PriceRepeate. Start sets it to false.
	/// </summary>
	public bool 		 isVisible;

	//Server answer Adapter
	public UpgradeAnswerAdapter answ;


	//For visual construction effect
	GameObject workersEffect;

	#region Abstract Methods Declaration
    /// <summary>
    /// Subclasses map a menu index to one of the actions below.
    /// </summary>
    public abstract void PerformActionAtIndex(int index);
    public abstract void Upgrade();
	public abstract void CancelUpgrade();
	public abstract void FinishUpgrade();
    public abstract void ShowInfo();
    /// <summary>
    /// Called by OnZoomIn and OnZoomOut with "ZoomIn" or "ZoomOut".
    /// </summary>
    protected abstract void animate(string type);
    #endregion

    /// <summary>
    /// The popup is added and linked back to this controller before the price is read. Model must
    /// already be assigned, because its type and level are read here. The price is for the next
    /// level: a model at level 3 is priced for level 4.
    /// </summary>
    protected virtual void Start()
    {

		answ = new UpgradeAnswerAdapter ();
		answ.mAnswer = false;
		isVisible = false;
		coroutineGo = false;

		gameObject.AddComponent<GenericPopup>();
		View = gameObject.GetComponent<GenericPopup>();
		View.Controller = this;
		TaskQueue = EntityManager.GetInstance().TaskQueue;
		Price price = AdaptersManager.Instance().UpgradePriceForObjectLevel(Model.GetType(), Model.Level+1);
		metalCost = price.R1Amount;
		crystalCost = price.R2Amount;
		deitrCost = price.R3Amount;
    }

	/// <summary>
	/// Recomputes the next-level price only while isVisible is set. It also fills timeCost by
	/// truncating price.Time, so 12.7 becomes 12.
	/// </summary>
	public void PriceRepeate()
	{
		if (isVisible) 
		{
				Price price = AdaptersManager.Instance().UpgradePriceForObjectLevel(Model.GetType(), Model.Level+1);
				metalCost = price.R1Amount;
				crystalCost = price.R2Amount;
				deitrCost = price.R3Amount;
				timeCost = (int)price.Time;
		}
	}

	public virtual void ShowHUD()
	{
		View.isVisible = true;
	}

	public virtual void HideHUD()
	{
		View.isVisible = false;
	}
	/// <summary>
	/// The controller type is the key into both build manager maps, and a missing key makes the
	/// dictionary throw. Model types derived from AbstractScienceEntity use the upgradeResearch
	/// path, and all others use upgrade. The request starts only when the model is NORMAL,
	/// ConditionsChecker passes for the current level, and no request is running. Otherwise the
	/// call returns without any feedback.
	/// </summary>
	public virtual void UpgradeVirt(Type type){

		string nodeName = EntityManager.GetInstance ()._buildManager._typeControllerPair [type];
		System.Type modelType = EntityManager.GetInstance ()._buildManager._modelControllerPair [type];

		Debug.Log ("ddd - " + nodeName + " Corontina - " + coroutineGo);
		string url = string.Empty;

		if (modelType.IsSubclassOf (typeof(AbstractScienceEntity))) {
			url = UniverseSystemInfo.server + "upgradeResearch/" + 
				UniverseSystemInfo.UID + "/" + nodeName;
		} else {
			url = UniverseSystemInfo.server + "upgrade/" + 
				UniverseSystemInfo.UID + "/" + nodeName;
		}

		//Check the conditions
		if (Model.state == State.NORMAL && 
				ConditionsChecker.CheckConditions (Model, Model.Level) &&
				coroutineGo == false ) {
            StartCoroutine(UpgradeC(url));
		}

	}

	/// <summary>
	/// Builds the accelerate URL the same way as UpgradeVirt. Unlike UpgradeVirt, it checks only
	/// that no request is running, not the model state.
	/// </summary>
	public virtual void FinishUpgradeVirt(Type type){

		string name = EntityManager.GetInstance ()._buildManager._typeControllerPair [type];
		System.Type modelType = EntityManager.GetInstance ()._buildManager._modelControllerPair [type];

		string url = string.Empty;

		if (modelType.IsSubclassOf (typeof(AbstractScienceEntity))) {
			url = UniverseSystemInfo.server + "accelerateResearch/" + 
				UniverseSystemInfo.UID + "/" + name;
		} else {
			url = UniverseSystemInfo.server + "accelerate/" + 
				UniverseSystemInfo.UID + "/" + name;
		}


        //Get time to accelerate
        if (coroutineGo == false ) {
			// Read before the request is sent. This is the value FinishUpgradeC later converts to
			// credits.
			float time = EntityManager.GetInstance().TaskQueue.getTimeForTask(modelType);
			Debug.Log("time - "+ time+ " for "+ modelType);

            StartCoroutine(FinishUpgradeC(url, time));
		}

	}




	/// <summary>
	/// Builds the cancel URL like the other two, with cancelResearch for science models, and starts
	/// the request only when none is running.
	/// </summary>
	public virtual void CancelUpgradeVirt(Type type){


		string name = EntityManager.GetInstance ()._buildManager._typeControllerPair [type];
		System.Type modelType = EntityManager.GetInstance ()._buildManager._modelControllerPair [type];

		string url = string.Empty;

		if (modelType.IsSubclassOf (typeof(AbstractScienceEntity))) {
			url = UniverseSystemInfo.server + "cancelResearch/" + 
				UniverseSystemInfo.UID + "/" + name;
		} else {
			url = UniverseSystemInfo.server + "cancel/" + 
				UniverseSystemInfo.UID + "/" + name;
		}
		
		if (coroutineGo == false ){
            StartCoroutine (CancelUpgradeC (url));
        }
	}

	/// <summary>
	/// Network errors are only logged. A reply the server rejects (mAnswer false) changes nothing
	/// but the status text. An accepted reply queues the task, marks the model UPGRADING, starts
	/// the build effect, deducts the next-level price and spawns the workers. Both price lookups
	/// use Model.Level+1, and the level does not change between them.
	/// </summary>
	IEnumerator UpgradeC(string url) {

		coroutineGo = true;

		Debug.Log("Start load - "+coroutineGo);
		WWW www = new WWW (url);
		yield return www;
		Debug.Log("End load - "+coroutineGo);
		if (www.error == null) {
			Debug.Log(www.text);

            answ=JsonMapper.ToObject<UpgradeAnswerAdapter>(www.text); 
			if(answ.mAnswer)
			{
            
				//Add to build queue
				float executionTime = AdaptersManager.Instance().
					UpgradePriceForObjectLevel(Model.GetType(), Model.Level+1).Time;

				// The time is passed both as a float and truncated to an int, so 90.5 gives 90.5
				// and 90.
				TaskQueue.AddToBuildQueue(Model, executionTime, (int)executionTime);

				//Begin of build
				Debug.Log("Upgrade");
				Model.state = State.UPGRADING;

				if(this.gameObject.GetComponentInChildren<Build_Upgrade>()  != null)
				{
					// Found by searching children, so objects without a Build_Upgrade child skip
					// the visual step.
					this.gameObject.GetComponentInChildren<Build_Upgrade>().build_and_upgrade(executionTime, executionTime);
				}

				Price costPrice = AdaptersManager.Instance().
					UpgradePriceForObjectLevel(Model.GetType(), Model.Level+1);

				//Субтрактим деньги с хранилища
				EntityManager.GetInstance().TotalR1InStorages -= costPrice.R1Amount;
				EntityManager.GetInstance().TotalR2InStorages -= costPrice.R2Amount;
				EntityManager.GetInstance().TotalR3InStorages -= costPrice.R3Amount;

				//Инстанцирование визуальных эффектов
				InstantiateWorkers();

				}
				// Shown for both accepted and rejected replies, but not for network errors.
				GUIMain.statusText = answ.mAnswerDescription.ToString();
        }
        else {
			Debug.Log(www.error);
		}
		// Holding coroutineGo true for 0.1 s after the reply makes clicks in that window do
		// nothing.
		yield return new WaitForSeconds(0.10f);
		coroutineGo = false;
		
	}

	/// <summary>
	/// When the server accepts, the model returns to NORMAL, the effect finishes, credits for the
	/// captured time are deducted, the quick menu is refreshed, and the queue entry is upgraded.
	/// </summary>
	IEnumerator FinishUpgradeC(string url, float time) {

		coroutineGo = true;
		Debug.Log("Start load - "+coroutineGo);
		WWW www = new WWW (url);
		yield return www;
		Debug.Log("End load - "+coroutineGo);
		if (www.error == null) {
			answ=JsonMapper.ToObject<UpgradeAnswerAdapter>(www.text); 
			if(answ.mAnswer)
			{
				Model.state = State.NORMAL;
			
				//Finisg build effect
				if (this.gameObject.GetComponentInChildren<Build_Upgrade>() != null)
				{
					this.gameObject.GetComponentInChildren<Build_Upgrade>().finish();
					this.gameObject.GetComponentInChildren<Build_Upgrade>().setLevel(Model.Level);
				}
				//Decrease credits
				EntityManager.GetInstance().TotalCoins -= Converter.timeToCredit((int)time);
				// A QuickMenuHandlerScript must exist in the scene, because its result is used
				// without a check.
				QuickMenuHandlerScript camQuick = (QuickMenuHandlerScript)FindObjectOfType(typeof(QuickMenuHandlerScript));
				camQuick.SetCredits();
			
				TaskQueue.UpgradeFromBuildQueue(Model);
				DestroyWorkers();	
			
				}
				GUIMain.statusText = answ.mAnswerDescription.ToString();
			
        }
        else {
			Debug.Log(www.error);
		}
		yield return new WaitForSeconds(0.10f);
		coroutineGo = false;
	}

	/// <summary>
	/// Reverses UpgradeC when the server accepts. It removes the queue entry and refunds the
	/// next-level price, which matches the deduction while Model.Level is unchanged. It then resets
	/// the state and the effect and destroys the workers.
	/// </summary>
	IEnumerator CancelUpgradeC(string url) {
		
		coroutineGo = true;
		Debug.Log("Start load - "+coroutineGo);
		WWW www = new WWW (url);
		yield return www;
		Debug.Log("End load - "+coroutineGo);
		if (www.error == null) {
			answ=JsonMapper.ToObject<UpgradeAnswerAdapter>(www.text); 
			if(answ.mAnswer)
			{
				TaskQueue.DeleteFromBuildQueue(Model);
				Price costPrice = AdaptersManager.Instance().UpgradePriceForObjectLevel(Model.GetType(), Model.Level+1);
				EntityManager.GetInstance().TotalR1InStorages += costPrice.R1Amount;
				EntityManager.GetInstance().TotalR2InStorages += costPrice.R2Amount;
				EntityManager.GetInstance().TotalR3InStorages += costPrice.R3Amount;
			
				Model.state = State.NORMAL;

                if (this.GetComponentInChildren<Build_Upgrade> () != null) {
				    this.GetComponentInChildren<Build_Upgrade>().cancel();
				    this.GetComponentInChildren<Build_Upgrade>().setLevel(Model.Level);
			    }

				DestroyWorkers();
			
			}
			GUIMain.statusText = answ.mAnswerDescription.ToString();
        }
        else {
			Debug.Log(www.error);
		}
		yield return new WaitForSeconds(0.10f);
		coroutineGo = false;
	}

	public string[] GetModelProperties()
	{
		// Returns the model's own array, not a copy.
		return Model.UpgradingProperties;
	}



    /// <summary>
    /// Only built objects (level above zero) and the main ship animate. A level-0 building ignores
    /// zoom.
    /// </summary>
    public virtual void OnZoomOut()
    {
		if (Model.Level>0 || Model.GetType() == typeof(MainShipModel))
			animate("ZoomOut");
    }

    public virtual void OnZoomIn()
    {
		if (Model.Level>0 || Model.GetType() == typeof(MainShipModel))
			animate("ZoomIn");
    }

	/// <summary>
	/// Loads the BuildEffect prefab at this object's position. It then points every LaserBuild,
	/// workerFly and LookAtTarget inside it at this object, so the lasers and workers centre on it.
	/// </summary>
	public void InstantiateWorkers(){

		workersEffect = Instantiate (Resources.Load ("BuildEffect"), 
		                             transform.position, 
		                             Quaternion.identity)as GameObject;
		LaserBuild[] lasers = workersEffect.GetComponentsInChildren<LaserBuild>();
		workerFly[] workers=workersEffect.GetComponentsInChildren<workerFly>();
		LookAtTarget[] lookAts = workersEffect.GetComponentsInChildren<LookAtTarget>();

		foreach (LaserBuild laser in lasers) {
			laser.target=gameObject;		
		}
		foreach (workerFly worker in workers) {
			worker.center=gameObject;		
		}
		foreach (LookAtTarget lookAt in lookAts) {
			lookAt.Target=gameObject;		
		}
	}
	/// <summary>
	/// Does nothing when no effect exists. Clearing the field afterwards keeps repeated calls
	/// harmless.
	/// </summary>
	public void DestroyWorkers(){

		if (workersEffect != null) {
			Destroy (workersEffect);
			workersEffect = null;
		}
	}
}
