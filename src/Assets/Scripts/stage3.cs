/*
 * Runs a four-pin combination lock and the chest behind it. keyOperation moves one pin per press
 * through four heights, up to the top and then back down. keyCheck compares all positions with
 * correctAnswer after each press, and a full match disables the pins, fades the lock and pins out
 * and hides the lock. openChest and getPhoto swap the chest sprite, show the photo and report the
 * clear to the upper screen.
 */
using UnityEngine;

public class stage3 : MonoBehaviour {
    public GameObject stagemanager;
    public GameObject itemmanager;
    public GameObject upscreen;

    public GameObject key;
    private tk2dSprite keySprite;

    public GameObject[] keyBtn;
    public tk2dSprite[] keyBtnSprite;
    /// <summary>
    /// Height step of each pin, 0 to 3, mapped to keyPos0 to keyPos3.
    /// </summary>
    public int[] keyBtnPos;

    /// <summary>
    /// Local y for height steps 0 to 3.
    /// </summary>
    public float keyPos0 = -100.0f, keyPos1 = -73.0f, keyPos2 = -45.00f, keyPos3 = -19.50f;
    /// <summary>
    /// Per pin: true moves it up on the next press, false moves it down.
    /// </summary>
    public bool[] upDownFlg;
    public int[] correctAnswer;

    public tk2dSprite chestSprite;
    public GameObject photo;
    public tk2dSpriteCollectionData chestdata;

    // Use this for initialization
    void Start () {
	
	}

    /// <summary>
    /// Finds the pin by name and moves it one step. A pin at 0 going up goes 0, 1, 2, 3; reaching 3
    /// flips it down, 3, 2, 1, 0, and reaching 0 flips it back.
    /// </summary>
    void keyOperation(string keyName)
    {
        for (int i = 0; i < keyBtn.Length; i++)
        {
            if (keyBtn[i].name == keyName)
            {
                if (upDownFlg[i])
                {
                    switch (keyBtnPos[i])
                    {
                        case 0:
                            keyBtnPos[i]++;
                            keyBtn[i].transform.localPosition = new Vector3(keyBtn[i].transform.localPosition.x, keyPos1, keyBtn[i].transform.localPosition.z);
                            break;
                        case 1:
                            keyBtnPos[i]++;
                            keyBtn[i].transform.localPosition = new Vector3(keyBtn[i].transform.localPosition.x, keyPos2, keyBtn[i].transform.localPosition.z);
                            break;
                        case 2:
                            keyBtnPos[i]++;
                            keyBtn[i].transform.localPosition = new Vector3(keyBtn[i].transform.localPosition.x, keyPos3, keyBtn[i].transform.localPosition.z);
                            upDownFlg[i] = false;
                            break;
                        // A step outside 0 to 2 while going up leaves the pin in place.
                        default:
                            break;
                    }
                }
                else
                {
                    switch (keyBtnPos[i])
                    {
                        case 1:
                            keyBtnPos[i]--;
                            keyBtn[i].transform.localPosition = new Vector3(keyBtn[i].transform.localPosition.x, keyPos0, keyBtn[i].transform.localPosition.z);
                            upDownFlg[i] = true;
                            break;
                        case 2:
                            keyBtnPos[i]--;
                            keyBtn[i].transform.localPosition = new Vector3(keyBtn[i].transform.localPosition.x, keyPos1, keyBtn[i].transform.localPosition.z);
                            break;
                        case 3:
                            keyBtnPos[i]--;
                            keyBtn[i].transform.localPosition = new Vector3(keyBtn[i].transform.localPosition.x, keyPos2, keyBtn[i].transform.localPosition.z);
                            break;
                        default:
                            break;
                    }
                }
                // Checks after the press, and stops at the first pin with a matching name.
                keyCheck();
                break;
            }
        }
    }

    /// <summary>
    /// Solved only with exactly four matches; the loop runs over correctAnswer, so keyBtnPos must
    /// be at least that long.
    /// </summary>
    void keyCheck()
    {
        int correctCheck = 0;
        for (int i = 0; i < correctAnswer.Length; i++)
        {
            if (keyBtnPos[i] == correctAnswer[i])
                correctCheck++;
        }

        if (correctCheck == 4)
        {
            // keylockFade uses keySprite, which is fetched only here.
            keySprite = key.GetComponent<tk2dSprite>();
            for (int i = 0; i < keyBtn.Length; i++)
            {
                keyBtn[i].GetComponent<BoxCollider>().enabled = false;
            }
            // Fades from 1 to 0 over 0.8 s, then unlock hides the lock.
            iTween.ValueTo(this.gameObject, iTween.Hash(
                "from", 1.0f,
                "to", 0.0f,
                "time", 0.8f,
                "onupdate", "keylockFade",
                "oncomplete", "unlock"
                ));
        }
        else
            correctCheck = 0;
    }

    /// <summary>
    /// Needs at least four entries in keyBtnSprite.
    /// </summary>
    void keylockFade(float value)
    {
        keySprite.color = new Color(keySprite.color.r, keySprite.color.g, keySprite.color.b, value);
        keyBtnSprite[0].color = new Color(keyBtnSprite[0].color.r, keyBtnSprite[0].color.g, keyBtnSprite[0].color.b, value);
        keyBtnSprite[1].color = new Color(keyBtnSprite[1].color.r, keyBtnSprite[1].color.g, keyBtnSprite[1].color.b, value);
        keyBtnSprite[2].color = new Color(keyBtnSprite[2].color.r, keyBtnSprite[2].color.g, keyBtnSprite[2].color.b, value);
        keyBtnSprite[3].color = new Color(keyBtnSprite[3].color.r, keyBtnSprite[3].color.g, keyBtnSprite[3].color.b, value);
    }

    void unlock()
    {
        key.SetActive(false);
    }

    /// <summary>
    /// Switches the chest sprite to "bg_chest-open" from chestdata and shows the photo.
    /// </summary>
    void openChest()
    {
        chestSprite.SetSprite(chestdata, "bg_chest-open");
        photo.SetActive(true);
    }

    /// <summary>
    /// Reports the clear and closes the "key_up" upper screen.
    /// </summary>
    void getPhoto()
    {
        upscreen.SendMessage("onClearFlg");
        upscreen.SendMessage("offScreen", "key_up");
    }

    void selifOff(string type)
    {
        switch (type)
        {
            case "talk":
                break;
            case "common":
                break;
            default:
                break;
        }
    }
}
