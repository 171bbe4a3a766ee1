/*
 * Raises one tagged overlay at a time to upPos, together with the bg backing and a close button,
 * and puts it back when it is closed. Only one saved position (nPos) and one name (upObj) exist,
 * so opening a second overlay first closes the current one. Each open and each ordinary close
 * sends arrowEnable to ui once, which keeps its toggle in step with upStates.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class upscreen : MonoBehaviour {

    public GameObject stagemanager;
    public GameObject ui;
    public GameObject itemManager;
    public GameObject[] upscreens;
    public GameObject bg;
	public GameObject closebtn;

    private Vector3 nPos;
    private string upObj;
    private Vector3 bgnPos;
    public bool clearFlg;
    public bool upStates;
    public bool itemUpStates;

    Vector3 upPos = new Vector3(320f,550f,0f);

    void Start()
    {
        // FindGameObjectsWithTag returns only active objects, so an overlay that is inactive at
        // start is never raised.
        upscreens = GameObject.FindGameObjectsWithTag("upscreen");
        bgnPos = bg.transform.position;
    }
    void onScreen(string usName)
    {
        if(SceneManager.GetActiveScene().name == "st6"){
            if(usName == "st6_sheet")
            {
                stagemanager.SendMessage("boardMarkUp");
            }
        }
        itemManager.SendMessage("onScreenFlg");
        // When switching between overlays, upStates goes false here, offScreen flips it back to
        // true and sends arrowEnable to restore the controls, and the end of this method dims them
        // again. offScreen has to run before upObj is overwritten below, because it uses upObj to
        // find the overlay to return.
        if (upStates == true){
            upStates = false;
            offScreen(upObj);
        }else{
            upStates = true;
        }
        bg.transform.position = new Vector3(upPos.x, upPos.y, bg.transform.position.z);
        closebtn.SetActive(true);
        // The overlay's name is the given name plus "_up"; if no overlay matches, nPos keeps its
        // old value and nothing moves.
        upObj = usName + "_up";
        for(int i=0;i<upscreens.Length;i++){
            if(upscreens[i].name == upObj){
                nPos = upscreens[i].transform.position;
                upscreens[i].transform.position = new Vector3(upPos.x, upPos.y, upscreens[i].transform.position.z);
                break;
            }
        }
        ui.SendMessage("arrowEnable");
    }
    void offScreen(string osName)
    {
        if(SceneManager.GetActiveScene().name == "st6"){
            if (osName == "st6_sheet_up" || upObj == "st6_sheet_up")
            {
                stagemanager.SendMessage("boardMarkUp");
            }
        }
        if (itemUpStates == true){
            offItemUp();
            itemManager.SendMessage("unUseItem");
        }
        itemManager.SendMessage("offScreenFlg");
        if (upStates == true){
            upStates = false;
        }else{
            upStates = true;
        }
        // A pending clear sends stageclear instead of arrowEnable and then resets the flag.
        if (clearFlg == true)
        {
            for(int i=0;i<upscreens.Length;i++){
                if(upscreens[i].name == upObj){
                    upscreens[i].transform.position = nPos;
                    break;
                }
            }
            bg.transform.position = bgnPos;
			closebtn.SetActive(false);

            stagemanager.SendMessage("stageclear");
            clearFlg = false;
        }else{
            for(int i=0;i<upscreens.Length;i++){
                if(upscreens[i].name == upObj){
                    upscreens[i].transform.position = nPos;
                    break;
                }
            }
            bg.transform.position = bgnPos;
			closebtn.SetActive(false);
            ui.SendMessage("arrowEnable");
        }
    }
    void onItemUp()
    {
        itemUpStates = true;
    }
    void offItemUp()
    {
        itemUpStates = false;
    }
    void onClearFlg()
    {
        clearFlg = true;
    }
}
