/*
 * Moves overlay panels between their stored resting positions and the fixed centerPos point, swaps
 * between the room and corridor control sets, and dims or restores the touch controls while an
 * overlay is up. Start records each panel's resting position, and every Off method puts the panel
 * back there, so Start must run before any On or Off call. uimode stores the active set in
 * uiModeNum, and arrowEnable reads it to decide which controls to toggle. No handler here is
 * called from inside the class; each is reached by its method name, as with SendMessage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class uimanager : MonoBehaviour
{
    public GameObject stagemanager;
    private bool upScreenFlg;
    public GameObject door;
    public GameObject corridor_ui;
    public GameObject room_ui;
    public GameObject room_r;
    public GameObject room_l;
    public GameObject menuBtn;
    public GameObject menu;
    private Vector3 nMenuPos;
    public GameObject tresure;
    private Vector3 nTresurePos;
    public GameObject hint;
    private Vector3 nHintPos;
    public int uiModeNum = 2;
    Vector3 centerPos = new Vector3(320f,480f,0f);
    public float alpha = 0.5f;

    void Awake(){
		// タッチ領域調整
		Vector3 viewPointPos = new Vector3 (0f, 100f, 0f);
		// Converts the screen point 100 pixels above the bottom-left corner to world space and
		// keeps only its y, so this object sits at that height for any camera size while its x and
		// z stay unchanged.
		Vector3 pos = Camera.main.ScreenToWorldPoint (viewPointPos);
		this.gameObject.transform.position = new Vector3 (this.gameObject.transform.position.x, pos.y, this.gameObject.transform.position.z);
        // The op and ed scenes are skipped here and in Start, so those scenes do not need
        // corridor_ui, menu, tresure or hint assigned.
        if(SceneManager.GetActiveScene().name != "op" && SceneManager.GetActiveScene().name != "ed"){
            corridor_ui.SetActive(true);
        }
    }
    // Use this for initialization
    void Start()
    {
        if(SceneManager.GetActiveScene().name != "op" && SceneManager.GetActiveScene().name != "ed"){
            nMenuPos = menu.transform.position;
            nTresurePos = tresure.transform.position;
            nHintPos = hint.transform.position;
        }
    }
    void uimode(int mode)
    {
        // Mode 1 shows the room controls and hides the corridor controls, and mode 2 does the
        // reverse; any other value, including 3, changes nothing and leaves uiModeNum as it was.
        switch (mode)
        {
            case 1:
                room_ui.SetActive(true);
                corridor_ui.SetActive(false);
                uiModeNum = 1;
                break;
            case 2:
                room_ui.SetActive(false);
                corridor_ui.SetActive(true);
                uiModeNum = 2;
                break;
            case 3:
                break;
            default:
                break;
        }
    }
    void menuContents(string contents)
    {
        // Passes the chosen entry unchanged to stagemanager, calling its menuContents by name.
        this.stagemanager.SendMessage("menuContents", contents);
    }
    void menuOn()
    {
       
        // Only x and y come from centerPos, so the menu keeps its own depth; the same holds for
        // tresure and hint.
        menu.transform.position = new Vector3(centerPos.x, centerPos.y, nMenuPos.z);
    }
    void menuOff()
    {
        menu.transform.position = nMenuPos;
    }
    void tresureOn()
    {
        tresure.transform.position = new Vector3(centerPos.x, centerPos.y, nTresurePos.z);
    }
    void tresureOff()
    {
        tresure.transform.position = nTresurePos;
    }
    void hintOn()
    {
		// Opening the hint sends the menu back to its resting spot, and hintOff moves the menu to
		// centerPos again, so the pair expects the menu to be open before hintOn.
		menu.transform.position = nMenuPos;
		hint.transform.position = new Vector3(centerPos.x, centerPos.y, nHintPos.z);
    }
	void hintOff()
	{
		hint.transform.position = nHintPos;
		menu.transform.position = new Vector3(centerPos.x, centerPos.y, nMenuPos.z);
	}
    void arrowEnable()
    {
        tk2dSprite spRr;
        tk2dSprite spRl;
        tk2dSprite spmd;
        spRr = room_r.GetComponent<tk2dSprite>();
        spRl = room_l.GetComponent<tk2dSprite>();
        spmd = menuBtn.GetComponent<tk2dSprite>();
        // upScreenFlg flips on every call, so calls must come in pairs: from the initial false,
        // the first call disables the door and menu colliders and drops the menu button to alpha
        // (0.5 by default), and the second restores the colliders and full opacity.
        if (upScreenFlg == true)
        {
            door.GetComponent<BoxCollider>().enabled = true;
            menuBtn.GetComponent<BoxCollider>().enabled = true;
            spmd.color = new Color(spmd.color.r, spmd.color.g, spmd.color.b, 1.0f);
            // If uiModeNum changes between the dimming call and the restoring call, the second
            // call acts on a different control set than the first.
            switch (uiModeNum)
            {
                case 1:
                    room_r.GetComponent<BoxCollider>().enabled = true;
                    room_l.GetComponent<BoxCollider>().enabled = true;
                    spRr.color = new Color(spRr.color.r, spRr.color.g, spRr.color.b, 1.0f);
                    spRl.color = new Color(spRl.color.r, spRl.color.g, spRl.color.b, 1.0f);
                    break;
                case 2:
                    corridor_ui.SetActive(true);
                    break;
                default:
                    break;
            }
            upScreenFlg = false;
        }else{
            door.GetComponent<BoxCollider>().enabled = false;
            menuBtn.GetComponent<BoxCollider>().enabled = false;
            spmd.color = new Color(spmd.color.r, spmd.color.g, spmd.color.b, alpha);
            switch (uiModeNum)
            {
                case 1:
                    room_r.GetComponent<BoxCollider>().enabled = false;
                    room_l.GetComponent<BoxCollider>().enabled = false;
                    spRr.color = new Color(spRr.color.r, spRr.color.g, spRr.color.b, alpha);
                    spRl.color = new Color(spRl.color.r, spRl.color.g, spRl.color.b, alpha);
                    break;
                case 2:
                    corridor_ui.SetActive(false);
                    break;
                default:
                    break;
            }
            upScreenFlg = true;
        }
    }
}
