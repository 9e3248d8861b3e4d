// Stand-ins for the third-party packages the game calls (each block says which); nothing here draws or shows anything.
using UnityEngine;

// Cinemachine (Unity's virtual cameras): the look-at target the cutscene sets.
namespace Cinemachine {
    public class CinemachineVirtualCamera : MonoBehaviour { public Transform m_LookAt; }
}

// Amplify Color: the colour-grading effect's LUT and blend.
public class AmplifyColorEffect : MonoBehaviour {
    public Texture LutTexture;
    public float BlendAmount;
}

// Opsive Third Person Controller: the camera's snap to a rotation.
namespace Opsive.ThirdPersonController {
    public class CameraController : MonoBehaviour {
        public void ImmediatePosition(Quaternion rotation) { this.transform.rotation = rotation; }
    }
}

// Easy Touch Controls: the on-screen joystick, touch pad and button.
public class ETCJoystick : MonoBehaviour { public bool activated; }
public class ETCTouchPad : MonoBehaviour { public bool activated; }
public class ETCButton : MonoBehaviour { public Color normalColor; }

// Google Mobile Ads: Initialize records the app id; no ad is shown.
namespace GoogleMobileAds.Api {
    public static class MobileAds {
        public static string appId;
        public static void Initialize(string appId) { MobileAds.appId = appId; }
    }
}

// DOTween: only imported.
namespace DG.Tweening { internal class ImportOnly { } }

// Google Play Games: only imported.
namespace GooglePlayGames { internal class ImportOnly { } }

// Mirza Beig's particle systems: only imported.
namespace MirzaBeig.ParticleSystems { internal class ImportOnly { } }

// Unity Timeline: only imported.
namespace UnityEngine.Timeline { internal class ImportOnly { } }

// Unity's SocialPlatforms: only imported.
namespace UnityEngine.SocialPlatforms { internal class ImportOnly { } }
