/*
 * Drives the on-screen HUD for both touch and VR play. Start registers the static Singleton, makes
 * sure save data is loaded, finds named children and puts the layers at their origin. Each Update,
 * once TotalHandler and its main actor exist and no advert videos are pending, it shows or hides
 * the controls by VR mode, lock state and actor type, writes the money, fades the hit overlay and
 * runs the VR menu, cursor and loading bar. The VR loading bar only stays visible if
 * NoticeSomethingInteresting is called again before every HandleVR pass, because HandleVR clears
 * the flag at the end.
 */
using UnityEngine;
using UnityEngine.UI;
using MelsaVex.VRSystem;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.SceneManagement;

namespace MelsaVex.VRSystem
{
    public class GuiHandler : MonoBehaviour {

        static public GuiHandler Singleton = null;
        //------------------------------------------------------
        private Transform Crosshair;
        private Transform DownLayer;
        private Transform UpLayer;
        private Transform InputButtons;
        private Transform CarVehicleButtons;
        private Transform ActorControlButtons;
        private Transform EnterOrExitVehicleButton;
        private Transform ShootOrStrikeButton;
        private Transform EnterItemShopButton;
        private Transform EnterWeaponSelector;
        private Image Joystick;
        private Sprite JoystickOriginalSprite;
        private Text MoneyScore;
        private GuiImage HitReceiveBackGround;
        private GuiImage DeadBackGround;

        //VR Section

        private Transform VRGui;
        /// <summary>
        /// Set by NoticeSomethingInteresting and cleared at the end of each HandleVR, so it stays
        /// true only until the next VR pass.
        /// </summary>
        private bool VR_Loading_SomethingIntesting = false;
        /// <summary>
        /// Percentage from 0 to 100 computed in NoticeSomethingInteresting and shown as whole
        /// numbers.
        /// </summary>
        private float VR_Loading_SomethingIntestingLastCounter = 0;
        private RectTransform VR_Loading;
        private Text VR_LoadingBarPercentajeLeft;
        private Text VR_LoadingBarPercentajeRight;
        private Text VR_LoadingBarTextLeft;
        private Text VR_LoadingBarTextRight;
        private RectTransform VR_Crosshair;
        private RectTransform VR_Cursor;
        private RectTransform VR_Cursor_Left;

        /// <summary>
        /// Seconds to wait after death in VR before the scene reloads. It is only ever decremented,
        /// and a reload creates a fresh instance that starts again at 4.
        /// </summary>
        private float VR_automaticRestartLevelCounter = 4;

