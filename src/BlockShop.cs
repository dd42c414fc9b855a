/*
 * Holds the display data for one shop entry. fillBlock copies a fixed icon name, title,
 * description and cost for the given ShopItem into the public fields, so a single block can be
 * refilled for any item.
 */
using UnityEngine;

public class BlockShop{         

	public string name;
	public string text; 
	public string icon;  
	public int cost;  
	public bool active;
	
	public BlockShop(){
	}           

	public void fillBlock(ShopItem Item)              
	{    

		// A ShopItem with no case here leaves every field as it was, so a reused block keeps the
		// previous item's data.
		switch (Item) {                                                                                                                                      
			case ShopItem.AdditionalWorker:

				icon = "worker";
				name = "Additional worker";
				text = "(Get additional worker for 1 week. Allows to build more structures at the same time)";
				cost = 100;
				break;

			case ShopItem.AdditionalScientist:

				icon = "scientist";
				name = "Additional scientist";
				text = "(Get additional scientist for 1 week. Allows to perform more researches at the same time)";
				cost = 50;

				break;

			case ShopItem.ShortShield:

				icon = "shield";
				name = "Short-term planetary shield - 24 hours";
				text = "(Prevents any attacks on your colony while activated)";
				cost = 99;

				break;

			case ShopItem.LongShield:

				icon = "shield";
				name = "Long-term planetary shield - 72 hours";
				text = "(Prevents any attacks on your colony while activated)";
				cost = 199;

				break;

			case ShopItem.Commander:
				icon = "fleet";
				name = "Additional fleet commander";
				text = "(Opens additional combat fleet slot)";
				cost = 5000;

				break;

		}            
	}


	void Start () 
	{
	}
	
	void Update () 
	{
	}
}
