/*
 * Runs a mailbox menu built from a SWF clip that is anchored bottom-centre and scaled to screen
 * height. Clicking its mailbox child opens the menu from frame 1, and frame scripts at the labels
 * open, openAndFill, blink and longBG do the rest. MailboxIsOpen hides the quick menu's main menu,
 * gathers the tab and back buttons, writes the counts and selects the current tab. The openAndFill
 * script fills the ten slots for that tab, and each slot that reaches its short frame is wired to
 * map and detail buttons. The shared state curMailBtn and curItem picks the tab and the detail
 * view, and Update closes the menu on a click outside the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using pumpkin.events;
using pumpkin.display;
using pumpkin.swf;
using pumpkin.text;

public class MailboxMenu : MonoBehaviour
{
    Stage myStage;
    public MovieClip Mailbox;
    public bool isMenuOpen = false;
    QuickMenuHandlerScript QuickMenu;

    public int messFleetCount;
    public int messWarningCount;
    public int messChatCount;

    /// <summary>
    /// The fixed sizes match the child names used: back0–back3, three tabs, and slot0–slot9.
    /// </summary>
    MovieClip[] backBtn = new MovieClip[4];
    MovieClip[] btn = new MovieClip[3];
    MovieClip[] slot = new MovieClip[10];

    public BtnMailbox curMailBtn;
    BtnMailbox oldCurBtn;
    public BtnItem curItem;

    /// <summary>
    /// A click sound taken from the FlashGUI object's MainMovieClipBehaviour, played through the
    /// SoundForButtons audio source on each button press.
    /// </summary>
    AudioClip currentMenuClick;
    AudioSource buttonsAudio;

    // Use this for initialization
    void Start()
    {
        buttonsAudio = GameObject.Find("SoundForButtons").audio;
        currentMenuClick = GameObject.Find("FlashGUI").GetComponent<MainMovieClipBehaviour>().buttonClick;

        QuickMenu = GetComponent<QuickMenuHandlerScript>();
        myStage = QuickMenu.stage;

        Mailbox = new MovieClip("FlashGUI/animationSources/mailbox.swf:main");
        Mailbox.x = Screen.width / 2;
        Mailbox.y = Screen.height;
        Mailbox.scaleX = Screen.height / 1536.0f;
        Mailbox.scaleY = Mailbox.scaleX;
        Mailbox.gotoAndStop(1);
        Mailbox.looping = false;
        Mailbox.getChildByName<MovieClip>("mailbox").addEventListener(MouseEvent.CLICK, StartMenu);
        Mailbox.addFrameScript("open", MailboxIsOpen);
        Mailbox.addFrameScript("openAndFill", MailboxIsOpenFill);
        Mailbox.addFrameScript("blink", blinkMail);
        Mailbox.addFrameScript("longBG", MailboxDetails);
        myStage.addChild(Mailbox);

        messChatCount = 0;
        // These are starting values. The fleet count is replaced by the real message count each
        // time the menu opens.
        messFleetCount = 5;
        messWarningCount = 4;
    }

    void StartMenu(CEvent e)
    {
        OpenMenu();
    }

    void OpenMenu()
    {
        buttonsAudio.PlayOneShot(currentMenuClick);
        isMenuOpen = true;
        Mailbox.gotoAndPlay(1);
    }

    public void newMail()
    {
        // Plays the blink animation and preselects the chat tab, so the next opening of the menu
        // shows that tab first. newWarning and newReport do the same for their tabs.
        Mailbox.gotoAndPlay("blink");
        curMailBtn = BtnMailbox.chat;
    }

    public void newWarning()
    {
        Mailbox.gotoAndPlay("blink");
        curMailBtn = BtnMailbox.warnings;
    }

    public void newReport()
    {
        Mailbox.gotoAndPlay("blink");
        curMailBtn = BtnMailbox.fleet;
    }

    /// <summary>
    /// A mission's report joins the messages the fleet tab lists, and the mailbox blinks where it is on screen.
    /// </summary>
    public static void addReport(MessagesAdapter report)
    {
        List<string> types = new List<string>(UniverseSystemInfo.messages.messageType);
        List<string> bodies = new List<string>(UniverseSystemInfo.messages.messageBody);
        types.AddRange(report.messageType);
        bodies.AddRange(report.messageBody);
        UniverseSystemInfo.messages.messageType = types.ToArray();
        UniverseSystemInfo.messages.messageBody = bodies.ToArray();
        MailboxMenu mailbox = FindObjectOfType(typeof(MailboxMenu)) as MailboxMenu;
        if (mailbox != null)
            mailbox.newReport();
    }

    void blinkMail(CEvent e)
    {
        // Attaches the open handler to the mailbox child when the blink label is reached, so a
        // click on the blinking mailbox opens the menu.
        Mailbox.getChildByName<MovieClip>("mailbox").addEventListener(MouseEvent.CLICK, StartMenu);
    }

    void MailboxIsOpen(CEvent e)
    {
        print(curMailBtn);

        // The quick menu's main menu stays hidden while the mailbox is open. HideMenu shows it
        // again.
        QuickMenu.mainMenu.gameObject.SetActive(false);

        for (int i = 0; i < backBtn.Length; i++)
        {
            backBtn[i] = Mailbox.getChildByName<MovieClip>("back" + i);
            backBtn[i].gotoAndStop(1);
        }

        for (int i = 0; i < btn.Length; i++)
        {
            // Converting the index to BtnMailbox and then to a string yields the enum name: fleet,
            // warnings or chat. So btn[0..2] line up with the enum values and the child clips must
            // carry exactly those names.
            btn[i] = Mailbox.getChildByName<MovieClip>("" + (BtnMailbox)i);
        }

        // The fleet tab counts the messages the game holds: getMessages' and the missions' reports.
        messFleetCount = UniverseSystemInfo.messages.messageType.Length;
        btn[0].getChildByName<TextField>("count").text = "(" + messFleetCount + ")";
        btn[1].getChildByName<TextField>("count").text = "(" + messWarningCount + ")";
        btn[2].getChildByName<TextField>("count").text = "(" + messChatCount + ")";

        btn[0].addEventListener(MouseEvent.CLICK, btnFleetDown);
        btn[1].addEventListener(MouseEvent.CLICK, btnWarningsDown);
        btn[2].addEventListener(MouseEvent.CLICK, btnChatDown);

        // Highlights the tab chosen by newMail, newWarning, newReport or the last tab click, and
        // resets the slots.
        SwitchInset((int)curMailBtn);
    }

    void MailboxIsOpenFill(CEvent e)
    {
        // Only the first messFleetCount, messWarningCount or messChatCount slots, up to the ten
        // available, get the short frame. With 3 fleet messages, slots 0–2 show the first three
        // message types and slots 3–9 go idle. With 12, all ten slots show messages.
        switch (curMailBtn)
        {
            case BtnMailbox.fleet:
                for (int i = 0; i < slot.Length; i++)
                {
                    if (i < messFleetCount)
                    {
                        slot[i].gotoAndStop("short");
                        slot[i].getChildByName<TextField>("target").text = UniverseSystemInfo.messages.messageType[i];
                    }
                    else slot[i].gotoAndStop("idle");
                }
                break;

            case BtnMailbox.warnings:
                for (int i = 0; i < slot.Length; i++)
                {
                    if (i < messWarningCount)
                    {
                        slot[i].gotoAndStop("short");
                        // Warning slots get placeholder text built from their index, for example
                        // warning2.
                        slot[i].getChildByName<TextField>("target").text = "warning" + i;
                    }
                    else slot[i].gotoAndStop("idle");
                }
                break;

            case BtnMailbox.chat:
                for (int i = 0; i < slot.Length; i++)
                {
                    if (i < messChatCount){
                        slot[i].gotoAndStop("short");
                    }
                    else slot[i].gotoAndStop("idle");
                }
                break;
        }
    }

    void shortMail(CEvent e)
    {
        // currentTarget is the slot whose short frame script fired.
        MovieClip item = (MovieClip)e.currentTarget;

        item.getChildByName<MovieClip>("mapBtn").addEventListener(MouseEvent.CLICK, btnItemMap);
        // The icon frame is the name of curItem, for example spy. In the warnings tab the short
        // view uses the same name with Warning appended, for example attackWarning.
        item.getChildByName<MovieClip>("icon").gotoAndStop("" + curItem);

        switch (curMailBtn)
        {
            case BtnMailbox.fleet:
                item.getChildByName<MovieClip>("short").gotoAndStop("shortInfo");
                item.getChildByName<MovieClip>("short").getChildByName<MovieClip>("detailBtn").addEventListener(MouseEvent.CLICK, showDetailItem);
                break;
            case BtnMailbox.warnings:
                item.getChildByName<MovieClip>("short").gotoAndStop("" + curItem + "Warning");
                break;
            case BtnMailbox.chat:
                break;
        }
    }

    void btnFleetDown(CEvent e)
    {
        buttonsAudio.PlayOneShot(currentMenuClick);
        curMailBtn = BtnMailbox.fleet;
        SwitchInset((int)curMailBtn);
    }

    void btnWarningsDown(CEvent e)
    {
        buttonsAudio.PlayOneShot(currentMenuClick);
        curMailBtn = BtnMailbox.warnings;
        SwitchInset((int)curMailBtn);
    }

    void btnChatDown(CEvent e)
    {
        buttonsAudio.PlayOneShot(currentMenuClick);
        curMailBtn = BtnMailbox.chat;
        SwitchInset((int)curMailBtn);
    }

    void btnItemMap(CEvent e)
    {
        buttonsAudio.PlayOneShot(currentMenuClick);
        MovieClip item = (MovieClip)e.currentTarget;
        item.gotoAndPlay("click");
        // Prints the label of the icon that sits beside the clicked map button.
        print(item.parent.getChildByName<MovieClip>("icon").currentLabel);
    }

    void showDetailItem(CEvent e)
    {
        buttonsAudio.PlayOneShot(currentMenuClick);
        // The target here is the detailBtn inside the slot's short view.
        MovieClip item = (MovieClip)e.currentTarget;
        item.gotoAndPlay("click");

        // Cancelling first leaves only one pending delayShowDetailItem. Repeated clicks within 0.5
        // s restart the delay instead of queuing several showDetails plays.
        CancelInvoke("delayShowDetailItem");
        Invoke("delayShowDetailItem",0.5f);
    }

    void SwitchInset(int i)
    {
        Mailbox.gotoAndPlay("open");

        // Only the first three back buttons act as tab backgrounds. The chosen tab's background
        // goes to frame 2 and the other two go back to frame 1.
        for (int j = 0; j < 3; j++)
        {
            if (j == i)
            {
                backBtn[j].gotoAndStop(2);
            }
            else backBtn[j].gotoAndStop(1);
        }

        // The slot clips are looked up again on every tab switch, get the short frame script, and
        // are set to idle until openAndFill fills them.
        for (int j = 0; j < 10; j++)
        {
            slot[j] = Mailbox.getChildByName<MovieClip>("slot"+j);
            slot[j].addFrameScript("short", shortMail);
            slot[j].gotoAndStop("idle");
        }
    }

    void delayShowDetailItem()
    {
        Mailbox.gotoAndPlay("showDetails");
    }

    void MailboxDetails(CEvent e)
    {
        print("long " + curItem);
        MovieClip long0;

        long0 = Mailbox.getChildByName<MovieClip>("long");

        // Resource and transport reports share the trans_res detail frame.
        switch (curItem)
        {
            case BtnItem.attack:
                long0.gotoAndStop("attack");
                break;
            case BtnItem.resource:
                long0.gotoAndStop("trans_res");
                break;
            case BtnItem.transport:
                long0.gotoAndStop("trans_res");
                break;
            case BtnItem.spy:
                long0.gotoAndStop("spy");
                break;
        }
    }

    void HideMenu()
    {
        isMenuOpen = false;
        Mailbox.gotoAndStop(1);
        QuickMenu.mainMenu.gameObject.SetActive(true);
        QuickMenu.mainMenu.ShowAll();
    }

    // Update is called once per frame
    void Update()
    {
        if (isMenuOpen)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // The panel rectangle is given in 1536-pixel-tall design units and scaled like the
                // clip. At height 1536 it spans from x = width/2 − 671.45 over 1330 pixels, and
                // from y = 735.7 down to the bottom edge.
                float tempScale = Screen.height / 1536.0f;
                Rect hitBox = new Rect(Screen.width / 2 - 671.45f * tempScale, Screen.height - 800.3f * tempScale, 1330 * tempScale, 800 * tempScale);

                // Input.mousePosition counts y upward from the bottom, so it is flipped to the
                // top-down y of the rectangle before testing.
                if (!hitBox.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                {
                    HideMenu();
                }
            }
        }
    }

    public enum BtnMailbox
    {
        /// <summary>
        /// The values double as indices into btn and backBtn and are cast back to ints for
        /// SwitchInset.
        /// </summary>
        fleet = 0,
        warnings = 1,
        chat = 2
    }

    public enum BtnItem
    {
        attack = 0,
        spy = 1,
        transport = 2,
        resource = 3,
    }
}
