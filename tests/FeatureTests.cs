using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using MelsaVex.VRSystem;
using Xunit;

namespace MelsaVex.Tests
{
    // one test for each thing the game does, through the scripts as the example's scene joins them
    public class FeatureTests : GameTest
    {
        [Fact]
        public void Hud_ShowsMoneyHumanControlsAndShootOrStrike()
        {
            Start();
            Saved.playerMoney = 300;
            EngineLoop.Frame();
            Assert.Equal("300$", TextOf("MoneyScore"));
            Assert.True(Active("ActorControlButtons") && Active("EnterItemShopButton") && Active("EnterWeaponSelector"));
            Assert.False(Active("CarVehicleButtons") || Active("EnterOrExitVehicleButton") || Active("Crosshair"));
            Assert.Equal("strike", Find("ShootOrStrikeButton").GetComponent<Image>().sprite.name);

            HumanType.Singleton.weaponInHands = Find("Pistol").GetComponent<WeaponType>();
            EngineLoop.Frame();
            Assert.Equal("shoot", Find("ShootOrStrikeButton").GetComponent<Image>().sprite.name);
            Assert.True(Active("Crosshair"));
            Assert.Equal(Vector3.zero, Find("InputButtons").transform.localPosition);
        }

        [Fact]
        public void HudActions_ReloadKeepsMoneyAndButtonsOpenShopAndWeaponSelector()
        {
            Start();
            Saved.playerMoney = 700;
            GuiHandler before = GuiHandler.Singleton;
            Press("ReloadScene");
            EngineLoop.Frame();
            Assert.Contains("Reloading map", log.ToString());
            Assert.NotSame(before, GuiHandler.Singleton);
            Assert.Equal("700$", TextOf("MoneyScore"));

            Press("EnterItemShopButton");
            Assert.True(SystemDefines.WE_ARE_ON_SHOPPING);
            Press("EnterWeaponSelectorExtra");
            Assert.True(SystemDefines.WE_ARE_ON_SELECTING_WEAPON);
        }

        [Fact]
        public void HitBackgroundFadesOutAndDeathBackgroundShows()
        {
            Start();
            GuiHandler.Singleton.NewStroke();
            EngineLoop.Frame();
            Assert.True(Active("HitReceiveBackGround"));
            Assert.True(Find("HitReceiveBackGround").GetComponent<Image>().color.a > 0.98f);
            EngineLoop.Play(2.0f);
            Assert.False(Active("HitReceiveBackGround"));

            GuiHandler.Singleton.Died();
            Assert.True(Active("DeadBackGround"));
        }

        [Fact]
        public void VrMenuClosesWhenTheGazeRestsOnContinue()
        {
            Start(vr: true);
            Assert.False(Active("ItemShop"));
            Input.gyro.gravity = new Vector3(0.5f, 0, 0);
            EngineLoop.Play(3);
            Assert.True(SystemDefines.WE_ARE_ON_VR_MENU && Active("ContinueButtonFromVR"));
            Assert.False(Active("VR_Loading"));

            Input.gyro.gravity = Vector3.zero;
            EngineLoop.Play(1);
            Assert.Equal("48%", TextOf("VR_LoadingBarPercentajeRight"));
            Assert.Equal("ContinueButtonFromVR", TextOf("VR_LoadingBarTextLeft"));
            EngineLoop.Play(1.1f);
            Assert.False(SystemDefines.WE_ARE_ON_VR_MENU || Active("VRGui"));
            Assert.True(Active("VR_Crosshair"));
        }

        [Fact]
        public void DistanceAndRecordFollowThePlayer()
        {
            Start();
            HumanType.Singleton.transform.position = new Vector3(0, 30, 40);
            EngineLoop.Frame();
            Assert.Equal("40m", TextOf("DistanceScore"));
            HumanType.Singleton.transform.position = new Vector3(0, 0, 10);
            EngineLoop.Frame();
            Assert.Equal("10m", TextOf("DistanceScore"));
            Assert.False(Active("MaxRecordScore"));

            Press("EnterWeaponSelector");
            EngineLoop.Frame();
            Assert.Equal("Actual record: 40", TextOf("MaxRecordScore"));
            Assert.True(Active("MaxRecordScore"));
        }

        [Fact]
        public void Shop_SelectsPaysAVideoUnlocksAndCloses()
        {
            Start();
            Press("EnterItemShopButton");
            Press("WeaponButton_2");
            EngineLoop.Play(1);
            Assert.Equal(GeneralDefines.HIDDEN_POSITION, GuiHandler.Singleton.transform.position);
            Assert.Equal("Shotgun", TextOf("SeletecWeaponNameText"));
            Assert.StartsWith("Dispersion... 0.4\nSpeed... 1\nDamage... 8", TextOf("SeletecWeaponDescriptionText"));
            Assert.Equal("1500$", TextOf("SeletecWeaponPrice"));
            Assert.True(Active("UnlockButton") && Find("WeaponButton_2").transform.GetChild(0).gameObject.activeSelf);

            Press("WatchVideoButton");
            EngineLoop.Frame();
            Assert.Equal(2000, Saved.playerMoney);
            Press("UnlockButton");
            EngineLoop.Frame();
            Assert.Equal(500, Saved.playerMoney);
            Assert.Equal(1, Saved.listOfItemsToUnlock[1]);
            Assert.False(Active("UnlockButton") || Active("SeletecWeaponPrice"));
            Assert.Contains("\"playerMoney\":500", File.ReadAllText(Path.Combine(Application.persistentDataPath, "savegame.json")));

            Press("ContinueButtonFromWE_ARE_ON_SHOPPING");
            EngineLoop.Frame();
            Assert.False(SystemDefines.WE_ARE_ON_SHOPPING || Active("ItemsToBuy"));
            Assert.Equal(Vector3.zero, GuiHandler.Singleton.transform.position);
        }

