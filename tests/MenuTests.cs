/*
 * Two menu tests. In the first, clicking a skin button must save that skin's index as the current
 * player and put its material on the menu character. In the second, the menu camera flies to a
 * target picked by the saved menu player, the secondary-weapon flag and the saved secondary
 * weapon, then flies back to its starting pose. Each step gives the flight 1.6 simulated seconds.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests {
    [Fact]
    public void SkinButtonsSetThePlayersLook() {
        TestWorld.Boot();
        // The static, non-public onSkinSelect event is cleared first. Static fields outlive a
        // single test, so handlers subscribed to it elsewhere are dropped before this test's
        // SkinController is added.
        typeof(SkinController).GetField("onSkinSelect", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        SkinnedMeshRenderer character = new GameObject("MenuCharacter").AddComponent<SkinnedMeshRenderer>();
        new GameObject("SkinController").AddComponent<SkinController>().menuCharacter = character;
        Transform skins = new GameObject("Skins", typeof(RectTransform)).transform;
        Material[] materials = { new Material(), new Material(), new Material() };
        // The loop starts at 1, so materials[0] is never used. Buttons Skin1 and Skin2 carry
        // skinIndex 1 and 2 and the material at that same index, so each assertion can pair an
        // index with its material.
        for (int i = 1; i < 3; i++) {
            SkinProperties skin = ScreensPopupsTests.AddButton(skins, "Skin" + i).gameObject.AddComponent<SkinProperties>();
            Serialized.Set(skin, "skinMaterial", materials[i]);
            Serialized.Set(skin, "skinIndex", i);
        }
        ScreensPopupsTests.Click("Skin2");
        Assert.Equal((2, materials[2]), (BootSaveTests.Saved().currentPlayer, character.material));
        ScreensPopupsTests.Click("Skin1");
        Assert.Equal((1, materials[1]), (BootSaveTests.Saved().currentPlayer, character.material));
    }

    /// <summary>
    /// Each target sits at (x, 1, 0) with its own yaw, so the camera's final position and rotation
    /// show which target was chosen.
    /// </summary>
    static Transform Target(float x, float yaw) {
        Transform target = new GameObject("Target").transform;
        target.position = new Vector3(x, 1, 0);
        target.eulerAngles = new Vector3(0, yaw, 0);
        return target;
    }

    /// <summary>
    /// The position must match by Vector3's == operator, and the rotation must lie within 0.01
    /// degree of the expected Euler angles; a failure message shows the actual position.
    /// </summary>
    static void FliesTo(MenuCamera camera, Vector3 position, Vector3 euler) {
        Host.Run(1.6f);
        Assert.True(camera.transform.position == position, camera.transform.position.ToString());
        Assert.InRange(Quaternion.Angle(camera.transform.rotation, Quaternion.Euler(euler)), 0f, 0.01f);
    }

    [Fact]
    public void MenuCameraFliesBetweenViews() {
        GameSaves saves = TestWorld.Boot().GetGameStatus().gameSaves;
        UpgradeScreenController screen = new GameObject("UpgradeScreen", typeof(CanvasGroup)).AddComponent<UpgradeScreenController>();
        MenuCamera camera = new GameObject("MenuCamera").AddComponent<MenuCamera>();
        camera.transform.position = new Vector3(0, 5, -10);
        camera.transform.eulerAngles = new Vector3(20, 0, 0);
        camera.weaponTarget = Target(1, 0);
        camera.equipmentCameraTransform = Target(2, 30);
        camera.characterTargets = new[] { Target(3, 60), Target(4, 90), Target(5, 120) };
        camera.weaponTargets = new[] { Target(6, 150), Target(7, 180) };
        // One frame runs before the first flight. MainMenu is later expected to return the camera
        // to the pose set above.
        Host.Frame();

        camera.WeaponScreen();
        // The weapon view takes the target's position, but the expected rotation keeps the
        // camera's own (20, 0, 0) rather than the target's zero angles.
        FliesTo(camera, new Vector3(1, 1, 0), new Vector3(20, 0, 0));
        saves.currentMenuPlayer = 2;
        camera.CharacterScreen();
        // Menu player 2 selects characterTargets[2], which sits at x 5 with yaw 120.
        FliesTo(camera, new Vector3(5, 1, 0), new Vector3(0, 120, 0));
        saves.currentMenuPlayer = 0;
        camera.CharacterScreen();
        // Menu player 0 goes to equipmentCameraTransform (x 2, yaw 30), not to characterTargets[0]
        // at x 3.
        FliesTo(camera, new Vector3(2, 1, 0), new Vector3(0, 30, 0));
        screen.selectingSecondaryWeapon = true;
        saves.currentMenuSecondaryWeapon = 1;
        camera.CharacterScreen();
        // While a secondary weapon is being selected, CharacterScreen uses
        // weaponTargets[currentMenuSecondaryWeapon]. Index 1 is at x 7 with yaw 180.
        FliesTo(camera, new Vector3(7, 1, 0), new Vector3(0, 180, 0));
        camera.MainMenu();
        FliesTo(camera, new Vector3(0, 5, -10), new Vector3(20, 0, 0));
    }
}
