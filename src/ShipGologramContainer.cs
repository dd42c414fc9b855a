/*
 * Holds inspector references to hologram objects, one field per ship or defence type, plus
 * curentActive. The class has no methods of its own.
 */
using UnityEngine;

public class ShipGologramContainer : MonoBehaviour 
{
	public GameObject LightFighter;
	public GameObject MiddleFighter;
	public GameObject SolarSatellite;
	public GameObject SmallCargoShip;
	public GameObject EspionageProbe;
	
	public GameObject HeavyFighter;
	public GameObject LargeGargoShip;
	public GameObject Recycler;
	public GameObject ColonyShip;
	public GameObject Cruiser;
	
	public GameObject Battleship;
	public GameObject BattleCruiser;
	public GameObject Bomber;
	public GameObject Destroyer;
	public GameObject DeathStar;
	
	public GameObject RocketLauncher;
	public GameObject SmallShieldDome;
	public GameObject LightLaser;
	public GameObject HeavyLaser;
	public GameObject IonCannon;
	
	public GameObject LargeShieldDome;
	public GameObject GaussCannon;
	public GameObject PlasmaTurret;
	public GameObject conus;
	
	/// <summary>
	/// A slot for the hologram currently shown; nothing in this class sets or reads it.
	/// </summary>
	public GameObject curentActive;
	
}