        [Fact]
        public void LifeBarScalesWithHealth()
        {
            Start();
            HumanType.Singleton.Health = 25;
            EngineLoop.Frame();
            Assert.Equal(0.25f, Find("LifeBarFull").transform.localScale.x);
        }

        [Fact]
        public void AutomaticVideoPaysEveryPeriod()
        {
            Start();
            EngineLoop.Play(AdvertisingConfig.TIME_PERIOD_TO_SHOW_ADVERTISING + 0.1f);
            Assert.Contains("ShowVideo -> AdversitingHandler:Update", log.ToString());
            Assert.Equal("Debug mode!", TextOf("SpecificStoreInformation"));
            Assert.Equal(2500, Saved.playerMoney);
        }

        [Fact]
        public void UnityAdsVideoAtStartFinishes()
        {
            Start();
            Assert.Contains("Advertisement: playing rewardedVideo\nThe ad was successfully shown.", log.ToString().Replace("\r", ""));
            Assert.True(AdsHandler.Singleton.LastVideoFinished);
        }

        [Fact]
        public void NpcsComeAndGoWithTheShowingDistance()
        {
            Start();
            HumanType[] npcs = Object.FindObjectsOfType<HumanType>().Where(h => h != HumanType.Singleton).ToArray();
            Assert.Equal(new Vector3(5, 0, 10), Assert.Single(npcs).transform.position);
            Assert.Same(npcs[0], Find("GeneratorPoint_Near").GetComponent<ActorTypeGeneratorPoint>().LinkedActorType);

            Transform pool = Find("Humans").transform;
            for (int i = 0; i < pool.childCount; i++) pool.GetChild(i).GetComponent<HumanType>().Health = 0;
            HumanType.Singleton.transform.position = new Vector3(0, 0, 190);
            EngineLoop.Play(0.1f);
            npcs = Object.FindObjectsOfType<HumanType>().Where(h => h != HumanType.Singleton).ToArray();
            Assert.Equal(new Vector3(0, 0, 200), Assert.Single(npcs).transform.position);
            Assert.Equal(MainDefines.MAX_HEALTH, npcs[0].Health);
            Assert.Null(Find("GeneratorPoint_Near").GetComponent<ActorTypeGeneratorPoint>().LinkedActorType);
        }

        [Fact]
        public void CameraFollowsThePlayerFromBehind()
        {
            Start();
            HumanType.Singleton.transform.position = new Vector3(10, 0, 0);
            EngineLoop.Play(0.5f);
            Transform camera = CameraHandler.Singleton.transform;
            AssertNear(new Vector3(10, 1.5f, -1.5f), camera.position);
            Assert.Equal(0.1f, camera.GetComponent<Camera>().nearClipPlane);
            Assert.False(camera.GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled);
        }

        [Fact]
        public void DebugOverlayShowsFrameRateAndSpecialLines()
        {
            Start();
            DebugHandler.DEBUG_1 = "hello";
            EngineLoop.Play(1);
            Assert.Equal(7, GUI.labels.Count);
            Assert.Equal(new[] { "49", "D1: hello" }, GUI.labels.Take(2));
            Find("DebugHandler").GetComponent<DebugHandler>().showSpecialDebug = false;
            EngineLoop.Frame();
            Assert.Single(GUI.labels);
        }

        [Fact]
        public void PhysicsMaterialsAreThereFromAwake()
        {
            Start();
            Assert.Equal("FrictionLess", PhysicsHandler.Singleton.FrictionLessPhyMaterial.name);
            Assert.Equal("Metal", PhysicsHandler.Singleton.MetalPhyMaterial.name);
        }

        [Fact]
        public void SavegameIsReadBackInANewRun()
        {
            Start();
            Assert.Equal(0, Saved.playerMoney);
            Assert.Equal(new[] { 1, 0, 0 }, Saved.listOfItemsToUnlock.Take(3));
            Saved.playerMoney = 1234;
            Saved.distanceRecord = 56;
            Saved.listOfItemsToUnlock[2] = 1;
            SavegamesHandler.Singleton.SaveConfig();

            SavegamesHandler.Singleton = null;
            Start();
            Assert.Equal(56, Saved.distanceRecord);
            Assert.Equal(new[] { 1, 0, 1 }, Saved.listOfItemsToUnlock.Take(3));
            Assert.Equal("1234$", TextOf("MoneyScore"));
        }
    }
}
