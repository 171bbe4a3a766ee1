/*
 * Runs a clock puzzle that leads to a bear pickup. Battery and clock arms are picked through
 * useItemName toggles and applied by clockSet; once both are set, clockCheck spins the arms and
 * starts a chain of iTween fades. st2FadeIn and st2FadeOut call each other through oncomplete,
 * passing the target string along. The graffiti bear pulses until bearTap sets bearTapFlg; then
 * the real bear appears and its fade ends by enabling its collider. getBear reports the clear to
 * the upper screen.
 */
using UnityEngine;

public class stage2 : MonoBehaviour
{
    public GameObject stagemanager;
    public GameObject itemmanager;
    public GameObject upscreen;

    /// <summary>
    /// Each fade callback sets the alpha of one fixed entry: 0 clockfadeSprite, 1 gbaerfadeSprite,
    /// 2 baerfadeSprite, 3 dbaerSprite, 4 dbaerFadeSprite.
    /// </summary>
    public GameObject[] fadeObj;
    public GameObject clock;
    public GameObject[] clockarms;
    /// <summary>
    /// Raised by 30 on each clockAnimation call and reset to 30 once it reaches 360; for example
    /// 330 becomes 360, then 30.
    /// </summary>
    public float shortArmPos;
    public GameObject bear, bear_up, graffiti_bear;
    /// <summary>
    /// Set by bearTap; st2FadeOut reads it to decide whether the graffiti pulse repeats or ends.
    /// </summary>
    private bool bearTapFlg;
    /// <summary>
    /// Set by appearFlg after the first bear fade, so the next "bear" fade-out shows the bear
    /// instead.
    /// </summary>
    private bool appearBearFlg;

    /// <summary>
    /// Both must be true before clockCheck starts the animation.
    /// </summary>
    public bool batterySetCheck;
    public bool clockarmSetCheck;

    /// <summary>
    /// Item picked in the item bar, toggled by useItemName and cleared when the item is placed.
    /// </summary>
    public bool useBatteryCheck;
    public bool useClockarmCheck;

    // Use this for initialization
    void Start()
    {

    }

    /* =============================================================
     * 予めセットしておいたほうがよいアイテムを先にセットするための関数
     * ============================================================= */
    void clockSet()
    {
        // Each picked item is placed on its own, so either order works; clockCheck waits for both.
        if (useBatteryCheck)
        {
            batterySet();
        }

        if (useClockarmCheck)
        {
            clockarmSet();
        }
    }

    /* =============================================================
     * 電池をセットする関数
     * 使用チェックと使用したアイテムを削除する関数へのメッセージ送信とか
     * ============================================================= */
    void batterySet()
    {
        useBatteryCheck = false;
        itemmanager.SendMessage("deleatItem", "battery"); // 使用済み or リストから消す
        batterySetCheck = true;
        // clockCheck runs after each placement, so the second item placed starts the animation.
        clockCheck();
    }

    void clockarmSet()
    {
        useClockarmCheck = false;
        itemmanager.SendMessage("deleatItem", "clockarms");// 使用済み or リストから消す
        clockarmSetCheck= true;
        // The arms are shown only once placed.
        clockarms[0].SetActive(true);
        clockarms[1].SetActive(true);
        clockCheck();
    }

    /* ====================================================================
     * 時計の針と電池の使用チェックをし、時計のフェードインの関数に送る
     * ==================================================================== */
    void clockCheck()
    {
        if (batterySetCheck && clockarmSetCheck)
        {
            clockAnimation();
            st2FadeIn("clock");
        }
    }

    /// <summary>
    /// Fades a value from 0 to 1440 over 1.6 s, which is four full turns sent to armrotate.
    /// </summary>
    void clockAnimation()
    {
        if (shortArmPos < 360f)
        {
            shortArmPos = shortArmPos + 30;
        }
        else{
            shortArmPos = 30f;
        }

        iTween.ValueTo(this.gameObject, iTween.Hash(
            "from", 0.0f,
            "to", 1440.0f,
            "time", 1.6f,
            "onupdate", "armrotate"
            ));
    }

    void armrotate(float value)
    {
        // The short arm is drawn 30 degrees behind the long arm, both set as absolute angles.
        clockarms[0].transform.eulerAngles = new Vector3(0.0F, 0.0F, value - 30);
        clockarms[1].transform.eulerAngles = new Vector3(0.0F, 0.0F, value);
    }

    void timeCheck()
    {
    }

