/*
 * Immediate-mode top bar. It shows stored metal, crystal and deuterium, energy use against
 * production, toggled detail boxes, and a panel with the current building and research tasks.
 * Models are cached once by a delayed lookup, and the task names and times are refreshed every
 * second by a repeating call. OnGUI reads only the cached strings and models, so drawing never
 * queries the queue itself.
 */
using UnityEngine;

class MainMenuTop : MonoBehaviour {
    /// <summary>
    /// Each flag opens one detail box (metal, crystal, deuterium, energy). The X button clears all
    /// four.
    /// </summary>
    private bool resInfoR1=false;
    private bool resInfoR2=false;
    private bool resInfoR3=false;
    private bool resInfoR4=false;
    public GameObject Container;
    /// <summary>
    /// Scratch strings reused by each detail box within one OnGUI pass.
    /// </summary>
    string total = string.Empty;
    string totalCapacity = string.Empty;
    string totalProduction = string.Empty;

    public bool modelGet;
    ResourceBase1Model metalModel;
    ResourceBase2Model crystalModel;
    ResourceBase3Model deitrModel;
    EnergyBase1Model energy1Model;
    EnergyBase2Model energy2Model;    

    void Start() {
        modelGet = false;
        // getModel runs one second after Start. OnGUI draws nothing until it has found every
        // model, so the cached models are never read before they are set. Container is
        // assigned below, before the delayed call runs.
        Invoke("getModel", 1);
        InvokeRepeating("getBuildAndResearch",1,1);
        Container = GameObject.Find("InteractiveObjects");

    }

    /// <summary>
    /// Takes the first controller of each type under Container. If one is missing, the call throws
    /// before modelGet is set, and the bar never draws.
    /// </summary>
    public void getModel() {
        metalModel = (ResourceBase1Model)Container.GetComponentInChildren<ResourceBase1Controller>().Model;
        crystalModel = (ResourceBase2Model)Container.GetComponentInChildren<ResourceBase2Controller>().Model;
        deitrModel = (ResourceBase3Model)Container.GetComponentInChildren<ResourceBase3Controller>().Model;
        energy1Model = (EnergyBase1Model)Container.GetComponentInChildren<EnergyBase1Controller>().Model;
        energy2Model = (EnergyBase2Model)Container.GetComponentInChildren<EnergyBase2Controller>().Model;
        modelGet = true;
    }

    bool buildingInfo = false;

    string timeLeft;
    string buildingName;

    string researchName;
    string researchTimeLeft;

    /// <summary>
    /// Runs every second from one second after Start. While the queue is empty or null, the
    /// previous names and times stay on screen.
    /// </summary>
    public void getBuildAndResearch()
    {


        if (EntityManager.GetInstance().TaskQueue._buildQueue != null && EntityManager.GetInstance().TaskQueue._buildQueue.Count > 0)
        {

            int indexInBuildQueue = EntityManager.GetInstance().TaskQueue.getBuildingInQueue();
            if (indexInBuildQueue != -1)
            {
                // The panel shows the model's type name.
                buildingName = EntityManager.GetInstance().TaskQueue._buildQueue[indexInBuildQueue].NodeObject.GetType().ToString();
                // The time left is the task's Time minus the seconds since
                // _buildIterationStartTime, truncated. For example, Time 120 with a start at 30 s
                // and the clock at 75 s gives 120 - 45 = "75".
                timeLeft = ((int)(EntityManager.GetInstance().TaskQueue._buildQueue[indexInBuildQueue].Time - (Time.time - EntityManager.GetInstance().TaskQueue._buildIterationStartTime))).ToString();
            }
            else
            {
                buildingName = "None";
                timeLeft = string.Empty;
            }


            // The index from getResearchInQueue also points into _buildQueue. Its time uses the
            // same _buildIterationStartTime.
            int indexInResearchQueue = EntityManager.GetInstance().TaskQueue.getResearchInQueue();

            if (indexInResearchQueue != -1)
            {
                researchName = EntityManager.GetInstance().TaskQueue._buildQueue[indexInResearchQueue].NodeObject.GetType().ToString();
                researchTimeLeft = ((int)(EntityManager.GetInstance().TaskQueue._buildQueue[indexInResearchQueue].Time - (Time.time - EntityManager.GetInstance().TaskQueue._buildIterationStartTime))).ToString();
            }
            else
            {
                researchName = "None";
                researchTimeLeft = string.Empty;
            }
        }
    }

