/*
 * Counts down to periodic ad prompts and tracks how many videos the player still has to watch,
 * paying a fixed money reward for each closed video. It is a plain class rather than a component,
 * so its Update runs only when other code calls it. The shared instance is created lazily through
 * LoadIfNotExists. Only DoOnClosed and the advertising-disabled path of ShowVideo add money and
 * save the game.
 */
using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class AdversitingHandler
    {
        public static AdversitingHandler Singleton = null;

        public static bool ADDS_ALREADY_STARTED = false;

        public int PerVideoMoneyIncrease = 2500;

        public bool weCanSeeVideosNow = true;

        private float timeBetweenAutomaticVideos;

        public int leftVideosToSee = 0;

        /// <summary>
        /// Private, so instances come only from LoadIfNotExists. The countdown starts at one full
        /// period.
        /// </summary>
        private AdversitingHandler()
        {
            Singleton = this;
            timeBetweenAutomaticVideos = AdvertisingConfig.TIME_PERIOD_TO_SHOW_ADVERTISING;
        }

        public void Update()
        {
            // A period of zero or less turns automatic prompts off entirely.
            if (AdvertisingConfig.TIME_PERIOD_TO_SHOW_ADVERTISING > 0.0f)
            {
                // Checked before the decrement, so the prompt fires on the first call after the
                // countdown has reached zero or below, and the countdown then restarts from a full
                // period.
                if (timeBetweenAutomaticVideos <= 0.0f)
                {
                    timeBetweenAutomaticVideos = AdvertisingConfig.TIME_PERIOD_TO_SHOW_ADVERTISING;
                    ShowVideo(true, "AdversitingHandler:Update");
                }

                timeBetweenAutomaticVideos = timeBetweenAutomaticVideos - Time.deltaTime;
            }
        }

        public void ShowVideo(bool rewarded, string zone)
        {
            Debug.Log("ShowVideo -> " + zone);
            // Makes sure Singleton exists before it is read below.
            LoadIfNotExists();
            if (AdvertisingConfig.ADVERTISING_ENABLED)
            {
                if (Singleton != null)
                {
                    bool success = false;

                    if (success == true)
                    {
                        if (ItemShopHandler.Singleton)
                        {
                            ItemShopHandler.Singleton.ShowSpecificStoreInformation("Watching\nvideo!", 0.5f);
                        }
                        Singleton.weCanSeeVideosNow = false;
                    }
                    else
                    {
                        if (ItemShopHandler.Singleton)
                        {
                            ItemShopHandler.Singleton.ShowSpecificStoreInformation("Video\ndisabled!", 0.5f);
                        }

                        // Uses up one pending video; the clamp keeps the counter at zero instead
                        // of letting it go negative.
                        leftVideosToSee = leftVideosToSee - 1;
                        if (leftVideosToSee <= 0)
                        {
                            leftVideosToSee = 0;
                        }

                        weCanSeeVideosNow = true;
                    }
                }
            }
            else
            {
                // With advertising disabled, the reward is granted at once, all pending videos are
                // dropped and the save is written.
                if (ItemShopHandler.Singleton)
                {
                    ItemShopHandler.Singleton.ShowSpecificStoreInformation("Debug mode!", 0.5f);
                }

                SavegamesHandler.Singleton.parameters.playerMoney = SavegamesHandler.Singleton.parameters.playerMoney + PerVideoMoneyIncrease;
                leftVideosToSee = 0;
                SavegamesHandler.Singleton.SaveConfig();
            }
        }

        public void DoOnFail()
        {
            if (ItemShopHandler.Singleton)
            {
                ItemShopHandler.Singleton.ShowSpecificStoreInformation("Problem\nloading\nvideos!", 0.5f);
            }

            leftVideosToSee = leftVideosToSee - 1;
            if (leftVideosToSee <= 0)
            {
                leftVideosToSee = 0;
            }

            // The remaining count is shown only while videos are still pending. For example, 3
            // becomes 2 and shows "2 videos left!", while 1 becomes 0 and shows nothing.
            if (leftVideosToSee > 0)
            {
                if (ItemShopHandler.Singleton)
                {
                    ItemShopHandler.Singleton.ShowSpecificStoreInformation(leftVideosToSee + " videos left!", 0.5f);
                }
            }

            weCanSeeVideosNow = true;
        }

        public void DoOnClosed()
        {
            leftVideosToSee = leftVideosToSee - 1;
            if (leftVideosToSee <= 0)
            {
                leftVideosToSee = 0;
            }

            if (leftVideosToSee > 0)
            {
                if (ItemShopHandler.Singleton)
                {
                    ItemShopHandler.Singleton.ShowSpecificStoreInformation(leftVideosToSee + " videos left!", 0.5f);
                }
            }

            weCanSeeVideosNow = true;
            // Each closed video adds PerVideoMoneyIncrease, 2500 by default, and saves straight
            // away; a failed video pays nothing.
            SavegamesHandler.Singleton.parameters.playerMoney = SavegamesHandler.Singleton.parameters.playerMoney + PerVideoMoneyIncrease;
            SavegamesHandler.Singleton.SaveConfig();
        }

        public static void LoadIfNotExists()
        {
            if (Singleton == null)
            {
                Singleton = new AdversitingHandler();
            }
        }
    }
}
