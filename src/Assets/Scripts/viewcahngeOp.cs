/*
 * Swaps the local positions of two views and switches which of two arrows is shown when the left
 * or right button name arrives, counting the recognised presses in viewState.
 */
using UnityEngine;

public class viewcahngeOp : MonoBehaviour {

    public opmanager opm;

    public GameObject[] view;
    public GameObject[] arrow;
    public int viewState;

    private Vector3 viewPos;
    private Vector3 SubPos;
    // Use this for initialization
    void Start () {
        // Both starting positions are captured once, so each press places the views only at these
        // two spots.
        viewPos = view[0].transform.localPosition;
        SubPos = view[1].transform.localPosition;
    }

    void opViewChange(string aName)
    {
        switch (aName)
        {
            case "left_btn":
                viewState++;
                view[0].transform.localPosition = SubPos;
                view[1].transform.localPosition = viewPos;
                arrow[0].SetActive(false);
                arrow[1].SetActive(true);
                break;
            case "right_btn":
                viewState++;
                view[0].transform.localPosition = viewPos;
                view[1].transform.localPosition = SubPos;
                arrow[1].SetActive(false);
                arrow[0].SetActive(true);
                break;
            default:
                break;
        }

        // Starting from 0, the third recognised press (for example left, right, left) calls
        // sisterIn; later presses push viewState past 3, so this check does not fire again unless
        // viewState is lowered.
        if(viewState == 3){
            opm.sisterIn();
        }
    }
}
