/*
 * Moves the menu camera between fixed viewpoints with iTween, one per menu screen. Position tweens
 * use the configured ease and timeForTween, while rotation tweens use timeForRotation and iTween's
 * default easing, so the two motions can finish at different times. Start captures the opening
 * pose for MainMenu and finds the upgrade screen controller that CharacterScreen relies on. Which
 * character or weapon viewpoint is chosen comes from the indices in the shared game saves.
 */
using UnityEngine;

public partial class MenuCamera : MonoBehaviour {

    public Transform weaponTarget, equipmentCameraTransform, defaultWeaponCameraPos;
    public Transform[] characterTargets, weaponTargets;
    UpgradeScreenController upgradeScreenController;
    public float touchSensitivity = 10.00f, dstFromTarget = 2f;
    public iTween.EaseType easeType = iTween.EaseType.easeInQuart;
    public float timeForTween = 1.2f, timeForRotation = 1.5f;
    public Vector2 pitchMinMax = new Vector2(-40, 85);
    public float rotationSmoothTime = .12f;
    /// <summary>
    /// Set once in Start; MainMenu tweens back to this pose.
    /// </summary>
    Vector3 defaultCameraPos;
    Vector3 defaultCameraRot;

    // Camera viewing handler
    bool interactable = true;

	// Use this for initialization
	void Start ()
    {
        // Read before any tween runs, so it records the scene's starting camera pose rather than a
        // mid-flight one.
        defaultCameraPos = transform.position;
        defaultCameraRot = transform.rotation.eulerAngles;

        // Requires an object named "UpgradeScreen" with this component; if it is missing,
        // CharacterScreen fails when it reads selectingSecondaryWeapon.
        upgradeScreenController = GameObject.Find("UpgradeScreen").GetComponent<UpgradeScreenController>();

	}

    public void WeaponScreen()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("position", weaponTarget.position, "time", timeForTween, "easetype", easeType));
        // Only WeaponScreen and the two non-front branches of CharacterScreen clear interactable;
        // ShowFrontPlayer and MainMenu leave it unchanged.
        interactable = false;
    }

    public void CharacterScreen()
    {
        // When the upgrade screen is picking a secondary weapon, the camera frames that weapon;
        // otherwise it frames a character.
        if (!upgradeScreenController.selectingSecondaryWeapon)
        {
            // A browsed character other than the active one gets its own viewpoint from
            // characterTargets; the active one uses the front equipment view.
            if (GameController.current.GetGameStatus().gameSaves.currentPlayer != GameController.current.GetGameStatus().gameSaves.currentMenuPlayer)
            {
                // currentMenuPlayer must be a valid index into characterTargets, so the array
                // needs one entry per selectable player.
                iTween.MoveTo(this.gameObject, iTween.Hash("position", characterTargets[GameController.current.GetGameStatus().gameSaves.currentMenuPlayer].position, "time",timeForTween, "easetype", easeType));
                iTween.RotateTo(this.gameObject, characterTargets[GameController.current.GetGameStatus().gameSaves.currentMenuPlayer].rotation.eulerAngles, timeForRotation);
                interactable = false;
            }
            else
            {
                ShowFrontPlayer();
            }
            
        }
        else
        {
            Debug.Log("currentmenusecondaryweapon" + GameController.current.GetGameStatus().gameSaves.currentMenuSecondaryWeapon);
            Debug.Log("currentsecondaryweapon" + GameController.current.GetGameStatus().gameSaves.currentSecondaryWeapon);
            // currentMenuSecondaryWeapon indexes weaponTargets in the same way, so each secondary
            // weapon needs a matching transform.
            iTween.MoveTo(this.gameObject, iTween.Hash("position", weaponTargets[GameController.current.GetGameStatus().gameSaves.currentMenuSecondaryWeapon].position, "time", timeForTween, "easetype", easeType));
            iTween.RotateTo(this.gameObject, weaponTargets[GameController.current.GetGameStatus().gameSaves.currentMenuSecondaryWeapon].rotation.eulerAngles, timeForRotation);
            interactable = false;
        }
    }

    public void ShowFrontPlayer()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("position", equipmentCameraTransform.position, "time", timeForTween, "easetype", easeType));
        iTween.RotateTo(this.gameObject, equipmentCameraTransform.rotation.eulerAngles, timeForRotation);
    }

    public void MainMenu()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("position", defaultCameraPos, "time", timeForTween, "easetype", easeType));
        iTween.RotateTo(this.gameObject, defaultCameraRot, timeForRotation);
    }

}
