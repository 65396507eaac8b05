// The host's part: builds in code what the Unity scene holds. The example and the tests start from it,
// and SceneManager.LoadScene builds it again. UI positions are in screen pixels (1932 x 1200).
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using MelsaVex.VRSystem;

namespace MelsaVex.Example
{
    /// <summary>
    /// Every object is made through the GameObject constructor, which adds it to
    /// EngineLoop.objects, the list that FindObjectsOfType searches.
    /// </summary>
    static public class GameScene
    {
        /// <summary>
        /// Passing typeof(RectTransform) makes the new object's transform a RectTransform, which
        /// PrintScreen requires before it lists an object. The parent is set before localPosition,
        /// so x and y end up relative to the parent: VR_LoadingBarPercentajeLeft at -480 under
        /// VR_Loading at (966, 800) sits at (486, 800) on screen. A null parent makes a root.
        /// </summary>
        static GameObject Ui(string name, Transform parent, float x, float y, params Type[] components)
        {
            GameObject ui = new GameObject(name, typeof(RectTransform));
            foreach (Type type in components) ui.AddComponent(type);
            ui.transform.parent = parent;
            ui.transform.localPosition = new Vector3(x, y, 0);
            return ui;
        }
        //-
        static Sprite Blank(string name) { return new Sprite { name = name }; }
        //-
        // prefabs are assets, not in the scene: kept inactive
        static T Prefab<T>(string name) where T : Component
        {
            // An inactive object fails activeInHierarchy, so FindObjectsOfType skips its
            // components and PrintScreen never lists it; copies made by Instantiate start inactive
            // too.
            GameObject prefab = new GameObject(name, typeof(T));
            prefab.SetActive(false);
            return prefab.GetComponent<T>();
        }
        //------------------------------------------------------
        static public void Build()
        {
            // the HUD
            GameObject canvas = Ui("Canvas", null, 0, 0);
            Transform downLayer = Ui("DownLayer", canvas.transform, 0, 0).transform;
            Transform inputButtons = Ui("InputButtons", downLayer, 0, 0).transform;
            Ui("ActorControlButtons", inputButtons, 1500, 200, typeof(Image));
            Ui("CarVehicleButtons", inputButtons, 1500, 200, typeof(Image));
            Ui("EnterOrExitVehicleButton", inputButtons, 1700, 400, typeof(Image));
            Ui("ShootOrStrikeButton", inputButtons, 1750, 200, typeof(Image));
            Ui("EnterItemShopButton", inputButtons, 1800, 1100, typeof(Image));
            Ui("EnterWeaponSelector", inputButtons, 1650, 1100, typeof(Image));
            // This is the only HUD image given a sprite here, so it prints as Joystick[joystick];
            // the other images print by name alone until something sets their sprite.
            Ui("Joystick", downLayer, 200, 200, typeof(Image)).GetComponent<Image>().sprite = Blank("joystick");
            Ui("MoneyScore", downLayer, 100, 1100, typeof(Text));
            Transform upLayer = Ui("UpLayer", canvas.transform, 0, 0).transform;
            Ui("Crosshair", upLayer, 966, 600, typeof(Image));
            // GuiImage reads and writes this Image's alpha, so each fading overlay needs the Image
            // added alongside it.
            Ui("HitReceiveBackGround", upLayer, 966, 600, typeof(Image), typeof(GuiImage));
            Ui("DeadBackGround", upLayer, 966, 600, typeof(Image), typeof(GuiImage));

            GameObject vrGui = Ui("VRGui", canvas.transform, 0, 0);
            // VRInputHandler tests the cursor against this 400 x 150 size: a cursor within 200
            // pixels across and 75 up or down of (966, 600) gazes it. It is the only Button built
            // here.
            Ui("ContinueButtonFromVR", vrGui.transform, 966, 600, typeof(Image), typeof(Button)).GetComponent<RectTransform>().sizeDelta = new Vector2(400, 150);
            // It is deactivated after its children are built, so its button is left out of the
            // gaze search until VRGui is shown.
            vrGui.SetActive(false);
            Transform vrLoading = Ui("VR_Loading", canvas.transform, 966, 800).transform;
            Ui("VR_LoadingBarPercentajeLeft", vrLoading, -480, 0, typeof(Text));
            Ui("VR_LoadingBarPercentajeRight", vrLoading, 480, 0, typeof(Text));
            Ui("VR_LoadingBarTextLeft", vrLoading, -480, -50, typeof(Text));
            Ui("VR_LoadingBarTextRight", vrLoading, 480, -50, typeof(Text));
            Ui("VR_Crosshair", canvas.transform, 966, 600, typeof(Image));
            // VR_Cursor_Left is a child at local (0, 0), so moving VR_Cursor moves both.
            Ui("VR_Cursor_Left", Ui("VR_Cursor", canvas.transform, 0, 0, typeof(Image)).transform, 0, 0, typeof(Image));
            canvas.AddComponent<GuiHandler>();

            // the item shop
            GameObject shop = Ui("ItemShop", null, 0, 0);
            Transform itemsToBuy = Ui("ItemsToBuy", shop.transform, 0, 0).transform;
            // WeaponButton_1 to _3 sit at x 300, 600 and 900, each with a Locked image on top;
            // their order matches the weapons under the Weapons container.
            for (int i = 1; i <= 3; i++) Ui("Locked", Ui("WeaponButton_" + i, itemsToBuy, 300 * i, 900, typeof(Image)).transform, 0, 0, typeof(Image));
            // It starts over WeaponButton_1.
            Ui("SelectedObject", itemsToBuy, 300, 900, typeof(Image), typeof(GuiImage));
            string[] shopButtons = { "UnlockButton", "GetAmmoButton", "GetMedkitButton", "WatchVideoButton", "ContinueButtonFromWE_ARE_ON_SHOPPING" };
            // The buttons are stacked at x 1600, at y 900, 750, 600, 450 and 300.
            for (int i = 0; i < shopButtons.Length; i++) Ui(shopButtons[i], itemsToBuy, 1600, 900 - 150 * i, typeof(Image));
            string[] shopTexts = { "SeletecWeaponNameText", "SeletecWeaponDescriptionText", "SeletecWeaponPrice", "SpecificStoreInformation" };
            // The texts sit at y 700, 550, 400 and 250.
            for (int i = 0; i < shopTexts.Length; i++) Ui(shopTexts[i], itemsToBuy, 600, 700 - 150 * i, typeof(Text));
            shop.AddComponent<ItemShopHandler>();

            // distance, record and life bar
            GameObject information = Ui("SpecialInformation", null, 0, 0);
            // This is a second object named DownLayer. Because GetTransformInChildsByName matches
            // exact names, a search from this root finds this one, while a search from the canvas
            // finds the HUD's.
            Transform informationLayer = Ui("DownLayer", information.transform, 0, 0).transform;
            Ui("JustForPositionateLayer", information.transform, 0, 0);
            string[] informationTexts = { "DistanceScore", "MaxRecordScore", "SimpleInformationText", "AdvancedInformationText" };
            // All four texts sit at x 966, with y going from 1100 down to 950 in steps of 50.
            for (int i = 0; i < informationTexts.Length; i++) Ui(informationTexts[i], informationLayer, 966, 1100 - 50 * i, typeof(Text));
            information.AddComponent<SpecialInformationHandler>();
            GameObject lifeBar = Ui("LifeBar", null, 0, 0);
            Ui("LifeBarFull", lifeBar.transform, 300, 1150, typeof(Image));
            lifeBar.AddComponent<LifeBarHandle>();

            // the camera
            GameObject mainCamera = new GameObject("Main Camera", typeof(Camera), typeof(BlurOptimized));
            // The blur starts off, and PrintScreen adds "blurred" only while it is enabled.
            mainCamera.GetComponent<BlurOptimized>().enabled = false;
            // This is read at build time, so Program sets VR_ENABLED before loading the scene;
            // changing it later neither adds nor removes these parts.
            if (GeneralConfig.VR_ENABLED)
            {
                mainCamera.AddComponent<CardboardHead>();
                mainCamera.AddComponent<StereoController>();
                // This second camera has no CameraHandler, so PrintScreen reports only the main
                // camera.
                new GameObject("CameraHandler Left", typeof(Camera)).transform.parent = mainCamera.transform;
            }
            mainCamera.AddComponent<CameraHandler>();

            // the player and the handlers
            HumanType player = new GameObject("Player").AddComponent<HumanType>();
            player.cameraLookAtOffset = new Vector3(0, 1.5f, 0);
            // The player becomes the main actor that InfiniteSceneHandler measures distance from
            // and that TotalHandler aims the camera at each frame.
            new GameObject("TotalHandler").AddComponent<TotalHandler>().MainActor = player;

            TextureHandler textures = new GameObject("TextureHandler").AddComponent<TextureHandler>();
            textures.invissibleTexture = Blank("invisible");
            textures.shootWeaponButtonTexture = Blank("shoot");
            textures.strikeButtonTexture = Blank("strike");

            GameObject weapons = new GameObject("Weapons");
            // The container is inactive like the prefabs, so the WeaponType components under it
            // stay out of FindObjectsOfType.
            weapons.SetActive(false);
            Weapon(weapons, "Pistol", 0.1f, 0.5f, 10, 1, 0);
            // The shotgun fires six projectiles of 8 damage, 48 per shot in all, against the
            // pistol's 10. The prices 0, 1500 and 5000 follow the order of the shop's buttons.
            Weapon(weapons, "Shotgun", 0.4f, 1.0f, 8, 6, 1500);
            Weapon(weapons, "Rifle", 0.05f, 0.1f, 20, 1, 5000);
            new GameObject("WeaponHandler").AddComponent<WeaponHandler>().weaponContainerPrefab = weapons;

            ActorHandler actors = new GameObject("ActorHandler").AddComponent<ActorHandler>();
            actors.HumanTypePrefabList.Add(Prefab<HumanType>("Npc_Walker"));
            actors.HumanTypePrefabList.Add(Prefab<HumanType>("Npc_Runner"));
            actors.ItemGetterPrefab = Prefab<ItemGetter>("MoneyPickup");
            actors.simulatedBloodPrefab = Prefab<SimulatedBlood>("BloodSplat");
            new GameObject("GeneratorPoint_Near", typeof(ActorTypeGeneratorPoint)).transform.position = new Vector3(5, 0, 10);
            // Measured from the origin, the near point is about 11.2 away, within
            // PerformanceConfig.AI_HUMAN_SHOWING_DISTANCE of 30, and the far one is 200 away,
            // beyond it.
            new GameObject("GeneratorPoint_Far", typeof(ActorTypeGeneratorPoint)).transform.position = new Vector3(0, 0, 200);

            new GameObject("InfiniteSceneHandler", typeof(InfiniteSceneHandler));
            new GameObject("DebugHandler").AddComponent<DebugHandler>().showSpecialDebug = true;
            AdsHandler ads = new GameObject("AdsHandler").AddComponent<AdsHandler>();
            ads.showVideoInTheBeginning = true;
            ads.rewardedVideos = true;
            PhysicsHandler physics = new GameObject("PhysicsHandler").AddComponent<PhysicsHandler>();
            physics.FrictionLessPhyMaterial = new PhysicMaterial { name = "FrictionLess" };
            physics.MetalPhyMaterial = new PhysicMaterial { name = "Metal" };
        }
        //------------------------------------------------------
        static void Weapon(GameObject container, string name, float dispersion, float timeBetweenShoots, float damage, int projectiles, int price)
        {
            // The weapon is built as a root at the origin and then parented. The container is also
            // at the origin, so the weapon keeps local (0, 0, 0) and becomes inactive in hierarchy
            // along with it.
            WeaponType weapon = new GameObject(name).AddComponent<WeaponType>();
            weapon.transform.parent = container.transform;
            weapon.dispersionFactor = dispersion;
            weapon.timeBetweenShoots = timeBetweenShoots;
            weapon.projectileDamage = damage;
            weapon.numberOfProjectilesPerShoot = projectiles;
            weapon.buyPrice = price;
        }
    }
}
