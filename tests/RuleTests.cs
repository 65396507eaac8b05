using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using MelsaVex.VRSystem;
using Xunit;

namespace MelsaVex.Tests
{
    // the rules, branches and error paths that the features rest on
    public class RuleTests : GameTest
    {
        [Fact]
        public void HudHidesInputWhileLockedOrDead()
        {
            Start();
            HumanType.Singleton.weaponInHands = Find("Pistol").GetComponent<WeaponType>();
            // Selecting a weapon locks the HUD. The buttons move to the hidden position, the
            // joystick shows the "invisible" sprite and the crosshair goes inactive.
            SystemDefines.WE_ARE_ON_SELECTING_WEAPON = true;
            EngineLoop.Frame();
            Assert.Equal(GeneralDefines.HIDDEN_POSITION, Find("InputButtons").transform.localPosition);
            Assert.Equal("invisible", Find("Joystick").GetComponent<Image>().sprite.name);
            Assert.False(Active("Crosshair"));

            SystemDefines.WE_ARE_ON_SELECTING_WEAPON = false;
            // With the lock cleared, a health of 0 still keeps the buttons hidden. Restoring
            // health brings the joystick back.
            HumanType.Singleton.Health = 0;
            EngineLoop.Frame();
            Assert.Equal(GeneralDefines.HIDDEN_POSITION, Find("InputButtons").transform.localPosition);
            HumanType.Singleton.Health = 10;
            EngineLoop.Frame();
            Assert.Equal("joystick", Find("Joystick").GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void VehicleGetsCarButtonsExitButtonAndCarCamera()
        {
            Start();
            // The car starts at the origin, so the expected camera position equals the camera's
            // offset from it.
            ActorType car = new GameObject("Car").AddComponent<ActorType>();
            car.controllableType = SystemEnums.cControllableType.landDrivable;
            car.cameraFOV = 75;
            TotalHandler.Singleton.MainActor = car;
            EngineLoop.Play(1);
            Assert.True(Active("CarVehicleButtons") && Active("EnterOrExitVehicleButton"));
            Assert.False(Active("ActorControlButtons"));
            Assert.Equal(75, CameraHandler.Singleton.GetComponent<Camera>().fieldOfView);
            AssertNear(new Vector3(0, 1.5f, -4.5f), CameraHandler.Singleton.transform.position);
        }

        [Fact]
        public void CameraBlursWhileLockedAndRidesInsideAsInterior()
        {
            Start();
            SystemDefines.WE_ARE_ON_SHOPPING = true;
            EngineLoop.Frame();
            Assert.True(CameraHandler.Singleton.GetComponent<BlurOptimized>().enabled);

            // The interior camera is parented to the human and sits at its position, here (3, 0,
            // 3).
            CameraHandler.Singleton.interiorCamera = true;
            HumanType.Singleton.transform.position = new Vector3(3, 0, 3);
            EngineLoop.Play(0.5f);
            Assert.Same(HumanType.Singleton.transform, CameraHandler.Singleton.transform.parent);
            AssertNear(new Vector3(3, 0, 3), CameraHandler.Singleton.transform.position);
        }

        [Fact]
        public void VrCameraAimsAtTheActorOrItsMainFocus()
        {
            Start(vr: true);
            CardboardHead head = CameraHandler.Singleton.GetComponent<CardboardHead>();
            Assert.Same(HumanType.Singleton.transform, head.target);

            Transform focus = new GameObject("Focus").transform;
            HumanType.Singleton.mainFocus = focus;
            CameraHandler.Singleton.useMainFocusTransform = true;
            EngineLoop.Frame();
            Assert.Same(focus, head.target);
            Assert.Same(focus, CameraHandler.Singleton.GetComponent<StereoController>().centerOfInterest);
        }

        [Fact]
        public void VrRestartsFourSecondsAfterDeath()
        {
            Start(vr: true);
            HumanType.Singleton.Health = 0;
            GuiHandler before = GuiHandler.Singleton;
            // The restart is due after 4 seconds. At 3.9 s the old GuiHandler is still in place,
            // and 0.2 s more (4.1 s) crosses the mark.
            EngineLoop.Play(3.9f);
            Assert.Same(before, GuiHandler.Singleton);
            EngineLoop.Play(0.2f);
            Assert.Contains("VR Automatic Restarting", log.ToString());
            Assert.NotSame(before, GuiHandler.Singleton);
            Assert.True(HumanType.Singleton.Alive);
        }

        [Fact]
        public void ShopRefusesUnlocksAndMedkitsItCannotSell()
        {
            Start();
            Press("EnterItemShopButton");
            Press("WeaponButton_3");
            Press("UnlockButton");
            Assert.Equal("You don't have\nenough money!", TextOf("SpecificStoreInformation"));
            // WeaponButton_3 maps to index 2. A fresh save starts with no money, so the unlock
            // stays at 0.
            Assert.Equal(0, Saved.listOfItemsToUnlock[2]);

            Press("GetMedkitButton");
            // At full health the shop refuses a medkit before it looks at the money.
            Assert.Equal("You don't need\nmedkits!", TextOf("SpecificStoreInformation"));
            HumanType.Singleton.Health = 50;
            Press("GetMedkitButton");
            Assert.Equal("You don't have\nenough money!", TextOf("SpecificStoreInformation"));
            // 600 - 500 leaves 100, so one medkit costs 500 and restores health to MAX_HEALTH.
            Saved.playerMoney = 600;
            Press("GetMedkitButton");
            Assert.Equal(MainDefines.MAX_HEALTH, HumanType.Singleton.Health);
            Assert.Equal(100, Saved.playerMoney);
            HumanType.Singleton.Health = 0;
            Press("GetMedkitButton");
            Assert.Equal("Dead man don't\nneed medkits!", TextOf("SpecificStoreInformation"));

            // The ammo button only writes its name to the log.
            Press("GetAmmoButton");
            Assert.Contains("GetAmmoButton", log.ToString());
        }

        [Fact]
        public void AdsOnCountVideosDownAndPayOnlyWhenClosed()
        {
            Start();
            AdvertisingConfig.ADVERTISING_ENABLED = true;
            AdversitingHandler ads = AdversitingHandler.Singleton;
            ads.leftVideosToSee = 2;
            // Showing a video lowers the counter (2 -> 1) but pays nothing. Payment comes only
            // from DoOnClosed.
            ads.ShowVideo(true, "test");
            Assert.Equal(1, ads.leftVideosToSee);
            Assert.Equal("Video\ndisabled!", TextOf("SpecificStoreInformation"));
            Assert.Equal(0, Saved.playerMoney);

            ads.leftVideosToSee = 3;
            // Closing lowers the counter 3 -> 2 and pays 2500.
            ads.DoOnClosed();
            Assert.Equal("2 videos left!", TextOf("SpecificStoreInformation"));
            Assert.Equal(2500, Saved.playerMoney);

            ads.leftVideosToSee = 1;
            // A failure still uses up a video (1 -> 0) but pays nothing.
            ads.DoOnFail();
            Assert.Equal(0, ads.leftVideosToSee);
            Assert.Equal("Problem\nloading\nvideos!", TextOf("SpecificStoreInformation"));
            Assert.Equal(2500, Saved.playerMoney);
        }

        [Fact]
        public void UnityAdsNotReadyFailedPlainAndPeriodic()
        {
            Start();
            AdsHandler ads = AdsHandler.Singleton;
            Advertisement.ready = false;
            // When no ad is ready, both kinds return false and each logs its own message.
            Assert.False(ads.ShowUnityAdsVideo(true));
            Assert.False(ads.ShowUnityAdsVideo(false));
            Assert.Contains("Advertisement not ready for rewarded", log.ToString());
            Assert.Contains("Advertisement not ready for normal", log.ToString());

            Advertisement.ready = true;
            Advertisement.result = ShowResult.Failed;
            // A failed ad still returns true; the failure shows only in the log. "\r" is stripped
            // so line endings match on any platform.
            Assert.True(ads.ShowUnityAdsVideo(false));
            Assert.Contains("Advertisement: playing video\nError: The ad failed to be shown.", log.ToString().Replace("\r", ""));

            ads.timeBetweenShowingVideos = 1;
            // Splitting on the phrase gives one more piece per occurrence, so one periodic showing
            // after 1.1 s adds exactly one.
            int shown = log.ToString().Split("Advertisement: playing").Length;
            EngineLoop.Play(1.1f);
            Assert.Equal(shown + 1, log.ToString().Split("Advertisement: playing").Length);
        }

        [Fact]
        public void PickupsAndBloodArePlacedInTurnAndNpcNearnessCountsTheLivingOnly()
        {
            Start();
            // The money pool holds four pickups that are reused in turn. The fifth pickup (x = 5)
            // takes the first slot back from x = 1.
            for (int i = 1; i <= 5; i++) ActorHandler.Singleton.FreeNewItemGetter(new Vector3(i, 0, 0));
            Transform money = Find("Money").transform;
            Assert.Equal(new[] { 5f, 2, 3, 4 }, Enumerable.Range(0, money.childCount).Select(i => money.GetChild(i).position.x));
            ActorHandler.Singleton.FreeNewBlood(new Vector3(2, 0, 2));
            Transform blood = Find("Blood").transform.GetChild(0);
            Assert.True(blood.gameObject.activeSelf);
            Assert.Equal(new Vector3(2, 0, 2), blood.position);

            HumanType.Singleton.transform.position = new Vector3(5, 0, 10.5f);
            Assert.True(ActorHandler.Singleton.GetHumanTypeNear(HumanType.Singleton.transform));
            // Once the linked actor of the near generator point is dead, it no longer counts as
            // near.
            Find("GeneratorPoint_Near").GetComponent<ActorTypeGeneratorPoint>().LinkedActorType.Health = 0;
            Assert.False(ActorHandler.Singleton.GetHumanTypeNear(HumanType.Singleton.transform));
        }
    }
}