        private string VR_Loading_SomethingIntestingLastText = string.Empty;
        //------------------------------------------------------
        void Start()
        {
            // Assigned in Start rather than Awake, so GuiHandler.Singleton is usable only after
            // this Start has run; ItemShopHandler.Update dereferences it.
            Singleton = this;
            // Save data has to exist before HandleAllScores reads playerMoney.
            SavegamesHandler.LoadIfNotExists();

            // Retrieval must come first, because InitialiseMainObjects moves the layers it finds.
            RetrieveMainObjects();
            InitialiseMainObjects();
        }
        //-------------------------------------------------------------------
        void RetrieveMainObjects()
        {
            // Children are found by exact name, so renaming an object in the hierarchy breaks the
            // matching lookup.
            InputButtons = SystemFunctions.GetTransformInChildsByName(transform, "InputButtons");
            CarVehicleButtons = SystemFunctions.GetTransformInChildsByName(transform, "CarVehicleButtons");
            ActorControlButtons = SystemFunctions.GetTransformInChildsByName(transform, "ActorControlButtons");

            Crosshair = SystemFunctions.GetTransformInChildsByName(transform, "Crosshair");
            EnterOrExitVehicleButton = SystemFunctions.GetTransformInChildsByName(transform, "EnterOrExitVehicleButton");
            ShootOrStrikeButton = SystemFunctions.GetTransformInChildsByName(transform, "ShootOrStrikeButton");
            EnterItemShopButton = SystemFunctions.GetTransformInChildsByName(transform, "EnterItemShopButton");
            EnterWeaponSelector = SystemFunctions.GetTransformInChildsByName(transform, "EnterWeaponSelector");

            DownLayer = SystemFunctions.GetTransformInChildsByName(transform, "DownLayer");
            UpLayer = SystemFunctions.GetTransformInChildsByName(transform, "UpLayer");

            Joystick = SystemFunctions.GetTransformInChildsByName(transform, "Joystick").GetComponent<Image>();
            // Kept so HandleAllButtons can restore the joystick after swapping in the invisible
            // texture.
            JoystickOriginalSprite = Joystick.sprite;
            MoneyScore = SystemFunctions.GetTransformInChildsByName(transform, "MoneyScore").GetComponent<Text>();

            HitReceiveBackGround = SystemFunctions.GetTransformInChildsByName(transform, "HitReceiveBackGround").GetComponent<GuiImage>();
            // The hit overlay starts fully faded and inactive; NewStroke raises fading to 1 and
            // HandleStrikeBackground fades it out and toggles it.
            HitReceiveBackGround.SetFading(0);
            HitReceiveBackGround.gameObject.SetActive(false);

            DeadBackGround = SystemFunctions.GetTransformInChildsByName(transform, "DeadBackGround").GetComponent<GuiImage>();
            // The death overlay stays hidden until Died is called, and nothing in this class hides
            // it again.
            DeadBackGround.gameObject.SetActive(false);
            //---------------------------------------------------------------
            LoadVRObjects();
        }
        //---------------------------------------------------
        void InitialiseMainObjects()
        {
            // Layers are snapped to the parent's origin regardless of where they sit in the scene.
            DownLayer.localPosition = Vector3.zero;
            UpLayer.localPosition = Vector3.zero;

            CarVehicleButtons.localPosition = Vector3.zero;
        }
        //--------------------------------------------------------
        public void NewStroke() { HitReceiveBackGround.SetFading(1); }
        //-
        public void Died() { DeadBackGround.gameObject.SetActive(true); }
        //--------------------------------------------------------
        void HandleAllButtons()
        {
            // In VR the touch joystick and input buttons are deactivated outright. Otherwise they
            // stay active but, while locked or dead, are hidden by moving them to HIDDEN_POSITION
            // and swapping in an invisible sprite.
            if (GeneralConfig.VR_ENABLED)
            {
                Joystick.gameObject.SetActive(false);
                InputButtons.gameObject.SetActive(false);
            }
            else
            {
                if (SystemDefines.WE_ARE_ON_GENERAL_LOCK || !HumanType.Singleton.Alive) SystemFunctions.SetTransformLocalPosition(InputButtons, GeneralDefines.HIDDEN_POSITION);
                else SystemFunctions.SetTransformLocalPosition(InputButtons, Vector3.zero);

                if (SystemDefines.WE_ARE_ON_GENERAL_LOCK || !HumanType.Singleton.Alive) Joystick.sprite = TextureHandler.Singleton.invissibleTexture;
                else Joystick.sprite = JoystickOriginalSprite;
            }
            //-----------------------------------------------------
            CarVehicleButtons.gameObject.SetActive(!GeneralConfig.VR_ENABLED && TotalHandler.Singleton.MainActor.controllableType == SystemEnums.cControllableType.landDrivable ? true : false);
            // Each button is active only outside VR and when its condition holds: car buttons for
            // a landDrivable actor, actor buttons for a human.
            ActorControlButtons.gameObject.SetActive(!GeneralConfig.VR_ENABLED && TotalHandler.Singleton.MainActor.controllableType == SystemEnums.cControllableType.human ? true : false);
            EnterOrExitVehicleButton.gameObject.SetActive(!GeneralConfig.VR_ENABLED && TotalHandler.Singleton.GetEnterOrExitVehicleButtonButtonPosible() ? true : false);
            // The shop and weapon-selector buttons share the same availability check, so they
            // always appear together.
            EnterItemShopButton.gameObject.SetActive(!GeneralConfig.VR_ENABLED && HumanType.Singleton.CheckIfThereIsAvailableWeapon() ? true : false);
            EnterWeaponSelector.gameObject.SetActive(!GeneralConfig.VR_ENABLED && HumanType.Singleton.CheckIfThereIsAvailableWeapon() ? true : false);
            //-----------------------------------------------------
            Crosshair.gameObject.SetActive((GeneralConfig.VR_ENABLED || (!SystemDefines.WE_ARE_ON_GENERAL_LOCK && TotalHandler.Singleton.MainActor.CrosshairCanBeShowed())) ? true : false);
            //-------------------------------------------------------------
            if (GeneralConfig.VR_ENABLED)
            {
                // While dead in VR, the check runs before the decrement, so the reload happens on
                // the first frame after about four seconds have accumulated.
                if (!HumanType.Singleton.Alive)
                {
                    if (VR_automaticRestartLevelCounter <= 0)
                    {
                        Debug.Log("VR Automatic Restarting");
                        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                    }

                    VR_automaticRestartLevelCounter -= Time.deltaTime;
                }
            }
            else
            {
                // The action button's picture shows whether the main actor holds a weapon.
                if (TotalHandler.Singleton.MainActor.GetWeaponInHands()) ShootOrStrikeButton.GetComponent<Image>().sprite = TextureHandler.Singleton.shootWeaponButtonTexture;
                else ShootOrStrikeButton.GetComponent<Image>().sprite = TextureHandler.Singleton.strikeButtonTexture;

                //--------------
                if (CrossPlatformInputManager.GetButtonDown("ReloadScene"))
                {
                    Debug.Log("Reloading map");
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                }

                if (CrossPlatformInputManager.GetButtonDown("GoToHospitalButton"))
                {
                    Debug.Log("Go to hospital");
                    // Behaves the same as ReloadScene: the active scene is reloaded by build
                    // index.
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                }

                //--------------
                if (CrossPlatformInputManager.GetButtonDown("EnterItemShopButton"))
                {
                    // ItemShopHandler reacts to this flag by showing the shop and moving this HUD
                    // to HIDDEN_POSITION.
                    SystemDefines.WE_ARE_ON_SHOPPING = true;
                }

                if (CrossPlatformInputManager.GetButtonDown("EnterWeaponSelector") || CrossPlatformInputManager.GetButtonDown("EnterWeaponSelectorExtra"))
                {
                    // Either of two button names enters the selector; SpecialInformationHandler
                    // shows the distance record while this flag is set.
                    SystemDefines.WE_ARE_ON_SELECTING_WEAPON = true;
                }
            }
        }
        //--------------------------------
        void HandleAllScores() { MoneyScore.text = SavegamesHandler.Singleton.parameters.playerMoney + "$"; }
        //--------------------------------
        void HandleStrikeBackground()
        {
            // Fading drops by 0.5 per second, so a fresh hit at 1 clears in about two seconds, and
            // the overlay is deactivated once GetFading no longer reports above zero.
            HitReceiveBackGround.DecreaseFading(0.5f * Time.deltaTime);
            HitReceiveBackGround.gameObject.SetActive(HitReceiveBackGround.GetFading() > 0 ? true : false);
        }
        //---------------------------------------------------------
        void Update()
        {
            // Nothing is updated until TotalHandler and its main actor exist.
            if (TotalHandler.Singleton && TotalHandler.Singleton.MainActor)
            {
                // While adverts are still owed, all HUD handling is skipped, and ShowVideo is
                // requested on every frame in which weCanSeeVideosNow is true.
                if (AdversitingHandler.Singleton.leftVideosToSee > 0)
                {
                    if (AdversitingHandler.Singleton.weCanSeeVideosNow) AdversitingHandler.Singleton.ShowVideo(true, "InputManager:Update");
                }
                else
                {
                    HandleAllButtons();
                    HandleAllScores();
                    HandleStrikeBackground();
                    //--------------------------
                    HandleVR();
                }
            }
        }
        //-----------------------------------------
        void LoadVRObjects()
        {
            // The VR widgets are also found by name. The loading bar, crosshair and gaze cursor
            // start inactive, while VR_Cursor_Left keeps its scene state.
            VRGui = SystemFunctions.GetTransformInChildsByName(transform, "VRGui");

            VR_Loading = SystemFunctions.GetTransformInChildsByName(transform, "VR_Loading").GetComponent<RectTransform>();
            VR_Loading.gameObject.SetActive(false);

            VR_LoadingBarPercentajeLeft = SystemFunctions.GetTransformInChildsByName(transform, "VR_LoadingBarPercentajeLeft").GetComponent<Text>();
            VR_LoadingBarPercentajeRight = SystemFunctions.GetTransformInChildsByName(transform, "VR_LoadingBarPercentajeRight").GetComponent<Text>();
            VR_LoadingBarTextLeft = SystemFunctions.GetTransformInChildsByName(transform, "VR_LoadingBarTextLeft").GetComponent<Text>();
            VR_LoadingBarTextRight = SystemFunctions.GetTransformInChildsByName(transform, "VR_LoadingBarTextRight").GetComponent<Text>();

            VR_Crosshair = SystemFunctions.GetTransformInChildsByName(transform, "VR_Crosshair").GetComponent<RectTransform>();
            VR_Crosshair.gameObject.SetActive(false);

            VR_Cursor = SystemFunctions.GetTransformInChildsByName(transform, "VR_Cursor").GetComponent<RectTransform>();
            VR_Cursor.gameObject.SetActive(false);
            VR_Cursor_Left = SystemFunctions.GetTransformInChildsByName(transform, "VR_Cursor_Left").GetComponent<RectTransform>();
        }
        //-----------------------------------------
        public void NoticeSomethingInteresting(float counter, string text)
        {
            VR_Loading_SomethingIntesting = true;
            // If counter is half of TIME_FOR_VR_ACTIONS, this stores 50 and the bar shows "50%".
            VR_Loading_SomethingIntestingLastCounter = 100f * (counter / GeneralConfig.TIME_FOR_VR_ACTIONS);
            VR_Loading_SomethingIntestingLastText = text;
        }
        //------------------------------------------
        void HandleVR()
        {
            if (GeneralConfig.VR_ENABLED)
            {
                // The VR menu is visible only while WE_ARE_ON_VR_MENU is set. Its buttons are
                // polled with VR_Cursor_Left as the pointer, and ContinueButtonFromVR closes the
                // menu.
                VRGui.gameObject.SetActive(SystemDefines.WE_ARE_ON_VR_MENU);

                if (SystemDefines.WE_ARE_ON_VR_MENU)
                {
                    VRInputHandler.HandleAllPressed(VR_Cursor_Left);

                    if (VRInputHandler.GetButtonPressedByName("ContinueButtonFromVR")) SystemDefines.WE_ARE_ON_VR_MENU = false;
                }
                //--------------------------------------------
                if (VR_Loading_SomethingIntesting)
                {
                    // The percentage is truncated to an int, and the Right texts copy the Left
                    // ones so both show the same value.
                    VR_LoadingBarPercentajeLeft.text = ((int)VR_Loading_SomethingIntestingLastCounter).ToString() + "%";
                    VR_LoadingBarPercentajeRight.text = VR_LoadingBarPercentajeLeft.text;
                    //--
                    VR_LoadingBarTextLeft.text = VR_Loading_SomethingIntestingLastText;
                    VR_LoadingBarTextRight.text = VR_LoadingBarTextLeft.text;
                }
                else
                {
                    // With no notice this frame, the stored value and label are reset so a later
                    // bar does not start from stale data.
                    VR_Loading_SomethingIntestingLastCounter = 0;
                    VR_Loading_SomethingIntestingLastText = string.Empty;
                }

                VR_Loading.gameObject.SetActive(VR_Loading_SomethingIntesting);
                //----
                Vector2 cursorPosition = Vector2.zero;
                //--------------------------------------------------
                cursorPosition.x = 966 * (1 + Input.gyro.gravity.x);
                cursorPosition.y = 600 * (1 + Input.gyro.gravity.y);

                VR_Cursor.position = cursorPosition;

                // Exposes the cursor position through DebugHandler.
                DebugHandler.DEBUG_5 = cursorPosition.ToString();

                VR_Cursor.gameObject.SetActive(SystemDefines.WE_ARE_ON_VR_MENU);
                // The VR crosshair appears only when unlocked, when no loading bar is showing, and
                // when the actor is human.
                VR_Crosshair.gameObject.SetActive((!SystemDefines.WE_ARE_ON_GENERAL_LOCK && !VR_Loading_SomethingIntesting && TotalHandler.Singleton.MainActor.controllableType == SystemEnums.cControllableType.human) ? true : false);
                // Clearing the flag here is why a caller must report again before the next pass to
                // keep the bar up.
                VR_Loading_SomethingIntesting = false;
            }
        }
    }
}
