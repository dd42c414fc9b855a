/*
 * Shows a battle grid animation from a SWF on the BattleMenu's stage. Start builds it centred,
 * scaled to screen height and held on frame 1, so Start must run before any other method here.
 * ShowGrid plays the grid and has BattleMenu fill it, while the tap, blink and deselect calls play
 * labels on child clips named enemy or player plus an index.
 */
using UnityEngine;
using pumpkin.events;
using pumpkin.display;

public class GridControll : MonoBehaviour
{
    Stage myStage;
    public MovieClip grid;

    // Use this for initialization
    void Start()
    {
        myStage = GetComponent<BattleMenu>().stage;

        grid = new MovieClip("FlashGUI/animationSources/grid.swf:main");

        grid.x = Screen.width / 2;
        grid.y = Screen.height / 2;
        // Scale follows screen height only: a 768-pixel-tall screen gives 768 / 1536 = 0.5, and
        // the same factor is used for Y.
        grid.scaleX = Screen.height / 1536.0f;
        grid.scaleY = grid.scaleX;
        grid.looping = false;
        grid.gotoAndStop(1);

        myStage.addChild(grid);
    }

    public void ShowGridWithDeley()
    {
        Invoke("ShowGrid",5.3f);
    }

    public void ShowGrid()
    {
        grid.gotoAndPlay(1);
        GetComponent<BattleMenu>().fillGridAmount();
    }

    public void tapEnemy(int i){
		grid.getChildByName<MovieClip>("enemy"+i).gotoAndPlay("tap");
	}

    public void tapPlayer(int i)
    {
        grid.getChildByName<MovieClip>("player" + i).gotoAndPlay("tap");
    }

    public void playerActive(int i)
    {
        grid.getChildByName<MovieClip>("player" + i).gotoAndPlay("blink");
    }

    public void hideGrid()
    {
        grid.gotoAndStop("fight");
        myStage.removeChild(grid);
    }

    void Update()
    {
    }

    internal void deSelect(int i)
    {
        grid.getChildByName<MovieClip>("enemy" + i).gotoAndStop("default");
    }
}
