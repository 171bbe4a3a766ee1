/*
 * Runs one puzzle room in which three routes each call finFlg when finished: correctAnswerText
 * after the board text, correctAnswerBook after the book shelf, and closeBtnOn after the bear
 * fade. finFlg sets the next unset entry in clearFlgs, and once three are set the clear coroutine
 * waits a second, closes the upper screen, moves the gymnasium view and runs the first talk step.
 * Each later selifOff("talk") advances talk, until the scene is marked cleared in PlayerPrefs and
 * the "ed" scene loads. Input arrives as SendMessage calls by method name, and iTween callbacks
 * chain fades back into this component.
 */
using UnityEngine;
using System.Collections;

public class stage10 : MonoBehaviour {

    public GameObject stagemanager;
    public GameObject itemmanager;
    public GameObject upscreen;
    public GameObject uiManager;
    public GameObject selifmanager;

    public GameObject sister;

    /// <summary>
    /// Filled front to back by finFlg; cleaCheak needs exactly three true entries to start the
    /// clear sequence.
    /// </summary>
    public bool[] clearFlgs;

    /// <summary>
    /// Toggled by useItemName("cutter"); boxOpen acts only while both this and cutterTipFlg are
    /// true.
    /// </summary>
    public bool cutterUseFlg;
    public bool cutterTipFlg;
    public GameObject cutterBody;
    public GameObject cutterTip;

    /// <summary>
    /// Index into brc: 0 and 1 advance to the next cut stage, and 2 swaps the closed box for the
    /// open one.
    /// </summary>
    public int boxState;
    public GameObject cBox, oBox;
    public GameObject[] brc;
    public GameObject[] obc;

    /// <summary>
    /// Index into obc, advanced by bearGet from 0 to 2.
    /// </summary>
    public int bearState;
    public GameObject bear;
    public GameObject closebtn;
    public GameObject tresureBear;

    /// <summary>
    /// Current value of each board tile, cycling 1 to 10 once pressed, compared entry by entry with
    /// correctText.
    /// </summary>
    public int[] bTextStae;
    /// <summary>
    /// Tile index picked by inputText; an unknown key name leaves the previous index in place.
    /// </summary>
    public int keyint;
    public GameObject[] btext;
    public float[] correctText;
    public GameObject brother;
    public tk2dSprite brotherfadeSprite;

    public GameObject[] books;
    public GameObject book3Fade;
    public tk2dSprite book3FadeSprite;
    public bool bSelectFlg;
    public GameObject selectedBook;
    public GameObject replacedBook;
    public Vector3 selectPos;
    public Vector3 replacePos;
    public bool bookMoveFinFlg;
    /// <summary>
    /// Current shelf order by book name, filled in Start; "" marks the slot of a lifted book
    /// between the two clicks.
    /// </summary>
    public string[] bookName;
    /// <summary>
    /// Target shelf order, compared position by position with bookName.
    /// </summary>
    public string[] correctBook;

    public GameObject gymnasium_up;
    /// <summary>
    /// Fixed screen position used by moveGymnasium; gymnasium_upNPos holds the start position that
    /// talk step 0 restores.
    /// </summary>
    private Vector3 gymnasiumUpPos = new Vector3(320, 480, 0);
    private Vector3 gymnasium_upNPos;

    public GameObject door, door2;
    /// <summary>
    /// door2's starting local position, restored after the open animation.
    /// </summary>
    private Vector3 door2NPos;

    /// <summary>
    /// Step counter for talk: 0, 1 and 2 are the only steps that act.
    /// </summary>
    private int talkStates = 0;

	// Use this for initialization
	void Start () {
        // The door stays unclickable until talk step 0 enables it.
        door.GetComponent<BoxCollider>().enabled = false;

        // bookName must be at least as long as books.
        for (int i = 0; i < books.Length; i++)
        {
            bookName[i] = books[i].name;
        }

        // Both start positions are captured before anything moves, so later steps can restore
        // them.
        gymnasium_upNPos = gymnasium_up.transform.position;
        door2NPos = door2.transform.localPosition;
    }

