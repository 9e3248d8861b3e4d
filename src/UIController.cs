/*
 * Tracks which of two weapon icons is current and, on each switch, animates the two sizes and
 * swaps the roles.
 */
using UnityEngine;

public partial class UIController : MonoBehaviour {
    public GameObject primaryWeaponObject;
    public GameObject secondaryWeaponObject;
    public GameObject currentWeaponSelected;
    public GameObject nextWeaponSelected;

    void Start()
    {
        // Start overwrites any inspector values, so the primary weapon icon always begins as
        // current.
        currentWeaponSelected = primaryWeaponObject;
        nextWeaponSelected = secondaryWeaponObject;
    }

    /// <summary>
    /// Shrinks the current icon to 0.8 and grows the next to full size over 0.5 seconds, then swaps
    /// the two, so calls alternate.
    /// </summary>
    public void Switch()
    {
        iTween.ScaleTo(currentWeaponSelected, new Vector3(.8f, .8f, .8f), .5f);
        iTween.ScaleTo(nextWeaponSelected, Vector3.one, .5f);

        GameObject tmp = currentWeaponSelected;

        currentWeaponSelected = nextWeaponSelected;
        nextWeaponSelected = tmp;
    }

    // Update is called once per frame
    void Update () {
		
	}
}