    /// <summary>
    /// The clock fades 0 to 1; "gbear" and "bear" fade fadeObj[1] 0 to 0.2. Each passes its target
    /// as oncompleteparams, so st2FadeOut receives the same string.
    /// </summary>
    void st2FadeIn(string fadeTarget)
    {
        switch (fadeTarget)
        {
            case "clock":
                iTween.ValueTo(this.gameObject, iTween.Hash(
                    "from", 0.0f,
                    "to", 1.0f,
                    "time", 0.6f,
                    "onupdate", "clockfadeSprite",
                    "oncomplete", "st2FadeOut",
                    "oncompletetarget", this.gameObject,
                    "oncompleteparams", fadeTarget
                    ));
                break;

            case "gbear":
                iTween.ValueTo(this.gameObject, iTween.Hash(
                    "from", 0.0f,
                    "to", 0.2f,
                    "time", 0.6f,
                    "onupdate", "gbaerfadeSprite",
                    "oncomplete", "st2FadeOut",
                    "oncompletetarget", this.gameObject,
                    "oncompleteparams", fadeTarget
                    ));
                break;

            case "bear":
                iTween.ValueTo(this.gameObject, iTween.Hash(
                    "from", 0.0f,
                    "to", 0.2f,
                    "time", 0.6f,
                    "onupdate", "gbaerfadeSprite",
                    "oncomplete", "st2FadeOut",
                    "oncompletetarget", this.gameObject,
                    "oncompleteparams", fadeTarget
                    ));
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Each case reverses its fade-in, and some branch into the next stage of the sequence.
    /// </summary>
    void st2FadeOut(string fadeTarget)
    {
        switch (fadeTarget)
        {
            // Fades the clock back out, then gbearFadeOn starts the graffiti stage.
            case "clock":
                iTween.ValueTo(this.gameObject, iTween.Hash(
                    "from", 1.0f,
                    "to", 0.0f,
                    "time", 0.6f,
                    "onupdate", "clockfadeSprite",
                    "oncomplete", "gbearFadeOn"
                    ));
                break;

            case "gbear":
                // If not tapped, fades to 0 and calls st2FadeIn("gbear") again, a 1.2 s pulse. If
                // tapped, it also fades fadeObj[2] from 1 to 0 and then calls appearBear.
                if (!bearTapFlg)
                {
                    iTween.ValueTo(this.gameObject, iTween.Hash(
                    "from", 0.2f,
                    "to", 0.0f,
                    "time", 0.6f,
                    "onupdate", "gbaerfadeSprite",
                    "oncomplete", "st2FadeIn",
                    "oncompletetarget", this.gameObject,
                    "oncompleteparams", fadeTarget
                    ));
                }
                else{
                    iTween.ValueTo(this.gameObject, iTween.Hash(
                        "from", 0.2f,
                        "to", 0.0f,
                        "time", 0.6f,
                        "onupdate", "gbaerfadeSprite"
                        ));
                    iTween.ValueTo(this.gameObject, iTween.Hash(
                        "from", 1.0f,
                        "to", 0.0f,
                        "time", 0.6f,
                        "onupdate", "baerfadeSprite",
                        "oncomplete", "appearBear",
                        "oncompletetarget", this.gameObject
                        ));
                }
                break;

            case "bear":
                // The first pass fades fadeObj[4] to 0.7, and appearFlg re-enters st2FadeIn. The
                // second fades it out and fades fadeObj[3] in over 0.4 s, then makes the bear
                // clickable.
                if (!appearBearFlg)
                {
                    iTween.ValueTo(this.gameObject, iTween.Hash(
                    "from", 0.0f,
                    "to", 0.7f,
                    "time", 0.2f,
                    "onupdate", "dbaerFadeSprite",
                    "oncomplete", "appearFlg"
                    ));
                }
                else{
                    iTween.ValueTo(this.gameObject, iTween.Hash(
                    "from", 0.7f,
                    "to", 0.0f,
                    "time", 0.2f,
                    "onupdate", "dbaerFadeSprite"
                    ));
                    iTween.ValueTo(this.gameObject, iTween.Hash(
                        "from", 0.0f,
                        "to", 1.0f,
                        "time", 0.4f,
                        "onupdate", "dbaerSprite",
                        "oncomplete", "bearColOn"
                        ));
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Enables fadeObj[2]'s collider before the first graffiti pulse.
    /// </summary>
    void gbearFadeOn()
    {
        fadeObj[2].GetComponent<BoxCollider>().enabled = true;
        st2FadeIn("gbear");
    }

    /// <summary>
    /// Only sets the flag; it takes effect when the current gbear fade-in ends and st2FadeOut reads
    /// it.
    /// </summary>
    void bearTap()
    {
        bearTapFlg = true;
    }

    void clockfadeSprite(float value)
    {
        tk2dSprite spr = fadeObj[0].GetComponent<tk2dSprite>();
        spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, value);
    }

    void gbaerfadeSprite(float value)
    {
        tk2dSprite spr = fadeObj[1].GetComponent<tk2dSprite>();
        spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, value);
    }

    void baerfadeSprite(float value)
    {
        tk2dSprite spr = fadeObj[2].GetComponent<tk2dSprite>();
        spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, value);
    }

    void dbaerSprite(float value)
    {
        tk2dSprite spr = fadeObj[3].GetComponent<tk2dSprite>();
        spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, value);
    }

    void dbaerFadeSprite(float value)
    {
        tk2dSprite spr = fadeObj[4].GetComponent<tk2dSprite>();
        spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, value);
    }

    /// <summary>
    /// Swaps the graffiti bear for the real one and starts its fade-in.
    /// </summary>
    void appearBear()
    {
        graffiti_bear.SetActive(false);
        bear.SetActive(true);
        st2FadeIn("bear");
    }

    void appearFlg()
    {
        appearBearFlg = true;
        st2FadeIn("bear");
    }

    void bearColOn()
    {
        bear.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Hides the bear and bear_up's renderer, sends onClearFlg and closes the upper screen named by
    /// objName.
    /// </summary>
    void getBear (string objName)
    {
        bear.SetActive(false);
        bear_up.GetComponent<Renderer>().enabled = false;
        bear_up.GetComponent<Renderer>().enabled = false;
        upscreen.SendMessage("onClearFlg");
        upscreen.SendMessage("offScreen", objName);
    }

    /// <summary>
    /// Picking the same item again unpicks it.
    /// </summary>
    void useItemName(string itemName)
    {
    Debug.Log("receiveItem-----" + itemName);

        switch (itemName)
        {
            case "battery":
                if (!useBatteryCheck)
                {
                    useBatteryCheck = true;
                }
                else
                    useBatteryCheck = false;
                break;

            case "clockarms": 
                if (!useClockarmCheck)
                {
                    useClockarmCheck = true;
                }
                else
                    useClockarmCheck = false;
                break;

            default:
                break;
        }
    }
    
    /// <summary>
    /// No type triggers anything here.
    /// </summary>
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