    /// <summary>
    /// Disables door2's collider and slides it to local x 46 over one second, then calls
    /// moveGymnasium.
    /// </summary>
    void openDoor2()
    {
        door2.GetComponent<BoxCollider>().enabled = false;
        iTween.MoveTo(door2, iTween.Hash(
            "x", 46.0f,
            "time", 1.0f,
            "isLocal",true,
            "oncomplete", "moveGymnasium",
            "oncompletetarget", this.gameObject
            ));
    }

    /// <summary>
    /// Re-enables the arrows, puts gymnasium_up at the fixed x and y with its own z, and snaps
    /// door2 back to its start position.
    /// </summary>
    void moveGymnasium()
    {
        uiManager.SendMessage("arrowEnable");
        gymnasium_up.transform.position = new Vector3(
            gymnasiumUpPos.x,
            gymnasiumUpPos.y,
            gymnasium_up.transform.position.z
            );

        door2.transform.localPosition = door2NPos;
    }

    /// <summary>
    /// Each call performs one step and moves to the next. clear makes the first call, and each
    /// selifOff("talk") makes a later one.
    /// </summary>
    private void talk()
    {
        switch (talkStates)
        {
            // Enables the door, restores gymnasium_up to its start position, hides sister and
            // starts the "lostbear" dialogue.
            case 0:
                door.GetComponent<BoxCollider>().enabled = true;
                uiManager.SendMessage("arrowEnable");
                gymnasium_up.transform.position = new Vector3(
                    gymnasium_upNPos.x,
                    gymnasium_upNPos.y,
                    gymnasium_up.transform.position.z
                    );
                talkStates++;
                sister.SetActive(false);
                this.selifmanager.SendMessage("commonSelif", "lostbear");
                break;
            case 1:
                this.selifmanager.SendMessage("selifStart");
                talkStates++;
                break;

            // Stores "clear" under the active scene's name, then loads the "ed" scene.
            case 2:
                Debug.Log("Clear!!");
                string sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
                PlayerPrefs.SetString(sceneName, "clear");
                UnityEngine.SceneManagement.SceneManager.LoadScene("ed");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Each call flips the tip's visibility and its flag together.
    /// </summary>
    void cutterTipOn()
    {
        if (cutterTipFlg == false)
        {
            cutterTip.SetActive (true);
            cutterTipFlg = true;
        }
        else
        {
            cutterTip.SetActive (false);
            cutterTipFlg = false;
        }
    }

    /// <summary>
    /// With the cutter in use and the tip shown, each call cuts once: brc[0] to brc[1] to brc[2],
    /// then the open box. At step 2 boxState stays 2.
    /// </summary>
    void boxOpen()
    {
        if (cutterUseFlg)
        {
            if (cutterTipFlg)
            {
                switch (boxState)
                {
                    case 0:
                        brc[boxState].SetActive(false);
                        boxState++;
                        brc[boxState].SetActive(true);
                        break;

                    case 1:
                        brc[boxState].SetActive(false);
                        boxState++;
                        brc[boxState].SetActive(true);
                        break;

                    case 2:
                        brc[boxState].SetActive(false);
                        cBox.SetActive(false);
                        oBox.SetActive(true);
                        break;

                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// The first call hides obc[0] and makes obc[1] clickable. The second hides obc[1], shows the
    /// treasure bear and switches the upper screen from "box" to "bear". Later calls do nothing
    /// because bearState is 2.
    /// </summary>
    void bearGet()
    {
        switch (bearState)
        {
            case 0:
                obc[bearState].SetActive(false);
                bearState++;
                obc[bearState].GetComponent<BoxCollider>().enabled = true;
                break;

            case 1:
                obc[bearState].SetActive(false);
                bearState++;
                tresureBear.GetComponent<MeshRenderer>().enabled = true;
                tresureBear.GetComponent<tk2dButton>().enabled = true;
                upscreen.SendMessage("offScreen", "box");
                upscreen.SendMessage("onScreen", "bear");
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Disables the close button and removes the bear's button so the fade can't start twice. It
    /// then fades alpha from 1 to 0 over two seconds and calls closeBtnOn.
    /// </summary>
    void bearFade()
    {
        closebtn.GetComponent<BoxCollider>().enabled = false;
        Destroy(bear.GetComponent<tk2dButton>());
        iTween.ValueTo(this.gameObject, iTween.Hash(
            "from", 1.0f,
            "to", 0.0f,
            "time", 2.0f,
            "onupdate", "fade",
            "oncomplete", "closeBtnOn"
            ));
    }

    void fade(float value)
    {
        tk2dSprite spr = bear.GetComponent<tk2dSprite>();
        spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, value);
    }

    void closeBtnOn()
    {
        closebtn.GetComponent<BoxCollider>().enabled = true;
        finFlg();
    }

    /// <summary>
    /// Maps "key1" to "key7" onto tile indexes 0 to 6.
    /// </summary>
    void inputText(string keyName)
    {
        switch (keyName)
        {
            case "key1":
                keyint = 0;
                break;
            case "key2":
                keyint = 1;
                break;
            case "key3":
                keyint = 2;
                break;
            case "key4":
                keyint = 3;
                break;
            case "key5":
                keyint = 4;
                break;
            case "key6":
                keyint = 5;
                break;
            case "key7":
                keyint = 6;
                break;
            default:
                break;
        }

        // The value wraps after 10. For example 0 becomes 1, 9 becomes 10 and 10 becomes 1.
        // Sprites named st10_boardtext_1 to st10_boardtext_10 are therefore needed.
        if (bTextStae[keyint] < 10)
            bTextStae[keyint]++;
        else
            bTextStae[keyint] = 1;

        btext[keyint].GetComponent<tk2dSprite>().SetSprite("st10_boardtext_" + bTextStae[keyint].ToString());
        textCheck();
    }

    /// <summary>
    /// Counts tiles equal to correctText and needs exactly 7 matches, so both arrays are expected
    /// to have seven entries.
    /// </summary>
    void textCheck()
    {
        int correctNum = 0;

        for(int i=0; i < bTextStae.Length; i++)
        {
            if (bTextStae[i] == correctText[i])
                correctNum++;
        }

        if (correctNum == 7)
        {
            correctAnswerText();
        }
    }

    /// <summary>
    /// Disables every tile so the solved board can't change, shows brother and fades its overlay
    /// from 0.7 to 0 over 0.6 s before calling finFlg.
    /// </summary>
    void correctAnswerText()
    {
        for (int i = 0; i < btext.Length; i++)
        {
            btext[i].GetComponent<BoxCollider>().enabled = false;
        }

        iTween.ValueTo(this.gameObject, iTween.Hash(
            "from", 0.7f,
            "to", 0.0f,
            "time", 0.6f,
            "onupdate", "brotherfade",
            "oncomplete", "finFlg"
            ));
        brother.GetComponent<MeshRenderer>().enabled = true;
    }

    void brotherfade(float value)
    {
        brotherfadeSprite.color = new Color(brotherfadeSprite.color.r, brotherfadeSprite.color.g, brotherfadeSprite.color.b, value);
    }

    /// <summary>
    /// Swaps two books with two clicks. The first click lifts the book 20 units, and the second
    /// swaps it with the clicked book and checks the order. Clicks are ignored once the shelf is
    /// solved.
    /// </summary>
    void moveBook(string bName)
    {
        if (bookMoveFinFlg == false)
        {
            if (bSelectFlg == false)
            {
                bSelectFlg = true;

                for (int i = 0; i < books.Length; i++)
                {
                    if (books[i].name == bName)
                    {
                        // Blanking the lifted book's name marks the slot that the second book's
                        // name will fill.
                        for (int j = 0; j < books.Length; j++)
                        {
                            if (bookName[j] == bName)
                                bookName[j] = "";
                        }
                        selectPos = books[i].transform.localPosition;
                        selectedBook = books[i];
                        selectedBook.transform.localPosition = new Vector3(selectedBook.transform.localPosition.x, selectedBook.transform.localPosition.y + 20, selectedBook.transform.localPosition.z);
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < books.Length; i++)
                {
                    if (books[i].name == bName)
                    {
                        // Example: with [A,B,C,D,E], selecting B gives [A,"",C,D,E]. Clicking D
                        // then gives [A,"",C,B,E] and then [A,D,C,B,E]. Clicking B again finds no
                        // "B", so the blank gets B back.
                        for (int j = 0; j < books.Length; j++)
                        {
                            if (bookName[j] == bName)
                            {
                                bookName[j] = selectedBook.name;
                                break;
                            }
                        }

                        for (int j = 0; j < books.Length; j++)
                        {
                            if (bookName[j] == "")
                            {
                                bookName[j] = bName;
                                break;
                            }
                        }
                        replacePos = books[i].transform.localPosition;
                        replacedBook = books[i];
                        break;
                    }
                }

                // selectPos was taken before the lift, so the swapped book lands level. If the
                // same book is clicked twice, the second assignment wins and it returns to its
                // original spot.
                selectedBook.transform.localPosition = replacePos;
                replacedBook.transform.localPosition = selectPos;
                bSelectFlg = false;

                correctBookCheck();
            }
        }
    }

    /// <summary>
    /// Solved only when exactly five slots match correctBook.
    /// </summary>
    void correctBookCheck()
    {
        int correctNum = 0;

        for (int i = 0; i < bookName.Length; i++)
        {
            if (bookName[i] == correctBook[i])
                correctNum++;
        }

        if (correctNum == 5)
        {
            correctAnswerBook();
        }
    }

    /// <summary>
    /// Fades the overlay from 0.8 to 0 with no completion callback. The shelf is locked and counted
    /// as cleared at once, and flowerBookUp is enabled.
    /// </summary>
    void correctAnswerBook()
    {
        book3Fade.GetComponent<MeshRenderer>().enabled = true;
        iTween.ValueTo(this.gameObject, iTween.Hash(
            "from", 0.8f,
            "to", 0.0f,
            "time", 0.6f,
            "onupdate", "book3fade"
            ));

        bookMoveFinFlg = true;
        finFlg();
    }

    void book3fade(float value)
    {
        book3FadeSprite.color = new Color(book3FadeSprite.color.r, book3FadeSprite.color.g, book3FadeSprite.color.b, value);
    }

    /// <summary>
    /// Acts only after the shelf is solved, swapping the upper screen from "bookChest" to the named
    /// one.
    /// </summary>
    void flowerBookUp(string book)
    {
        if (bookMoveFinFlg)
        {
            upscreen.SendMessage("offScreen", "bookChest");
            upscreen.SendMessage("onScreen", book);
        }
    }

    /// <summary>
    /// Sets the first false entry, then rechecks the count; when all are already true, only the
    /// recheck runs.
    /// </summary>
    void finFlg()
    {
        for (int i = 0; i < clearFlgs.Length; i++)
        {
            if (!clearFlgs[i])
            {
                clearFlgs[i] = true;
                break;
            }
        }

        cleaCheak();
    }

    /// <summary>
    /// Counts true entries in clearFlgs; exactly three starts clear.
    /// </summary>
    void cleaCheak()
    {
        int i = 0;
        for (int j = 0; j < clearFlgs.Length; j++)
        {
            if (clearFlgs[j])
                i++;
        }

        if (i == 3)
        {
            StartCoroutine("clear");
        }
    }

    /// <summary>
    /// Waits one second, closes the "close" screen, places the gymnasium and runs talk step 0.
    /// </summary>
    IEnumerator clear()
    {
        yield return new WaitForSeconds(1.0f);
        upscreen.SendMessage("offScreen", "close");
        moveGymnasium();
        talk();
    }

    /// <summary>
    /// Only "cutter" has an effect. The first selection also enables cutterBody's collider, and a
    /// second selection clears only the flag.
    /// </summary>
    void useItemName(string itemName)
    {
        Debug.Log("receiveItem-----" + itemName);

        switch (itemName)
        {
            case "photo":
                break;

            case "hourglass":
                break;

            case "cutter":
                if (!cutterUseFlg)
                {
                    cutterUseFlg = true;
                    cutterBody.GetComponent<BoxCollider>().enabled = true;
                }
                else
                    cutterUseFlg = false;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Only "talk" acts, advancing the talk steps.
    /// </summary>
    void selifOff(string type)
    {
        switch (type)
        {
            case "talk":
                talk();
                break;
            case "common":
                break;
            default:
                break;
        }
    }
}
