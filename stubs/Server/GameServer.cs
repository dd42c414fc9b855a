// Stand-in for the game server: answers the game's GET endpoints on 127.0.0.1 from the data files beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace StandInServer
{
	/// <summary>
	/// One player, whatever UID is asked. Each request is matched on its endpoint segment, so any base
	/// path works (e.g. http://127.0.0.1:PORT/economic/getUserAdapter/1/vasya5). State lives in memory,
	/// one set per Start, and resetUserExperience reloads it from the data files. The prices and rewards
	/// follow the requests (what the mines produce the game works out itself), and time is the game's:
	/// the seconds its WWW sends in a Game-Time header.
	/// </summary>
	public class GameServer
	{
		// The endpoint segments the game's code requests.
		private static readonly string[] Endpoints = {
			"getUserAdapter", "getMessages", "getAvailableQuests", "getSystemInhabitantsAdapter",
			"upgrade", "upgradeResearch", "accelerate", "accelerateResearch", "cancel", "cancelResearch",
			"buildShip", "registerFlyMission", "simulateFighting", "skipFighting", "completeQuest",
			"setUserReward", "resetUserExperience", "getConstellationNeighbors", "availableSites",
			"shipDestruction", "getStarInhabitantAdapter"
		};

		// Building name in the URLs and tables -> its level field in userBuildingsLevelsAdapter.
		private static readonly Dictionary<string, string> BuildingLevels = new Dictionary<string, string> {
			{ "MetallCollector", "metallCollectorLevel" }, { "CrystallCollector", "crystalCollectorLevel" },
			{ "DeuteriumCollector", "deuteriumCollectorLevel" }, { "SolarPlant", "solarCollectorLevel" },
			{ "TermoEnergyPlant", "termoEnergyCollector" }, { "MetallStorage", "metallStorageLevel" },
			{ "CrystallStorage", "crystallStorageLevel" }, { "DeuteriumStorage", "deuteriumStorageLevel" },
			{ "RoboticFactory", "roboticFactoryLevel" }, { "NaniteFactory", "naniteFactoryLevel" },
			{ "ResearchLab", "researchLabLevel" }, { "ShipYard", "shipYardLevel" }
		};

		// Research name in the URLs and tables -> its level field in userResearchesLevelsAdapter.
		private static readonly Dictionary<string, string> ResearchLevels = new Dictionary<string, string> {
			{ "SpyTechnology", "spyTechnologyLevel" }, { "ComputerTechnology", "computerTechnology" },
			{ "WeaponsTechnology", "weaponsTechnology" }, { "ShieldingTechnology", "shieldingTechnology" },
			{ "ArmourTechnology", "armourTechnology" }, { "EnergyTechnology", "energyTechnology" },
			{ "HyperspaceTechnology", "hyperspaceTechnology" }, { "CombustionDrive", "combustionDrive" },
			{ "ImpulseDrive", "impulseDrive" }, { "HyperspaceDrive", "hyperspaceDrive" },
			{ "LaserTechnology", "laserTechnology" }, { "IonTechnology", "ionTechnology" },
			{ "PlasmaTechnology", "plasmaTechnology" }, { "IntergalacticResearchNetwork", "intergalacticResearchNetwork" },
			{ "Astrophysics", "astrophysics" }, { "GravitonTechnology", "gravitonTechnology" }
		};

		// Ship slots in AvailableShipTypes order: the name buildShip sends, and the count field.
		private static readonly string[] ShipNames = {
			"LightFighter", "SolarSatellite", "SmallCargoShip", "EspionageProbe", "HeavyFighter", "LargeGargoShip",
			"Recycler", "ColonyShip", "Cruiser", "Battleship", "BattleCruiser", "Bomber", "Destroyer", "DeathStar",
			"RocketLauncher", "SmallShieldDome", "LightLaser", "HeavyLaser", "IonCannon", "LargeShieldDome",
			"GaussCannon", "PlasmaTurret"
		};
		private static readonly string[] ShipFields = {
			"lightFighterAmount", "solarSatelliteAmount", "smallCargoShipAmount", "espionageProbeAmount",
			"heavyFighterAmount", "largeCargoShipAmount", "recyclerAmount", "colonyShipAmount", "cruiserAmount",
			"battleShipAmount", "battleCruiserAmount", "bomberAmount", "destroyerAmount", "deathStarAmount",
			"rocketLauncherAmount", "smallShieldDome", "lightLaserAmount", "heavyLaserAmount", "ionCannonAmount",
			"largeShieldDome", "gaussCannonAmount", "plasmaTurretAmount"
		};

		private static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		private class Grading
		{
			public string Name;
			public bool Research;
			public int Time;
			public double End;
		}

		private class ShipOrder
		{
			public int Type;
			public int Amount;
			public int Single;
			public double FirstLeft;
		}

		private readonly string dataDir;
		private readonly object gate = new object();
		private JsonObject user;
		private List<Grading> gradings;
		private List<ShipOrder> shipOrders;
		// The game's seconds since its first request, when the data's state holds.
		private double now;
		private double firstRequest = -1;
		private double lastAdvance;
		private JsonArray quests;
		private List<JsonNode> availableQuests;
		private int nextQuest;
		// The ships sent on each mission, and its type, by its id.
		private Dictionary<string, int[]> missions;
		private Dictionary<string, string> missionTypes;
		private int missionCount;

		private GameServer(string dataDir)
		{
			this.dataDir = dataDir;
			Load();
		}

		/// <summary>
		/// Starts answering on http://127.0.0.1:port/ and returns once listening. dataDir null means the
		/// data folder beside this assembly.
		/// </summary>
		public static HttpListener Start(int port, string dataDir)
		{
			if (dataDir == null)
			{
				dataDir = Path.Combine(AppContext.BaseDirectory, "data");
			}
			GameServer server = new GameServer(dataDir);
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Thread thread = new Thread(delegate () { server.Serve(listener); });
			thread.IsBackground = true;
			thread.Name = "game server stand-in";
			thread.Start();
			return listener;
		}

		public static void Stop(HttpListener listener)
		{
			if (listener.IsListening)
			{
				listener.Stop();
			}
			listener.Close();
		}

		private void Serve(HttpListener listener)
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				int status = 200;
				string body;
				try
				{
					lock (gate)
					{
						string gameTime = context.Request.Headers["Game-Time"];
						if (gameTime != null)
						{
							double time = double.Parse(gameTime, System.Globalization.CultureInfo.InvariantCulture);
							if (firstRequest < 0)
							{
								firstRequest = time;
							}
							now = time - firstRequest;
						}
						body = Answer(context.Request.Url.AbsolutePath);
					}
					if (body == null)
					{
						status = 404;
						body = "unknown endpoint";
					}
				}
				catch (Exception e)
				{
					status = 400;
					body = "bad request: " + e.Message;
				}
				try
				{
					byte[] bytes = Encoding.UTF8.GetBytes(body);
					context.Response.StatusCode = status;
					context.Response.ContentType = status == 200 ? "application/json; charset=utf-8" : "text/plain; charset=utf-8";
					context.Response.ContentLength64 = bytes.Length;
					context.Response.OutputStream.Write(bytes, 0, bytes.Length);
					context.Response.Close();
				}
				catch (Exception)
				{
				}
			}
		}

		private void Load()
		{
			user = (JsonObject)ReadData("user.json");
			lastAdvance = now;
			gradings = new List<Grading>();
			JsonObject running = (JsonObject)user["currentGraidindStructuresAndResearches"];
			JsonArray names = running["structureName"] as JsonArray;
			for (int i = 0; names != null && i < names.Count; i++)
			{
				if ((int)running["status"][i] != 1)
				{
					continue;
				}
				Grading g = new Grading();
				g.Name = (string)names[i];
				g.Research = ResearchLevels.ContainsKey(g.Name);
				g.Time = (int)running["gradeTime"][i];
				g.End = lastAdvance + (int)running["gradeTimeRemaining"][i];
				gradings.Add(g);
			}
			shipOrders = new List<ShipOrder>();
			foreach (JsonNode item in (JsonArray)user["shipBuildQueueAdapter"])
			{
				ShipOrder order = new ShipOrder();
				order.Type = (int)item["shipType"];
				order.Amount = (int)item["shipAmount"];
				order.Single = (int)item["singleShipGradeTimeSeconds"];
				int last = (int)item["lastGradedShipRemainingTimeSeconds"];
				order.FirstLeft = last != -1 ? last : order.Single;
				shipOrders.Add(order);
			}
			JsonObject questData = (JsonObject)ReadData("quests.json");
			quests = (JsonArray)questData["quests"];
			availableQuests = new List<JsonNode>();
			int atOnce = (int)questData["availableAtOnce"];
			for (nextQuest = 0; nextQuest < atOnce && nextQuest < quests.Count; nextQuest++)
			{
				availableQuests.Add(quests[nextQuest]);
			}
			missions = new Dictionary<string, int[]>();
			missionTypes = new Dictionary<string, string>();
		}

		private JsonNode ReadData(string file)
		{
			return JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, file)));
		}

		/// <summary>
		/// The answer to one request path, or null for an unknown endpoint.
		/// </summary>
		private string Answer(string path)
		{
			string[] segments = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			int at = -1;
			for (int i = 0; i < segments.Length && at < 0; i++)
			{
				if (Array.IndexOf(Endpoints, Uri.UnescapeDataString(segments[i])) >= 0)
				{
					at = i;
				}
			}
			if (at < 0)
			{
				return null;
			}
			string endpoint = Uri.UnescapeDataString(segments[at]);
			string[] args = new string[segments.Length - at - 1];
			for (int i = 0; i < args.Length; i++)
			{
				args[i] = Uri.UnescapeDataString(segments[at + 1 + i]);
			}
			Advance();
			switch (endpoint)
			{
			case "getUserAdapter":
				return UserState().ToJsonString(Json);
			case "getMessages":
				return args.Length > 1 ? MissionMessages(args[1]) : ReadData("messages.json").ToJsonString(Json);
			case "getAvailableQuests":
				JsonArray list = new JsonArray();
				foreach (JsonNode q in availableQuests)
				{
					list.Add(q.DeepClone());
				}
				JsonObject questList = new JsonObject();
				questList["quests"] = list;
				return questList.ToJsonString(Json);
			case "getSystemInhabitantsAdapter":
				JsonArray systems = (JsonArray)ReadData("systems.json")["systems"];
				int n = int.Parse(args[0]);
				return systems[((n % systems.Count) + systems.Count) % systems.Count].ToJsonString(Json);
			case "upgrade":
			case "upgradeResearch":
				return Upgrade(args[1], endpoint == "upgradeResearch");
			case "accelerate":
			case "accelerateResearch":
				return Accelerate(args[1]);
			case "cancel":
			case "cancelResearch":
				return Cancel(args[1]);
			case "buildShip":
				return BuildShip(args[1], int.Parse(args[2]));
			case "registerFlyMission":
				return RegisterFlyMission(args);
			case "simulateFighting":
				return SimulateFighting(args);
			case "skipFighting":
				return ReadData("report.json").ToJsonString(Json);
			case "completeQuest":
				return CompleteQuest(int.Parse(args[1]));
			case "setUserReward":
				AddCoins(int.Parse(args[4]));
				return Reply(true, "Reward credited: " + args[4] + " coins", 0);
			case "resetUserExperience":
				Load();
				return Reply(true, "User reset", 0);
			case "getConstellationNeighbors":
				return Neighbors(int.Parse(args[0]), int.Parse(args[1])).ToJsonString(Json);
			case "getStarInhabitantAdapter":
				return Planets(int.Parse(args[0]), int.Parse(args[1])).ToJsonString(Json);
			case "availableSites":
				return ReadData("sites.json").ToJsonString(Json);
			case "shipDestruction":
				return ReadData("shipDestruction.json").ToJsonString(Json);
			}
			return null;
		}

		private static string Reply(bool answer, string description, int shipAmount)
		{
			JsonObject reply = new JsonObject();
			reply["mAnswer"] = answer;
			reply["mAnswerDescription"] = description;
			reply["shipAmount"] = shipAmount;
			return reply.ToJsonString(Json);
		}

		private JsonObject Levels(bool research)
		{
			return (JsonObject)user[research ? "userResearchesLevelsAdapter" : "userBuildingsLevelsAdapter"];
		}

		private int Level(string name)
		{
			bool research = ResearchLevels.ContainsKey(name);
			return (int)Levels(research)[research ? ResearchLevels[name] : BuildingLevels[name]];
		}

		private void RaiseLevel(Grading g)
		{
			JsonObject levels = Levels(g.Research);
			string field = g.Research ? ResearchLevels[g.Name] : BuildingLevels[g.Name];
			levels[field] = (int)levels[field] + 1;
		}

		private Grading Running(string name)
		{
			foreach (Grading g in gradings)
			{
				if (g.Name == name)
				{
					return g;
				}
			}
			return null;
		}

		/// <summary>
		/// Lets the game time since the last request pass: finished upgrades raise their level,
		/// and the ship orders turn into ships one by one.
		/// </summary>
		private void Advance()
		{
			for (int i = gradings.Count - 1; i >= 0; i--)
			{
				if (gradings[i].End <= now)
				{
					RaiseLevel(gradings[i]);
					gradings.RemoveAt(i);
				}
			}
			double elapsed = now - lastAdvance;
			lastAdvance = now;
			while (elapsed > 0 && shipOrders.Count > 0)
			{
				ShipOrder order = shipOrders[0];
				if (elapsed < order.FirstLeft)
				{
					order.FirstLeft -= elapsed;
					break;
				}
				elapsed -= order.FirstLeft;
				AddShips(order.Type, 1);
				order.Amount--;
				order.FirstLeft = order.Single;
				if (order.Amount <= 0)
				{
					shipOrders.RemoveAt(0);
				}
			}
		}

		private void AddShips(int slot, int amount)
		{
			JsonObject ships = (JsonObject)user["userShipAmountAdapter"];
			ships[ShipFields[slot]] = Math.Max(0, (int)ships[ShipFields[slot]] + amount);
		}

		private void AddCoins(int coins)
		{
			user["coinsAmount"] = (int)user["coinsAmount"] + coins;
		}

		/// <summary>
		/// Adds metal, crystal and deuterium, each amount times the factor (a negative factor takes them).
		/// </summary>
		private void AddResources(int metall, int crystall, int deuterium, int factor)
		{
			user["metallAmount"] = (int)user["metallAmount"] + metall * factor;
			user["crystalAmount"] = (int)user["crystalAmount"] + crystall * factor;
			user["deuteriumAmount"] = (int)user["deuteriumAmount"] + deuterium * factor;
		}

		/// <summary>
		/// The player's state as getUserAdapter answers it, with the running upgrades and ship orders
		/// as they stand now.
		/// </summary>
		private JsonObject UserState()
		{
			JsonObject state = (JsonObject)user.DeepClone();
			JsonObject running = new JsonObject();
			JsonArray names = new JsonArray();
			JsonArray status = new JsonArray();
			JsonArray remaining = new JsonArray();
			JsonArray times = new JsonArray();
			foreach (Grading g in gradings)
			{
				names.Add(g.Name);
				status.Add(1);
				remaining.Add((int)Math.Ceiling(g.End - lastAdvance));
				times.Add(g.Time);
			}
			running["structureName"] = gradings.Count > 0 ? names : null;
			running["status"] = status;
			running["gradeTimeRemaining"] = remaining;
			running["gradeTime"] = times;
			state["currentGraidindStructuresAndResearches"] = running;
			JsonArray queue = new JsonArray();
			for (int i = 0; i < shipOrders.Count; i++)
			{
				JsonObject item = new JsonObject();
				item["shipType"] = shipOrders[i].Type;
				item["shipAmount"] = shipOrders[i].Amount;
				item["singleShipGradeTimeSeconds"] = shipOrders[i].Single;
				item["lastGradedShipRemainingTimeSeconds"] = i == 0 ? (int)Math.Ceiling(shipOrders[i].FirstLeft) : -1;
				queue.Add(item);
			}
			state["shipBuildQueueAdapter"] = queue;
			return state;
		}

		/// <summary>
		/// The next level's price (metal, crystal, deuterium) and the seconds it takes, worked out as the
		/// game works both out from the same tables.
		/// </summary>
		private int[] NextLevelPrice(string name, bool research)
		{
			int level = Level(name) + 1;
			string names = research ? "researchType" : "buildingType";
			JsonObject table = (JsonObject)user[research ? "researchGradeTableAdapter" : "buildingsGradeTableAdapter"];
			int row = ((JsonArray)table[names]).Count - 1;
			while (row >= 0 && (string)table[names][row] != name)
			{
				row--;
			}
			int metall = (int)table["metallCost"][row];
			int crystall = (int)table["crystallCost"][row];
			int deuterium = (int)table["deuteriumCost"][row];
			if (research)
			{
				double coef = name == "Astrophysics" ? 1.75 : 2;
				if (level > 1)
				{
					metall = (int)(metall * level * coef);
					crystall = (int)(crystall * level * coef);
					deuterium = (int)(deuterium * level * coef);
				}
				return new int[] { metall, crystall, deuterium, (int)(((double)metall + crystall) / (1000f * (1f + Level("ResearchLab"))) * 3600d) };
			}
			float buildingCoef = 2f;
			if (name == "MetallCollector" || name == "SolarPlant" || name == "DeuteriumCollector")
			{
				buildingCoef = 1.5f;
			}
			else if (name == "CrystallCollector")
			{
				buildingCoef = 1.6f;
			}
			else if (name == "TermoEnergyPlant")
			{
				buildingCoef = 1.8f;
			}
			if (level > 1)
			{
				metall = (int)(metall * Math.Pow(buildingCoef, level - 1));
				crystall = (int)(crystall * Math.Pow(buildingCoef, level - 1));
				deuterium = (int)(deuterium * Math.Pow(buildingCoef, level - 1));
			}
			// The nanite factory divides as the game's EntityManager.Fabric2Divider does: 1 unbuilt, else twice its level.
			int nanite = Level("NaniteFactory") > 0 ? 2 * Level("NaniteFactory") : 1;
			return new int[] { metall, crystall, deuterium, (int)(((double)metall + crystall) / (2500f * (1f + Level("RoboticFactory") + nanite)) * 3600d) };
		}

		private string Upgrade(string name, bool research)
		{
			// The game asks again only after its own timer ran out, so an earlier upgrade still
			// running here counts as finished.
			Grading earlier = Running(name);
			if (earlier != null)
			{
				RaiseLevel(earlier);
				gradings.Remove(earlier);
			}
			Grading g = new Grading();
			g.Name = name;
			g.Research = research;
			int[] price = NextLevelPrice(name, research);
			AddResources(price[0], price[1], price[2], -1);
			g.Time = price[3];
			g.End = lastAdvance + g.Time;
			gradings.Add(g);
			return Reply(true, name + ": upgrade to level " + (Level(name) + 1) + " started, " + g.Time + " s", 0);
		}

		private string Accelerate(string name)
		{
			Grading g = Running(name);
			if (g == null)
			{
				return Reply(false, name + ": nothing to accelerate", 0);
			}
			int remaining = (int)Math.Ceiling(g.End - lastAdvance);
			int coins = (int)Math.Ceiling(remaining / 3600f) * 10;
			AddCoins(-coins);
			RaiseLevel(g);
			gradings.Remove(g);
			return Reply(true, name + ": level " + Level(name) + " finished now for " + coins + " coins", 0);
		}

		private string Cancel(string name)
		{
			Grading g = Running(name);
			if (g == null)
			{
				return Reply(false, name + ": nothing to cancel", 0);
			}
			gradings.Remove(g);
			int[] price = NextLevelPrice(name, g.Research);
			AddResources(price[0], price[1], price[2], 1);
			return Reply(true, name + ": upgrade to level " + (Level(name) + 1) + " cancelled", 0);
		}

		private string BuildShip(string name, int amount)
		{
			int slot = Array.IndexOf(ShipNames, name);
			if (slot < 0 || amount <= 0)
			{
				return Reply(false, "Cannot build " + amount + " " + name, 0);
			}
			JsonObject table = (JsonObject)user["shipsGradeTableAdapter"];
			int metall = (int)table["metallCost"][slot];
			int crystall = (int)table["crystallCost"][slot];
			AddResources(metall, crystall, (int)table["deuteriumCost"][slot], -amount);
			// The game's own per-ship time: (metal + crystal) / 5000 h, scaled by the ship yard and
			// halved per nanite factory level.
			ShipOrder order = new ShipOrder();
			order.Type = slot;
			order.Amount = amount;
			order.Single = (int)((metall + crystall) / 5000f * (2f / (Level("ShipYard") + 1f)) * (float)Math.Pow(0.5f, Level("NaniteFactory")) * 3600f);
			order.FirstLeft = order.Single;
			shipOrders.Add(order);
			return Reply(true, amount + " " + name + " ordered", amount);
		}

		private string RegisterFlyMission(string[] args)
		{
			int[] fleet = new int[22];
			int total = 0;
			for (int i = 0; i < 22; i++)
			{
				fleet[i] = int.Parse(args[3 + i]);
				total += fleet[i];
			}
			JsonObject reply = new JsonObject();
			if (total <= 0)
			{
				reply["state"] = false;
				reply["flyMissionId"] = "";
				reply["flyTimeSeconds"] = 0;
				return reply.ToJsonString(Json);
			}
			missionCount++;
			string id = "mission" + missionCount;
			missions[id] = fleet;
			missionTypes[id] = args[0];
			reply["state"] = true;
			reply["flyMissionId"] = id;
			reply["flyTimeSeconds"] = (int)ReadData("settings.json")["flyTimeSeconds"];
			return reply.ToJsonString(Json);
		}

		/// <summary>
		/// The messages about one mission, which the game asks for once, when it reaches its target. An
		/// attack gets the data's Attack message: its battle report fitted to the ships sent (no more lost
		/// than sent), and those losses are taken from the player. Another mission gets a message of its
		/// own type with no report.
		/// </summary>
		private string MissionMessages(string id)
		{
			JsonObject data = (JsonObject)ReadData("messages.json");
			int[] fleet;
			if (missions.TryGetValue(id, out fleet) && missionTypes[id] != "Attack")
			{
				data["messageType"][0] = missionTypes[id];
				data["messageBody"][0] = "{}";
			}
			else if (fleet != null)
			{
				JsonObject report = (JsonObject)JsonNode.Parse((string)data["messageBody"][0]);
				JsonArray lost = (JsonArray)report["atackerLost"];
				for (int i = 0; i < 22; i++)
				{
					int n = Math.Min((int)lost[i], fleet[i]);
					lost[i] = n;
					AddShips(i, -n);
				}
				data["messageBody"][0] = report.ToJsonString(Json);
			}
			return data.ToJsonString(Json);
		}

		/// <summary>
		/// The data's battle fitted to the request: the player defends, so each defending slot fires at the
		/// target asked, and its ability steers it (0 doubles its kills, 1 halves the kills made on it, 2 as
		/// the data); a side fires only from slots it has, at slots the other side has, and kills no more
		/// than are left.
		/// </summary>
		private string SimulateFighting(string[] args)
		{
			int[] targets = new int[22];
			int[] abilities = new int[22];
			int[] left = new int[44];
			for (int i = 0; i < 22; i++)
			{
				targets[i] = int.Parse(args[i]);
				left[i] = int.Parse(args[22 + i]);
				left[22 + i] = int.Parse(args[44 + i]);
				abilities[i] = int.Parse(args[66 + i]);
			}
			JsonObject battle = (JsonObject)ReadData("battle.json");
			foreach (JsonNode round in (JsonArray)battle["rounds"])
			{
				if (round == null)
				{
					continue;
				}
				FitShots((JsonArray)round["atackerShots"], left, 0, 22, null, abilities);
				FitShots((JsonArray)round["defenderShots"], left, 22, 0, targets, abilities);
			}
			return battle.ToJsonString(Json);
		}

		private static void FitShots(JsonArray shots, int[] left, int own, int other, int[] targets, int[] abilities)
		{
			for (int i = 0; i < 22; i++)
			{
				JsonNode shot = shots[i];
				if (shot == null)
				{
					continue;
				}
				if (targets != null && targets[i] >= 0 && targets[i] < 22)
				{
					shot["numberOfTarget"] = targets[i];
				}
				int target = (int)shot["numberOfTarget"];
				if (left[own + i] <= 0 || left[other + target] <= 0)
				{
					shots[i] = null;
					continue;
				}
				int kills = (int)shot["killCount"];
				if (targets != null && abilities[i] == 0)
				{
					kills *= 2;
				}
				if (targets == null && abilities[target] == 1)
				{
					kills /= 2;
				}
				kills = Math.Min(kills, left[other + target]);
				shot["killCount"] = kills;
				left[other + target] -= kills;
			}
		}

		private string CompleteQuest(int questId)
		{
			JsonNode done = null;
			foreach (JsonNode q in availableQuests)
			{
				if ((int)q["questId"] == questId)
				{
					done = q;
				}
			}
			if (done == null)
			{
				return "";
			}
			availableQuests.Remove(done);
			JsonNode reward = done["reward"]["reward"];
			AddResources((int)reward[0], (int)reward[1], (int)reward[2], 1);
			AddCoins((int)reward[3]);
			if (nextQuest >= quests.Count)
			{
				return "";
			}
			JsonNode next = quests[nextQuest];
			nextQuest++;
			availableQuests.Add(next);
			return next.ToJsonString(Json);
		}

		/// <summary>
		/// The planets of one star: the data's planets, their ids moved on by the system's number
		/// (constellation * 9 + star) so that each system looks its own.
		/// </summary>
		private JsonNode Planets(int constellation, int star)
		{
			JsonNode planets = ReadData("planets.json");
			foreach (JsonNode planet in (JsonArray)planets["planets"])
			{
				planet["planetId"] = (int)planet["planetId"] + constellation * 9 + star;
			}
			return planets;
		}

		/// <summary>
		/// The 3x3 block of constellations around (x, y): index (dy+1)*3 + (dx+1), the centre at 4, null
		/// where the galaxy has none.
		/// </summary>
		private JsonObject Neighbors(int x, int y)
		{
			JsonArray all = (JsonArray)ReadData("galaxy.json")["constellations"];
			JsonArray block = new JsonArray();
			for (int dy = -1; dy <= 1; dy++)
			{
				for (int dx = -1; dx <= 1; dx++)
				{
					JsonNode found = null;
					foreach (JsonNode c in all)
					{
						if ((int)c["xCoordinate"] == x + dx && (int)c["yCoordinate"] == y + dy)
						{
							found = c.DeepClone();
						}
					}
					block.Add(found);
				}
			}
			JsonObject answer = new JsonObject();
			answer["constellations"] = block;
			return answer;
		}
	}
}
