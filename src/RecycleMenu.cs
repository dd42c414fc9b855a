/*
 * Shows a recycler dispatch dialog and lets the player choose how many recycler ships to send by
 * dragging a slider or clicking its track. Start builds the dialog once, OpenMenu adds it to the
 * stage and plays it, and the "end" frame script finds the text fields and buttons and places a
 * separate slider clip along the track. Update and jump turn the slider's screen x into a ship
 * count, which fillTextFields shows as capacity and cost. The send button takes two clicks: the
 * first stores the count, the second hands it to FleetMissionController and takes the sent ships
 * off the recycler total.
 */
using System;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using pumpkin.swf;
using UnityEngine;
using Random = UnityEngine.Random;

	public class RecycleMenu : MonoBehaviour
	{
		private MapHandlerScript map;
		private Stage stage;
		private AudioClip buttonClick;
		private AudioSource buttonsAudio;
		private MovieClip Recycle;
		public bool isMenuOpen;
		/// <summary>
		/// Screen height divided by 1536, so the dialog keeps its proportion to the screen; a
		/// 768-pixel-high screen gives 0.5.
		/// </summary>
		private float scale;
		/// <summary>
		/// Screen x of the two ends of the slider track, found in endFrameMenu; Update and jump
		/// clamp and convert the slider's x between them.
		/// </summary>
		private Vector2 sumEnd = Vector2.zero;
		private Vector2 sumStart = Vector2.zero;
		private MovieClip button;
		private MovieClip scroller;
		private MovieClip currentScroll;
		/// <summary>
		/// The slider while it is being dragged, or null; startDrag and stopDrag set and clear it,
		/// and Update moves the slider only while it is set.
		/// </summary>
		private MovieClip scrollerDrag;
		/// <summary>
		/// Count stored by the first send click and dispatched by the confirming click.
		/// </summary>
		public int RecyclerFleet;
		/// <summary>
		/// Count currently chosen on the slider; it is kept after the menu closes.
		/// </summary>
		private int curRecycleFleet;
		private TextField capacity;
		private TextField cost;
		
		/// <summary>
		/// Must run before OpenMenu, which adds the clip built here; the "end" frame script does
		/// the rest of the setup once the open animation finishes.
		/// </summary>
		private void Start ()
		{
			map = GetComponent<MapHandlerScript> ();
			stage = map.stage;
			buttonClick = map.buttonClick;
			buttonsAudio = map.buttonsAudio;
			this.Recycle = new MovieClip ("FlashGUI/animationSources/recycle.swf:main");
			this.Recycle.x = Screen.width / 2;
			this.Recycle.y = Screen.height / 2;
			this.scale = Screen.height / 1536f;
			this.Recycle.scaleX = this.scale;
			this.Recycle.scaleY = this.Recycle.scaleX;
			this.Recycle.looping = false;
			this.Recycle.addFrameScript ("end", this.endFrameMenu);
		}
		
		public void OpenMenu ()
		{
			print ("open recycler menu");
			// The dialog does not open while UniverseSystemInfo.RecyclerFleetFly is set.
			if (!UniverseSystemInfo.RecyclerFleetFly) {
				this.stage.addChild (this.Recycle);
				this.Recycle.gotoAndPlay (1);
			}
		}
		
		/// <summary>
		/// Runs on each opening when the animation reaches "end", so the menu only counts as open,
		/// and outside clicks only close it, after the animation.
		/// </summary>
		private void endFrameMenu (CEvent e)
		{
			this.isMenuOpen = true;
			// The choice kept from the last opening is no more than the recyclers left.
			if (this.curRecycleFleet > UniverseSystemInfo.Ships [(int)Enumchic.AvailableShipTypes.Recycler]) {
				this.curRecycleFleet = UniverseSystemInfo.Ships [(int)Enumchic.AvailableShipTypes.Recycler];
			}
			this.capacity = this.Recycle.getChildByName<TextField> ("txtCapacity");
			this.cost = this.Recycle.getChildByName<TextField> ("txtCost");
			this.fillTextFields ();
			this.button = this.Recycle.getChildByName<MovieClip> ("sendButton");
			this.button.addEventListener (MouseEvent.CLICK, sendButton);
			this.currentScroll = this.Recycle.getChildByName<MovieClip> ("scroll6");
			this.scroller = new MovieClip ("FlashGUI/animationSources/recycle.swf:scroller");
			this.scroller.scaleX = this.scale;
			this.scroller.scaleY = this.scale;
			this.scroller.gotoAndStop (1);
			this.scroller.looping = false;
			this.scroller.addEventListener (MouseEvent.MOUSE_ENTER, startDrag);
			this.scroller.addEventListener (MouseEvent.MOUSE_LEAVE, stopDrag);
			this.scroller.addEventListener (MouseEvent.MOUSE_UP, stopDrag);
			this.scroller.addEventListener (CEvent.REMOVED_FROM_STAGE, stopDrag);
			if (this.currentScroll != null) {
				this.currentScroll.addEventListener (MouseEvent.MOUSE_DOWN, this.jump);
				this.currentScroll.getChildByName<TextField> ("NameTxt").text = this.curRecycleFleet + "/" + UniverseSystemInfo.Ships [(int)Enumchic.AvailableShipTypes.Recycler];
				MovieClip startMark = this.currentScroll.getChildByName<MovieClip> ("start");
				MovieClip endMark = this.currentScroll.getChildByName<MovieClip> ("end");
				Vector2 startOffset = new Vector2 (startMark.x * this.scale, startMark.y * this.scale);
				Vector2 endOffset = new Vector2 (endMark.x * this.scale, endMark.y * this.scale);
				Vector2 scrollOffset = new Vector2 (this.currentScroll.x * this.scale, this.currentScroll.y * this.scale);
				Vector2 screenCenter = new Vector2 (Screen.width / 2f, Screen.height / 2f);
				this.sumStart = startOffset + scrollOffset + screenCenter;
				this.sumEnd = endOffset + scrollOffset + screenCenter;
				this.scroller.y = this.sumStart.y;
				// Places the slider in proportion to the chosen count: with the track from x 100
				// to 500, 5 of 10 recyclers puts it at 300. With no recyclers it stays at the
				// start, which also avoids dividing by zero.
				if (UniverseSystemInfo.Ships [(int)Enumchic.AvailableShipTypes.Recycler] != 0) {
					this.scroller.x = this.sumStart.x + (float)this.curRecycleFleet / UniverseSystemInfo.Ships [(int)Enumchic.AvailableShipTypes.Recycler] * (this.sumEnd.x - this.sumStart.x);
				} else {
					this.scroller.x = this.sumStart.x;
				}
			}
			this.stage.addChild (this.scroller);
		}
		
		private void fillTextFields ()
		{
			// Each recycler adds 20000 capacity, so 3 give 60000; the cost shown is fixed at 200.
			int capacityValue = this.curRecycleFleet * 20000;
			int costValue = 200;
			this.capacity.text = capacityValue.ToString ();
			this.cost.text = costValue.ToString ();
		}
		
		public void CloseMenu ()
		{
			print ("close recycler menu");
			// The button is found in endFrameMenu; this resets it from a pending confirm state.
			this.button.gotoAndPlay ("idle");
			this.Recycle.gotoAndStop (1);
			this.isMenuOpen = false;
			this.stage.removeChild (this.scroller);
			this.stage.removeChild (this.Recycle);
		}
		
		private void sendButton (CEvent e)
		{
			this.buttonsAudio.PlayOneShot (this.buttonClick);
			// The "confirm" label is reached after the first click plays "clickConfirm". The menu
			// closes whether or not CheckAllParam lets the fleet go.
			if (((MovieClip)e.currentTarget).currentLabel == "confirm") {
				FleetMissionController.SetRecyclerFleet (this.RecyclerFleet);
				if (FleetMissionController.CheckAllParam ()) {
					FleetMissionController.SendFleet ();
					UniverseSystemInfo.Ships [(int)Enumchic.AvailableShipTypes.Recycler] -= this.RecyclerFleet;
				} else {
					print ("Recycler can't fly");
				}
				this.CloseMenu ();
				return;
			}
			if (this.curRecycleFleet > 0) {
				this.RecyclerFleet = this.curRecycleFleet;
				((MovieClip)e.currentTarget).gotoAndPlay ("clickConfirm");
				return;
			}
			((MovieClip)e.currentTarget).gotoAndPlay ("click");
		}
		
		/// <summary>
		/// Hooked to mouse enter rather than press, so the slider is picked up on hover and Update
		/// moves it only while the left button is held.
		/// </summary>
		public void startDrag (CEvent e)
		{
			if (this.scrollerDrag == null) {
				this.scrollerDrag = (MovieClip)e.currentTarget;
				this.scrollerDrag.gotoAndStop (2);
				print ("start drag rec");
			}
		}
		
		public void stopDrag (CEvent e)
		{
			if (this.scrollerDrag != null) {
				this.scrollerDrag.gotoAndStop (1);
				this.scrollerDrag = null;
			}
		}
		
		public void jump (CEvent e)
		{
			this.scroller.x = Mathf.Clamp (Input.mousePosition.x, this.sumStart.x, this.sumEnd.x);
			// Same conversion as in Update: the two differences are both negative while the start
			// lies left of the end, so the ratio is positive; see the example there.
			this.curRecycleFleet = Mathf.RoundToInt ((this.sumStart.x - this.scroller.x) * UniverseSystemInfo.Ships [(int)Enumchic.AvailableShipTypes.Recycler] / (this.sumStart.x - this.sumEnd.x));
			this.currentScroll.getChildByName<TextField> ("NameTxt").text = this.curRecycleFleet + "/" + UniverseSystemInfo.Ships [(int)Enumchic.AvailableShipTypes.Recycler];
			this.fillTextFields ();
		}
		
		private void Update ()
		{
			// The bounds test leaves the slider where it is once the mouse passes either end of
			// the track.
			if (Input.GetMouseButton (0) && this.scrollerDrag != null && Input.mousePosition.x >= this.sumStart.x && Input.mousePosition.x <= this.sumEnd.x) {
				this.scrollerDrag.x = Input.mousePosition.x;
				float trackLength = this.sumStart.x - this.sumEnd.x;
				float dragOffset = this.sumStart.x - this.scrollerDrag.x;
				// With the track from x 100 to 500, 10 recyclers and the mouse at 300: -200 × 10 /
				// -400 = 5 ships.
				this.curRecycleFleet = Mathf.RoundToInt (dragOffset * UniverseSystemInfo.Ships [(int)Enumchic.AvailableShipTypes.Recycler] / trackLength);
				this.Recycle.getChildByName<MovieClip> ("scroll6").getChildByName<TextField> ("NameTxt").text = this.curRecycleFleet + "/" + UniverseSystemInfo.Ships [(int)Enumchic.AvailableShipTypes.Recycler];
				this.fillTextFields ();
			}
			if (this.isMenuOpen && Input.GetMouseButtonDown (0)) {
				Rect rect = new Rect (Screen.width / 2 - 772f * this.scale, Screen.height / 2 - 233.5f * this.scale, 1542f * this.scale, 435f * this.scale);
				// Input.mousePosition counts y from the bottom, while this Rect counts from the
				// top, so y is flipped before the test; a click outside the dialog area closes the
				// menu.
				if (!rect.Contains (new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y))) {
					this.CloseMenu ();
				}
			}
		}
	}