     void OnGUI() {
        // Nothing is drawn until getModel has cached every model, because the buttons read the
        // energy models.
        if (modelGet) {
            GUI.BeginGroup(new Rect(10,20,800,50));

            {
                // Totals are cast to int for display, so 1234.9 shows as 1234.
                if( GUI.Button( new Rect(0, 0, 100, 30), "Me:" + (int)EntityManager.GetInstance().TotalR1InStorages) )
                    resInfoR1 = !resInfoR1;
            }

            {
                if( GUI.Button( new Rect(120, 0, 100, 30), "Cr:" + (int)EntityManager.GetInstance().TotalR2InStorages ) )
                    resInfoR2 = !resInfoR2;
            }

            {
                if( GUI.Button( new Rect(240, 0, 100, 30), "De:" + (int)EntityManager.GetInstance().TotalR3InStorages ) )
                    resInfoR3 = !resInfoR3;
            }

            {
                // Production is the sum of both energy plants. The label reads use/production, for
                // example "En: 40/150".
                int energyAll = energy1Model.EnergyProduction + energy2Model.EnergyProduction;
                if( GUI.Button( new Rect(360, 0, 100, 30), "En: " + EntityManager.GetInstance().TotalEnergyUse + "/" + energyAll ) )
                    resInfoR4 = !resInfoR4;
            }


            if( GUI.Button( new Rect(480, 0, 30, 30), " X " ) )
            {
                resInfoR1 = false;
                resInfoR2 = false;
                resInfoR3 = false;
                resInfoR4 = false;
            }

            GUI.EndGroup();

            // Open boxes sit side by side, each 200 wide, below the button row.
            GUILayout.BeginArea( new Rect(20, 80, 1000, 100));
            GUILayout.BeginHorizontal();
            if(resInfoR1)
            {
                total = "Metal In Storages: " + (int)EntityManager.GetInstance().TotalR1InStorages;
                totalCapacity = "Total Metal Capacity: " + (int)EntityManager.GetInstance().TotalR1Capacity;
                totalProduction = "Total production: " + metalModel.ProductionPerHour;

                GUILayout.BeginVertical("box", GUILayout.Width(200));
                GUILayout.Label(total);
                GUILayout.Label(totalCapacity);
                GUILayout.Label(totalProduction);
                GUILayout.EndVertical() ;
            }
            if(resInfoR2)
            {
                total = "Crystals In Storages: " + (int)EntityManager.GetInstance().TotalR2InStorages;
                totalCapacity = "Total Crystal Capacity: " + (int)EntityManager.GetInstance().TotalR2Capacity;
                totalProduction = "Total production: " + crystalModel.ProductionPerHour;

                GUILayout.BeginVertical("box", GUILayout.Width(200));
                GUILayout.Label(total);
                GUILayout.Label(totalCapacity);
                GUILayout.Label(totalProduction);
                GUILayout.EndVertical() ;
            }
            if(resInfoR3)
            {
                total = "Deyterium In Storages: " + (int)EntityManager.GetInstance().TotalR3InStorages;
                totalCapacity = "Total Deyterium Capacity: " + (int)EntityManager.GetInstance().TotalR3Capacity;
                totalProduction = "Total production: " + deitrModel.ProductionPerHour;

                GUILayout.BeginVertical("box", GUILayout.Width(200));
                GUILayout.Label(total);
                GUILayout.Label(totalCapacity);
                GUILayout.Label(totalProduction);
                GUILayout.EndVertical() ;
            }
            if (resInfoR4) 
            {
                int energyAll = energy1Model.EnergyProduction + energy2Model.EnergyProduction;
                total = "Energy production: " + energyAll;
                totalCapacity = "Total energy use: " + EntityManager.GetInstance().TotalEnergyUse;
                GUILayout.BeginVertical("box", GUILayout.Width(200));
                GUILayout.Label(total);
                GUILayout.Label(totalCapacity);
                GUILayout.Label(" ");
                GUILayout.EndVertical() ;
            }
            GUILayout.EndHorizontal();
            GUILayout.EndArea();


            // Centred horizontally. On a 1280-wide screen the 300-wide panel starts at 490.
            GUILayout.BeginArea( new Rect(Screen.width*0.5f - 150, 0 , 300, 300));
            GUILayout.BeginVertical("box");

            if (GUILayout.Button("Show work")) {
                buildingInfo = !buildingInfo;
            }

            if (buildingInfo) {
                GUILayout.Label("Building");
                GUILayout.BeginHorizontal();
                GUILayout.Label(buildingName);
                GUILayout.Space(10);
                GUILayout.Label(timeLeft);
                GUILayout.EndHorizontal();
                GUILayout.Label("Research");
                GUILayout.BeginHorizontal();
                GUILayout.Label(researchName);
                GUILayout.Space(10);
                GUILayout.Label(researchTimeLeft);
                GUILayout.EndHorizontal();
                
            }

            GUILayout.EndVertical();
            GUILayout.EndArea();
        }
    }
}
