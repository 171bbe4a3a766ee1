/*
 * Moves the displayed view between three corridor positions and three rooms by swapping the
 * transform positions of whole view objects with one stored on-screen spot. Start records that
 * spot, picks class-plate sprites from the active scene name and looks up scene-specific props.
 * inroom and outroom trade the corridor with a room's first view; roomchange and centerRoom rotate
 * among that room's views; corridorchange steps the corridor position with tweens, sprite swaps
 * and prop toggles. Each corridor step runs a blur that rises and falls through chained iTween
 * callbacks. The state shared across calls is CorridorView, RoomView and room, so the room methods
 * depend on inroom having set room first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

public class viewcahnge : MonoBehaviour {

    /// <summary>
    /// roomchange and centerRoom index 0 to 2, so each of these arrays needs at least three views;
    /// element 0 is the view shown on entering the room.
    /// </summary>
    public GameObject[] view_c1;
    public GameObject[] view_c2;
    public GameObject[] view_c3;
    /// <summary>
    /// Its position at Start becomes nPos, and while a room is shown it holds the slot that room's
    /// entry view vacated.
    /// </summary>
    public GameObject view_corridor;
    /// <summary>
    /// The entered room's view array, set by inroom and cleared to null by outroom.
    /// </summary>
    private GameObject[] room;
    /// <summary>
    /// Whichever view object sits at this position is the one on screen.
    /// </summary>
    private Vector3 nPos;
    private Vector3 roomPos;
    public int roomCount;
    /// <summary>
    /// 0 in the corridor and 1 to 3 after inroom.
    /// </summary>
    public int RoomNum;
    public int roomViewCount;
    /// <summary>
    /// Index into room of the view currently at nPos.
    /// </summary>
    public int RoomView;

    public int corridorViewCount;
    /// <summary>
    /// 0 near, 1 middle, 2 far; it also selects which room inroom enters.
    /// </summary>
    public int CorridorView;

    public GameObject bg_corridor_wall1;
    public GameObject bg_corridor_wall2;

    public GameObject[] classPlate;
    /// <summary>
    /// Show the two class names visible from the current corridor position; each corridor step
    /// shifts the pair by one class.
    /// </summary>
    public tk2dSprite cpSprite1;
    public tk2dSprite cpSprite2;
    public GameObject corridor;
    public GameObject[] corridorBtn;
    public GameObject ui;
	public GameObject mainCamera;
    BlurOptimized maincamerablur;
    /// <summary>
    /// Duration, target local x/y and uniform scale of the zoom tween played on back_btn from
    /// CorridorView 0.
    /// </summary>
    public float corridorMoveSpeed;
    public float corridorMoveX;
    public float corridorMoveY;
    public float corridorMoveScale;

    /// <summary>
    /// Scene name, set once in Start and compared with "st4" to "st10" to choose sprites and props.
    /// </summary>
    private string nStage;

    private GameObject paper;
    private GameObject sister;

    private GameObject planter4;
    private GameObject watering;

    GameObject st10_decoration1_a;
    GameObject st10_decoration1_b;

    // Use this for initialization
    void Start () {
		// Cached for blurStart and its callbacks, so Start must run before any corridorchange.
		maincamerablur = mainCamera.GetComponent<BlurOptimized>();

        // nPos is captured before anything moves, so it is the spot where the corridor first
        // appears.
        nPos = view_corridor.transform.position;

        nStage = SceneManager.GetActiveScene().name;
        RoomNum = 0;
        RoomView = 0;
        CorridorView = 0;
        
        // Scenes outside st4 to st10 keep their placed sprites until the first corridor step,
        // which uses class_3 names.
        if(nStage == "st4" || nStage == "st5" || nStage == "st6"){
            cpSprite1.SetSprite("class_2-1");
            cpSprite2.SetSprite("class_2-2");
        }else if(nStage == "st7" || nStage == "st8" || nStage == "st9" || nStage == "st10"){
            cpSprite1.SetSprite("class_1-1");
            cpSprite2.SetSprite("class_1-2");
        }
        // GameObject.Find only returns active objects, so these props must be active when the
        // scene starts; corridorchange uses them for the same stages.
        switch(nStage){
            case "st7":
                paper = GameObject.Find("paper");
                sister = GameObject.Find("sister");
                break;
            case "st8":
                planter4 = GameObject.Find("planter4");
                watering = GameObject.Find("watering");
                break;
            case "st10":
                st10_decoration1_a = GameObject.Find("st10_decoration1_a");
                st10_decoration1_b = GameObject.Find("st10_decoration1_b");
                break;
            default:
                break;

        }
    }
    void inroom()
    {
        // ui receives 1 on entering a room and 2 on leaving.
        ui.SendMessage("uimode", 1);
        switch (CorridorView)
        {
            // For CorridorView 0, the corridor moves to where view_c1[0] was and view_c1[0] moves
            // to nPos, so the two trade places. RoomView is not reset here; it relies on the 0 set
            // by Start or outroom.
            case 0:
                RoomNum = 1;
                roomPos = view_c1[0].transform.position;
                view_corridor.transform.position = roomPos;
                view_c1[0].transform.position = nPos;
                room = view_c1;
                break;
            case 1:
                RoomNum = 2;
                roomPos = view_c2[0].transform.position;
                view_corridor.transform.position = roomPos;
                view_c2[0].transform.position = nPos;
                room = view_c2;
                break;
            case 2:
                RoomNum = 3;
                roomPos = view_c3[0].transform.position;
                view_corridor.transform.position = roomPos;
                view_c3[0].transform.position = nPos;
                room = view_c3;
                break;
            // CorridorView outside 0 to 2 leaves room unchanged.
            default:
                break;
        }
    }
    void outroom()
    {
        ui.SendMessage("uimode", 2);
        // The current view, not necessarily view 0, takes the corridor's parked slot. Example:
        // enter (view0 at nPos, corridor at P0), press left (view0 to P1, view1 to nPos), leave
        // (view1 to P0). The off-screen slots end up permuted, but the set of positions is kept.
        room[RoomView].transform.position = view_corridor.transform.position;
        view_corridor.transform.position = nPos;
        RoomNum = 0;
        RoomView = 0;
        room = null;
    }
    /// <summary>
    /// left_btn cycles 0 to 1 to 2 to 0 and right_btn cycles 0 to 2 to 1 to 0; any other string
    /// does nothing.
    /// </summary>
    void roomchange(string direction)
    {
        switch (direction)
        {
            case "left_btn":
                switch (RoomView)
                {
                    case 0:
                        // The outgoing view must take the incoming view's position before the
                        // incoming one is moved to nPos, otherwise that off-screen slot would be
                        // lost.
                        room[RoomView].transform.position = room[RoomView + 1].transform.position;
                        RoomView = 1;
                        room[RoomView].transform.position = nPos;
                        break;
                    case 1:
                        room[RoomView].transform.position = room[RoomView + 1].transform.position;
                        RoomView = 2;
                        room[RoomView].transform.position = nPos;
                        break;
                    case 2:
                        // From view 2, RoomView - 2 is 0, which wraps the cycle back to the first
                        // view.
                        room[RoomView].transform.position = room[RoomView - 2].transform.position;
                        RoomView = 0;
                        room[RoomView].transform.position = nPos;
                        break;
                    default:
                        break;
                }
                break;
            case "right_btn":
                switch (RoomView)
                {
                    case 0:
                        room[RoomView].transform.position = room[RoomView + 2].transform.position;
                        RoomView = 2;
                        room[RoomView].transform.position = nPos;
                        break;
                    case 1:
                        room[RoomView].transform.position = room[RoomView - 1].transform.position;
                        RoomView = 0;
                        room[RoomView].transform.position = nPos;
                        break;
                    case 2:
                        room[RoomView].transform.position = room[RoomView - 1].transform.position;
                        RoomView = 1;
                        room[RoomView].transform.position = nPos;
                        break;
                    default:
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// Moves to view 1 from view 0 or 2 using the same position swap; it does nothing at view 1.
    /// </summary>
    void centerRoom()
    {
        switch (RoomView)
        {
            case 0:
                room[RoomView].transform.position = room[RoomView + 1].transform.position;
                RoomView = 1;
                room[RoomView].transform.position = nPos;
                break;
            case 2:
                room[RoomView].transform.position = room[RoomView - 1].transform.position;
                RoomView = 1;
                room[RoomView].transform.position = nPos;
                break;
            default:
                break;
        }
    }
    void corridorchange(string direction)
    {
		// The blur starts before the switch, so every call blurs, including presses that change
		// nothing (back at 2, near at 0).
		blurStart ();
        switch (direction)
        {
            case "back_btn":
                switch (CorridorView)
                {
                    case 0:     //廊下左
                        CorridorView = 1;
                        // Both tweens share corridorMoveSpeed and name corridorWall2Setactive on
                        // this object as their oncomplete. That reset returns the corridor to
                        // local zero and scale one, so the zoom only plays as a transition.
                        iTween.MoveTo(corridor, iTween.Hash("x", corridorMoveX, "y", corridorMoveY, "time", corridorMoveSpeed, "isLocal", true, "oncomplete", "corridorWall2Setactive", "oncompletetarget", this.gameObject));
                        iTween.ScaleTo(corridor, iTween.Hash("scale", new Vector3(corridorMoveScale, corridorMoveScale, 1.0f), "time", corridorMoveSpeed, "oncomplete", "corridorWall2Setactive", "oncompletetarget", this.gameObject));
                        corridorBtn[0].SetActive(true);
                        // Plates shift one class further: from x-1/x-2 to x-2/x-3.
                        if(nStage == "st4" || nStage == "st5" || nStage == "st6"){
                            cpSprite1.SetSprite("class_2-2");
                            cpSprite2.SetSprite("class_2-3");
                        }else if(nStage == "st7" || nStage == "st8" || nStage == "st9" || nStage == "st10"){
                            cpSprite1.SetSprite("class_1-2");
                            cpSprite2.SetSprite("class_1-3");
                        }else{
                            cpSprite1.SetSprite("class_3-2");
                            cpSprite2.SetSprite("class_3-3");
                        }
                        // Props that belong only to the near view are hidden; in st10 the two
                        // decorations swap which renderer is on.
                        classPlate[2].GetComponent<Renderer>().enabled = false;
                        switch(nStage){
                            case "st7":
                                paper.SetActive(false);
                                sister.SetActive(false);
                                break;
                            case "st8":
                                planter4.SetActive(false);
                                if(watering != null){
                                    watering.SetActive(false);
                                }
                                break;
                            case "st10":
                                st10_decoration1_a.GetComponent<MeshRenderer>().enabled = false;
                                st10_decoration1_b.GetComponent<MeshRenderer>().enabled = true;
                                break;
                            default:
                                break;
                        }
                        break;
                    case 1:     //廊下中央
                        CorridorView = 2;
                        // The step from 1 to 2 swaps the wall backgrounds with no tween. Only
                        // cpSprite1 changes, and cpSprite2 keeps x-3 from the previous step.
                        bg_corridor_wall2.SetActive(false);
                        bg_corridor_wall1.SetActive(true);
                        corridorBtn[1].SetActive(false);
                        if(nStage == "st4" || nStage == "st5" || nStage == "st6"){
                            cpSprite1.SetSprite("class_2-3");
                        }else if(nStage == "st7" || nStage == "st8" || nStage == "st9" || nStage == "st10"){
                            cpSprite1.SetSprite("class_1-3");
                        }else{
                            cpSprite1.SetSprite("class_3-3");
                        }
                        break;
                    default:
                        break;
                }

                break;
            case "near_btn":
                switch (CorridorView)
                {
                    case 1:     //廊下中央
                        CorridorView = 0;
                        // Tweens wall2 to (-127, 68) at 0.7 scale; corridorWall2Setactive later
                        // puts it back at (-120, 65) and scale 1.
                        iTween.MoveTo(bg_corridor_wall2, iTween.Hash("x", -127f, "y", 68f, "time", corridorMoveSpeed, "isLocal", true, "oncomplete", "corridorWall2Setactive"));
                        iTween.ScaleTo(bg_corridor_wall2, iTween.Hash("scale", new Vector3(0.7f, 0.7f, 1.0f), "time", corridorMoveSpeed));
                        corridorBtn[0].SetActive(false);
                        if(nStage == "st4" || nStage == "st5" || nStage == "st6"){
                            cpSprite1.SetSprite("class_2-1");
                            cpSprite2.SetSprite("class_2-2");
                        }else if(nStage == "st7" || nStage == "st8" || nStage == "st9" || nStage == "st10"){
                            cpSprite1.SetSprite("class_1-1");
                            cpSprite2.SetSprite("class_1-2");
                        }else{
                            cpSprite1.SetSprite("class_3-1");
                            cpSprite2.SetSprite("class_3-2");
                        }
                        // Restores the props and classPlate[2] that back_btn hid when leaving view
                        // 0.
                        switch(nStage){
                            case "st7":
                                paper.SetActive(true);
                                sister.SetActive(true);
                                break;
                            case "st8":
                                planter4.SetActive(true);
                                if(watering != null){
                                    watering.SetActive(true);
                                }
                                break;
                            case "st10":
                                st10_decoration1_a.GetComponent<MeshRenderer>().enabled = true;
                                st10_decoration1_b.GetComponent<MeshRenderer>().enabled = false;
                                break;
                            default:
                                break;
                        }
                        classPlate[2].GetComponent<Renderer>().enabled = true;
                        break;
                    case 2:     //遠く
                        CorridorView = 1;
                        // Undoes the step from 1 to 2: walls swap back and corridorBtn[1] returns.
                        bg_corridor_wall2.SetActive(true);
                        bg_corridor_wall1.SetActive(false);
                        corridorBtn[1].SetActive(true);
                        if(nStage == "st4" || nStage == "st5" || nStage == "st6"){
                            cpSprite1.SetSprite("class_2-2");
                            cpSprite2.SetSprite("class_2-3");
                        }else if(nStage == "st7" || nStage == "st8" || nStage == "st9" || nStage == "st10"){
                            cpSprite1.SetSprite("class_1-2");
                            cpSprite2.SetSprite("class_1-3");
                        }else{
                            cpSprite1.SetSprite("class_3-2");
                            cpSprite2.SetSprite("class_3-3");
                        }
                        break;
                    default:
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// Snaps the corridor and wall2 back to rest values so the next tween starts from a known
    /// state; wall2 keeps its z.
    /// </summary>
    void corridorWall2Setactive(){
        bg_corridor_wall2.SetActive(true);
        corridor.transform.localPosition = Vector3.zero;
        corridor.transform.localScale = Vector3.one;
        bg_corridor_wall2.transform.localPosition = new Vector3(-120f,65f,bg_corridor_wall2.transform.localPosition.z);
        bg_corridor_wall2.transform.localScale = Vector3.one;
    }
	/// <summary>
	/// Blur size rises from 0 to 15 over 0.5 s through blurIn each update. blurOff then lowers it
	/// from 15 to 0 over another 0.5 s through blurOut, and blurFin turns the effect off, about 1 s
	/// in all.
	/// </summary>
	void blurStart(){
        maincamerablur.enabled = true;
		iTween.ValueTo (this.gameObject, iTween.Hash (
			"from", 0f,
			"to", 15f,
			"time", 0.5f,
			"onupdate", "blurIn",
			"oncomplete", "blurOff"
		));
	}
	/// <summary>
	/// blurIn and blurOut both write the tweened value straight to blurSize; they exist as separate
	/// onupdate targets.
	/// </summary>
	void blurIn (float value) {
        maincamerablur.blurSize = value;
	}
	void blurOut (float value) {
        maincamerablur.blurSize = value;
	}
	void blurOff () {
		iTween.ValueTo (this.gameObject, iTween.Hash (
			"from", 15f,
			"to", 0f,
			"time", 0.5f,
			"onupdate", "blurOut",
			"oncomplete", "blurFin"
		));
	}
	/// <summary>
	/// Runs once the size is back at 0, turning the effect off until the next blurStart enables it.
	/// </summary>
	void blurFin () {
        maincamerablur.enabled = false;
	}
}
