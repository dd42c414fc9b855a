/*
 * Numbers ship and defense types 0 to 21; these values index the 22-slot fleet count arrays used
 * when missions are built and sent.
 */
using UnityEngine;

public class Enumchic : MonoBehaviour {

	
		public enum AvailableShipTypes : int
    {
        LightFighter = 0,
		SolarSatellite = 1,
        SmallCargoShip = 2,
        EspionageProbe = 3,
        
        HeavyFighter = 4,
        LargeGargoShip = 5,
       	Recycler = 6,
        ColonyShip = 7,
        
        Cruiser = 8,
		Battleship = 9,
		BattleCruiser = 10,
        Bomber = 11,
        
		Destroyer = 12,
		DeathStar = 13,
		RocketLauncher = 14,
		SmallShieldDome = 15,
		LightLaser =16,
		HeavyLaser = 17,
		IonCannon = 18,
		LargeShieldDome = 19,
		GaussCannon = 20,
		PlasmaTurret = 21,	 

    }
	
}
