/*
 * Runs the in-game shop: a paid "finish now" item list, and a larger view that sells packs of the
 * currency the code calls uni. Start adds the shop clip to the stage once, stopped at frame 1.
 * OpenShop hides the main menu and plays from "start"; the "open" frame script fills five item
 * blocks, and the "getMore" button plays from "open" again to show the full shop. Reaching "end"
 * wires three buy buttons that grant 100, 1000 or 5000 uni. Update closes the shop on clicks
 * outside its area, which is taller once the full shop is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using pumpkin.swf;
using UnityEngine;

	public class ShopMenu : MonoBehaviour
	{
		private AudioSource buttonsAudio;
		private AudioClip currentMenuClick;
		private AudioClip finishNow;
		/// <summary>
		/// True from OpenShop until CloseShop; Update checks for outside clicks only while it is
		/// set.
		/// </summary>
		public bool isShopOpen;
		/// <summary>
		/// Set once the full shop view has been played; it selects the taller close area in Update.
		/// </summary>
		private bool isAllShopOpen;
		private Stage myStage;
		public MovieClip Shop;
		/// <summary>
		/// Slot i matches child clip "block" + i and ShopItem value i.
		/// </summary>
		private BlockShop[] Item = new BlockShop[5];
		private MovieClip[] blockMovie = new MovieClip[5];
		
		private void Start ()
		{
			this.buttonsAudio = GameObject.Find ("SoundForButtons").audio;
			this.currentMenuClick = GameObject.Find ("FlashGUI").GetComponent<MainMovieClipBehaviour> ().buttonClick;
			this.finishNow = GameObject.Find ("FlashGUI").GetComponent<MainMovieClipBehaviour> ().upgradeButton;
			this.myStage = this.GetComponent<QuickMenuHandlerScript> ().stage;
			// The clip stays on the stage, so opening and closing only move its playhead.
			this.Shop = new MovieClip ("FlashGUI/animationSources/Shop.swf:main");
			this.Shop.x = Screen.width / 2;
			this.Shop.y = Screen.height / 2;
			this.Shop.scaleX = Screen.height / 1536f;
			this.Shop.scaleY = this.Shop.scaleX;
			this.Shop.gotoAndStop (1);
			this.Shop.looping = false;
			this.myStage.addChild (this.Shop);
			this.Shop.addFrameScript ("open", this.shopInitialize);
			this.Shop.addFrameScript ("end", this.uniPack);
		}
		
		public void OpenShop ()
		{
			this.isShopOpen = true;
			this.GetComponent<QuickMenuHandlerScript> ().mainMenu.gameObject.SetActive (false);
			this.Shop.gotoAndPlay ("start");
		}
		
		public void CloseShop ()
		{
			// Clears both flags, shows the main menu again, tells QuickMenuHandlerScript through
			// activeShop, and stops the clip back at "start".
			this.isShopOpen = false;
			this.isAllShopOpen = false;
			this.GetComponent<QuickMenuHandlerScript> ().mainMenu.gameObject.SetActive (true);
			this.GetComponent<QuickMenuHandlerScript> ().activeShop ();
			this.Shop.gotoAndStop ("start");
		}
		
		/// <summary>
		/// For each block, shows "active" or puts the cost on its button and hooks that slot's
		/// click handler; the five sections differ only in index.
		/// </summary>
		private void shopInitialize (CEvent e)
		{
			this.fillItem (0);
			if (this.Item [0].active) {
				this.blockMovie [0].getChildByName<MovieClip> ("buttonFinish").gotoAndStop ("active");
			} else {
				this.blockMovie [0].getChildByName<MovieClip> ("buttonFinish").getChildByName<TextField> ("boost").text = string.Empty + this.Item [0].cost;
				this.blockMovie [0].getChildByName<MovieClip> ("buttonFinish").addEventListener (MouseEvent.CLICK, getShopItem0);
			}
			this.fillItem (1);
			if (this.Item [1].active) {
				this.blockMovie [1].getChildByName<MovieClip> ("buttonFinish").gotoAndStop ("active");
			} else {
				this.blockMovie [1].getChildByName<MovieClip> ("buttonFinish").getChildByName<TextField> ("boost").text = string.Empty + this.Item [1].cost;
				this.blockMovie [1].getChildByName<MovieClip> ("buttonFinish").addEventListener (MouseEvent.CLICK, getShopItem1);
			}
			this.fillItem (2);
			if (this.Item [2].active) {
				this.blockMovie [2].getChildByName<MovieClip> ("buttonFinish").gotoAndStop ("active");
			} else {
				this.blockMovie [2].getChildByName<MovieClip> ("buttonFinish").getChildByName<TextField> ("boost").text = string.Empty + this.Item [2].cost;
				this.blockMovie [2].getChildByName<MovieClip> ("buttonFinish").addEventListener (MouseEvent.CLICK, getShopItem2);
			}
			this.fillItem (3);
			if (this.Item [3].active) {
				this.blockMovie [3].getChildByName<MovieClip> ("buttonFinish").gotoAndStop ("active");
			} else {
				this.blockMovie [3].getChildByName<MovieClip> ("buttonFinish").getChildByName<TextField> ("boost").text = string.Empty + this.Item [3].cost;
				this.blockMovie [3].getChildByName<MovieClip> ("buttonFinish").addEventListener (MouseEvent.CLICK, getShopItem3);
			}
			this.fillItem (4);
			if (this.Item [4].active) {
				this.blockMovie [4].getChildByName<MovieClip> ("buttonFinish").gotoAndStop ("active");
			} else {
				this.blockMovie [4].getChildByName<MovieClip> ("buttonFinish").getChildByName<TextField> ("boost").text = string.Empty + this.Item [4].cost;
				this.blockMovie [4].getChildByName<MovieClip> ("buttonFinish").addEventListener (MouseEvent.CLICK, getShopItem4);
			}
			this.Shop.getChildByName<MovieClip> ("getMore").addEventListener (MouseEvent.CLICK, showUniPart);
		}
		
		/// <summary>
		/// The block is looked up again on each call, and a fresh BlockShop is filled from ShopItem
		/// i; active is cleared after fillBlock.
		/// </summary>
		private void fillItem (int i)
		{
			this.blockMovie [i] = this.Shop.getChildByName<MovieClip> ("block" + i);
			this.Item [i] = new BlockShop ();
			this.Item [i].fillBlock ((ShopItem)i);
			this.blockMovie [i].getChildByName<MovieClip> ("icon").gotoAndStop (this.Item [i].icon);
			this.blockMovie [i].getChildByName<TextField> ("nameBlock").text = this.Item [i].name;
			this.blockMovie [i].getChildByName<TextField> ("description").text = this.Item [i].text;
			this.Item [i].active = false;
		}
		
		private void getShopItem0 (CEvent e)
		{
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
			base.StartCoroutine (this.getShopItem (0));
		}
		
		private void getShopItem1 (CEvent e)
		{
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
			base.StartCoroutine (this.getShopItem (1));
		}
		
		private void getShopItem2 (CEvent e)
		{
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
			base.StartCoroutine (this.getShopItem (2));
		}
		
		private void getShopItem3 (CEvent e)
		{
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
			base.StartCoroutine (this.getShopItem (3));
		}
		
		private void getShopItem4 (CEvent e)
		{
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
			base.StartCoroutine (this.getShopItem (4));
		}
		
		/// <summary>
		/// Plays the upgrade sound, logs the item name, then waits half a second.
		/// </summary>
		private IEnumerator getShopItem (int i)
		{
			this.buttonsAudio.PlayOneShot (this.finishNow);
			print (this.Item [i].name);
			yield return new WaitForSeconds (0.5f);
			yield break;
		}
		
		private void showUniPart (CEvent e)
		{
			this.buttonsAudio.PlayOneShot (this.currentMenuClick);
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
			// The half-second delay lets the button's click animation play before the shop clip
			// jumps to "open".
			this.Invoke ("showInvoke", 0.5f);
		}
		
		private void showInvoke ()
		{
			this.Shop.gotoAndPlay ("open");
			this.isAllShopOpen = true;
		}
		
		private void uniPack (CEvent e)
		{
			this.Shop.getChildByName<MovieClip> ("buy0").addEventListener (MouseEvent.CLICK, getUniPack0);
			this.Shop.getChildByName<MovieClip> ("buy1").addEventListener (MouseEvent.CLICK, getUniPack1);
			this.Shop.getChildByName<MovieClip> ("buy2").addEventListener (MouseEvent.CLICK, getUniPack2);
		}
		
		private void getUniPack0 (CEvent e)
		{
			this.getUni (100);
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
		}
		
		private void getUniPack1 (CEvent e)
		{
			this.getUni (1000);
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
		}
		
		private void getUniPack2 (CEvent e)
		{
			this.getUni (5000);
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
		}
		
		/// <summary>
		/// Sends the reward to the server and, without waiting for a reply, raises the local coin
		/// total and the credit bonus shown; 1000 gives a URL ending "setUserReward/" + UID +
		/// "/0/0/0/1000".
		/// </summary>
		private void getUni (int uni)
		{
			this.buttonsAudio.PlayOneShot (this.finishNow);
			string url = UniverseSystemInfo.server + "setUserReward/" + UniverseSystemInfo.UID + "/" + 0 + "/" + 0 + "/" + 0 + "/" + uni;
			base.StartCoroutine (this.byUniForMoney (url));
			EntityManager.GetInstance ().TotalCoins += uni;
			Camera.main.GetComponentInChildren<QuickMenuHandlerScript> ().SetCreditBonus (uni);
		}
		
		/// <summary>
		/// Only logs the URL and then the response text; the reply is not checked.
		/// </summary>
		private IEnumerator byUniForMoney (string url)
		{
			Debug.Log (url);
			WWW www = new WWW (url);
			yield return www;
			Debug.Log (www.text);
			yield break;
		}
		
		private void Update ()
		{
			if (this.isShopOpen && Input.GetMouseButtonDown (0)) {
				float menuScale = Screen.height / 1536f;
				if (!this.isAllShopOpen) {
					// At a screen height of 1536 the scale is 1, so the area spans y 180.75 to
					// 1080.75 from the top; the full shop in rect2 reaches 1397.75. Mouse y is
					// flipped because Input.mousePosition counts from the bottom.
					Rect rect = new Rect (Screen.width / 2 - 772.35f * menuScale, Screen.height / 2 - 587.25f * menuScale, 1542.15f * menuScale, 900f * menuScale);
					if (!rect.Contains (new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y))) {
						this.CloseShop ();
					}
				} else {
					Rect rect2 = new Rect (Screen.width / 2 - 772.35f * menuScale, Screen.height / 2 - 587.25f * menuScale, 1542.15f * menuScale, 1217f * menuScale);
					if (!rect2.Contains (new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y))) {
						this.CloseShop ();
					}
				}
			}
		}
	}
