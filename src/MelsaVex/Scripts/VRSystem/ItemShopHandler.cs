/*
 * Runs the touch-screen weapon shop. In VR, Start disables the object; otherwise it registers the
 * Singleton and collects the numbered weapon buttons and named panels. While WE_ARE_ON_SHOPPING is
 * set, Update moves GuiHandler's HUD to HIDDEN_POSITION and calls UpdateShooping. That method
 * tracks the selected weapon, types out its stats and handles unlock, medkit and video actions
 * against the saved money. Button index i maps to the i-th child of WeaponHandler's weapon
 * container prefab and to listOfItemsToUnlock[i], where 0 means locked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MelsaVex.VRSystem;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.SceneManagement;

namespace MelsaVex.VRSystem
{
    public class ItemShopHandler : MonoBehaviour
    {

        static public ItemShopHandler Singleton = null;
        //------------------------------------------------------
        private Transform ItemsToBuy;

        /// <summary>
        /// Parallel lists: entry i holds WeaponButton_(i+1) and that button's Locked child.
        /// </summary>
        private List<RectTransform> weaponButtonList = new List<RectTransform>();
        private List<RectTransform> weaponLockedList = new List<RectTransform>();


        private int selectedWeaponIndex = 0;
        private RectTransform SelectedObject;

        private RectTransform UnlockButton;

        private Text SeletecWeaponNameText;
        private Text SeletecWeaponDescriptionText;
        private Text SeletecWeaponPrice;

        private Text SpecificStoreInformation;
        /// <summary>
        /// Seconds left to keep a store message in red before the panel goes back to showing money
        /// and health.
        /// </summary>
        private float specificStoreInformationCounter = 0;

        //-

        private float numberOfDescriptionCharsToShowInPause = 0;

        //------------------------------------------------------
        void Start()
        {
            // In VR the shop is switched off and Singleton is left unassigned.
            if (GeneralConfig.VR_ENABLED) gameObject.SetActive(false);
            else
            {
                Singleton = this;
                LoadObjects();
            }
        }
        //----------------------------------------------------
        void LoadObjects()
        {
            // Probes WeaponButton_1, WeaponButton_2 and so on until a name is not found; three
            // buttons mean lookups for 1 through 4. Every button found must have a "Locked" child.
            while (true)
            {
                int index = weaponButtonList.Count;

                Transform actualWeaponButton = SystemFunctions.GetTransformInChildsByName(transform, "WeaponButton_" + (index + 1).ToString());

                if (actualWeaponButton)
                {
                    weaponButtonList.Add(actualWeaponButton.GetComponent<RectTransform>());
                    weaponLockedList.Add(SystemFunctions.GetTransformInChildsByName(actualWeaponButton, "Locked").GetComponent<RectTransform>());
                }
                else break;
            }

            ItemsToBuy = SystemFunctions.GetTransformInChildsByName(transform, "ItemsToBuy");
            ItemsToBuy.localPosition = Vector3.zero;

            UnlockButton = SystemFunctions.GetTransformInChildsByName(transform, "UnlockButton").GetComponent<RectTransform>();

            SelectedObject = SystemFunctions.GetTransformInChildsByName(transform, "SelectedObject").GetComponent<RectTransform>();
            SeletecWeaponNameText = SystemFunctions.GetTransformInChildsByName(transform, "SeletecWeaponNameText").GetComponent<Text>();
            SeletecWeaponDescriptionText = SystemFunctions.GetTransformInChildsByName(transform, "SeletecWeaponDescriptionText").GetComponent<Text>();
            SeletecWeaponPrice = SystemFunctions.GetTransformInChildsByName(transform, "SeletecWeaponPrice").GetComponent<Text>();

            SpecificStoreInformation = SystemFunctions.GetTransformInChildsByName(transform, "SpecificStoreInformation").GetComponent<Text>();
        }
        //--
        public void ShowSpecificStoreInformation(string text, float time)
        {
            SpecificStoreInformation.text = text;
            specificStoreInformationCounter = time;
        }
        //--
        bool WeCanPay(int price) { return price <= SavegamesHandler.Singleton.parameters.playerMoney; }
        //-
        bool BuySomething(int price)
        {
            // The money is deducted but not saved here; the unlock branch calls SaveConfig
            // afterwards.
            if (WeCanPay(price))
            {
                SavegamesHandler.Singleton.parameters.playerMoney -= price;
                return true;
            }
            else ShowSpecificStoreInformation("You don't have\nenough money!", 1.5f);

            return false;
        }
        //-
        void HandleGetMedKit()
        {
            Debug.Log("HandleGetMedKit");

            // Checks run in order: full health, then dead, then the purchase of 500. A dead player
            // at full health therefore gets the first message.
            if (HumanType.Singleton.Health >= MainDefines.MAX_HEALTH) ShowSpecificStoreInformation("You don't need\nmedkits!", 1.5f);
            else if (!HumanType.Singleton.Alive) ShowSpecificStoreInformation("Dead man don't\nneed medkits!", 1.5f);
            else if (BuySomething(500)) HumanType.Singleton.Health = MainDefines.MAX_HEALTH;
        }
        //------------------------------------------
        void UpdateShooping()
        {
            if (WeaponHandler.Singleton && HumanType.Singleton)
            {
                GuiImage realImage = SelectedObject.GetComponent<GuiImage>();

                //---
                for (int i = 0; i < weaponButtonList.Count; i++)
                {
                    // The lock overlay follows the saved unlock flag. The loop stops at the first
                    // pressed button, so later overlays are refreshed on the next frame.
                    weaponLockedList[i].gameObject.SetActive(SavegamesHandler.Singleton.parameters.listOfItemsToUnlock[i] == 0 ? true : false);

                    if (CrossPlatformInputManager.GetButtonDown("WeaponButton_" + (i + 1).ToString()))
                    {
                        numberOfDescriptionCharsToShowInPause = 0;
                        selectedWeaponIndex = i;

                        break;
                    }
                }

                //---
                SelectedObject.position = weaponButtonList[selectedWeaponIndex].position;
                // The highlight copies the selected button's position and scale and is kept fully
                // opaque.
                SelectedObject.localScale = weaponButtonList[selectedWeaponIndex].localScale;
                realImage.SetFading(1);

                UnlockButton.gameObject.SetActive(SavegamesHandler.Singleton.parameters.listOfItemsToUnlock[selectedWeaponIndex] == 0 ? true : false);
                //------------------
                string text;

                // The name comes from the prefab child at the same index, so the container needs
                // at least as many children as there are buttons.
                SeletecWeaponNameText.text = WeaponHandler.Singleton.weaponContainerPrefab.transform.GetChild(selectedWeaponIndex).name;

                WeaponType weaponTypeForInformation = WeaponHandler.Singleton.weaponContainerPrefab.transform.GetChild(selectedWeaponIndex).GetComponent<WeaponType>();
                text = "Dispersion... " + weaponTypeForInformation.dispersionFactor + "\n";
                // Shown as shots per second: a timeBetweenShoots of 0.25 gives 4.
                text += "Speed... " + 1 / weaponTypeForInformation.timeBetweenShoots + "\n";
                text += "Damage... " + weaponTypeForInformation.projectileDamage + "\n";
                text += "Bullet ratio... " + weaponTypeForInformation.numberOfProjectilesPerShoot + "\n";

                // The reveal grows by 40 times fixedDeltaTime on each call, so it depends on frame
                // rate. It is capped at Length - 1, which leaves the final newline hidden.
                numberOfDescriptionCharsToShowInPause += 40 * Time.fixedDeltaTime;
                if (numberOfDescriptionCharsToShowInPause >= text.Length - 1) numberOfDescriptionCharsToShowInPause = text.Length - 1;

                if (MainDefines.INSTANT_DESCRIPTIONS) numberOfDescriptionCharsToShowInPause = text.Length - 1;

                // The float is truncated, so 7.8 reveals 7 characters.
                string reducedText = text.Substring(0, (int)numberOfDescriptionCharsToShowInPause);
                //--
                SeletecWeaponDescriptionText.text = reducedText;
                SeletecWeaponPrice.text = weaponTypeForInformation.buyPrice.ToString() + "$";

                SeletecWeaponPrice.gameObject.SetActive(SavegamesHandler.Singleton.parameters.listOfItemsToUnlock[selectedWeaponIndex] == 0 ? true : false);

                //---
                if (specificStoreInformationCounter <= 0)
                {
                    // Once the message timer runs out, the panel shows money and health in white;
                    // until then the message stays up in red.
                    SpecificStoreInformation.color = Color.white;
                    SpecificStoreInformation.text = "Money: " + SavegamesHandler.Singleton.parameters.playerMoney.ToString() + "$\n";
                    SpecificStoreInformation.text += "Health: " + HumanType.Singleton.Health.ToString() + "\n";
                }
                else SpecificStoreInformation.color = Color.red;

                // Like the typing, this drops by fixedDeltaTime on each call rather than by the
                // frame's real duration.
                specificStoreInformationCounter -= Time.fixedDeltaTime;
                //--

                if (CrossPlatformInputManager.GetButtonDown("UnlockButton"))
                {
                    Debug.Log("UnlockButton");
                    // A successful unlock marks the slot 1 and saves at once.
                    if (BuySomething(weaponTypeForInformation.buyPrice))
                    {
                        SavegamesHandler.Singleton.parameters.listOfItemsToUnlock[selectedWeaponIndex] = 1;
                        SavegamesHandler.Singleton.SaveConfig();
                    }
                }
                else if (CrossPlatformInputManager.GetButtonDown("GetAmmoButton"))
                {
                    Debug.Log("GetAmmoButton");
                }
                else if (CrossPlatformInputManager.GetButtonDown("GetMedkitButton"))
                {
                    HandleGetMedKit();
                }
                else if (CrossPlatformInputManager.GetButtonDown("WatchVideoButton"))
                {
                    // Queues one more advert and sets its reward; while videos are owed, both this
                    // Update and GuiHandler's Update call ShowVideo instead of running their UI.
                    AdversitingHandler.Singleton.leftVideosToSee++;
                    AdversitingHandler.Singleton.PerVideoMoneyIncrease = 2000;

                    SavegamesHandler.Singleton.SaveConfig();
                }
                //------
                if (CrossPlatformInputManager.GetButtonDown("ContinueButtonFromWE_ARE_ON_SHOPPING")) SystemDefines.WE_ARE_ON_SHOPPING = false;
            }
        }
        //---------------------------------------------------------
        void Update()
        {
            if (TotalHandler.Singleton && TotalHandler.Singleton.MainActor)
            {
                ItemsToBuy.gameObject.SetActive(SystemDefines.WE_ARE_ON_SHOPPING);

                if (AdversitingHandler.Singleton.leftVideosToSee > 0)
                {
                    if (AdversitingHandler.Singleton.weCanSeeVideosNow) AdversitingHandler.Singleton.ShowVideo(true, "InputManager:Update");
                }
                else
                {
                    if (SystemDefines.WE_ARE_ON_SHOPPING)
                    {
                        // The whole GuiHandler HUD is hidden by moving its transform, which
                        // requires GuiHandler's Start to have set its Singleton.
                        SystemFunctions.SetTransformPosition(GuiHandler.Singleton.transform, GeneralDefines.HIDDEN_POSITION);
                        UpdateShooping();
                    }
                    else SystemFunctions.SetTransformPosition(GuiHandler.Singleton.transform, Vector3.zero);

                    // Set again because UpdateShooping may have cleared the flag on Continue, so
                    // the panel hides in the same frame.
                    ItemsToBuy.gameObject.SetActive(SystemDefines.WE_ARE_ON_SHOPPING);
                }
            }
        }
    }
}
