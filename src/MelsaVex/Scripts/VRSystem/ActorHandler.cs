/*
 * Keeps pools of pre-instantiated humans, pickup items and blood effects, and attaches pooled
 * humans to scene spawn points based on how far away the main actor is. Start collects and hides
 * every active spawn point and fills the pools. Each frame, Update links a free human to every
 * spawn point within showing distance and releases it when the actor moves away. The link is
 * stored on both sides, spawner.LinkedActorType and human.LinkedActorTypeGeneratorPoint, and
 * GetFreeHumanType treats a human as free only when its back link is empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelsaVex.VRSystem
{

    public class ActorHandler : MonoBehaviour
    {
        public static ActorHandler Singleton = null;

        // PUBLICS
        public List<HumanType> HumanTypePrefabList = new List<HumanType>();

        public ItemGetter ItemGetterPrefab;

        public SimulatedBlood simulatedBloodPrefab;

        private List<HumanType> HumanTypeList = new List<HumanType>();
        private List<ActorTypeGeneratorPoint> spawnerList = new List<ActorTypeGeneratorPoint>();
        private List<ItemGetter> ItemGetterList = new List<ItemGetter>();

        private List<SimulatedBlood> simulatedBloodList = new List<SimulatedBlood>();

        private int actualItemGetterIndex = 0;
        private int actualSimulatedBloodIndex = 0;

        void Awake()
        {
            // Set in Awake and again in Start, so other components can reach this handler during
            // their own Start.
            Singleton = this;

            if (HumanTypePrefabList.Count <= 0)
            {
                Debug.Log("Warning: there are no actor prefabs defined");
            }
        }

        void Start()
        {
            Singleton = this;

            // FindObjectsOfType returns only active objects, so spawn points must be active in the
            // scene at startup. They are disabled straight away, and only their transforms are
            // used after that.
            ActorTypeGeneratorPoint[] generatorPoints = FindObjectsOfType<ActorTypeGeneratorPoint>();
            foreach (ActorTypeGeneratorPoint obj in generatorPoints)
            {
                obj.gameObject.SetActive(false);
                spawnerList.Add(obj);
            }

            GameObject rootHumans = SystemFunctions.GenerateNewRootGameObject("Humans");
            for (int i = 0; i < HumanTypePrefabList.Count; i++)
            {
                // Null prefab entries are skipped, so the pool can hold fewer humans than the
                // prefab list has entries.
                if (HumanTypePrefabList[i])
                {
                    GameObject instance = Instantiate(HumanTypePrefabList[i].gameObject);
                    instance.transform.parent = rootHumans.transform;
                    instance.name = "Human_" + (i + 1);
                    HumanType humanType = instance.GetComponent<HumanType>();
                    // Each human is loaded at the hidden position and kept inactive until Update
                    // assigns it to a spawn point.
                    humanType.SecondaryLoad(GeneralDefines.HIDDEN_POSITION);
                    humanType.gameObject.SetActive(false);

                    // Replaces the "Human_n" name set above with the prefab's name, because
                    // humanType sits on that same instance.
                    humanType.gameObject.name = HumanTypePrefabList[i].gameObject.name;

                    HumanTypeList.Add(humanType);
                }
                else
                {
                    Debug.Log("Warning: this human prefab is null");
                }
            }

            GameObject rootMoney = SystemFunctions.GenerateNewRootGameObject("Money");
            // The pickup pool holds four instances, which FreeNewItemGetter cycles through.
            for (int i = 0; i < 4; i++)
            {
                GameObject instance = Instantiate(ItemGetterPrefab.gameObject);
                instance.transform.parent = rootMoney.transform;
                instance.gameObject.SetActive(false);

                ItemGetterList.Add(instance.GetComponent<ItemGetter>());
            }

            if (MainDefines.BLOOD_ENABLED == true)
            {
                GameObject rootBlood = SystemFunctions.GenerateNewRootGameObject("Blood");
                // Nine blood effects are created only when blood is enabled. FreeNewBlood checks
                // the same flag, so it does not index the empty list when blood is off.
                for (int i = 0; i < 9; i++)
                {
                    GameObject instance = Instantiate(simulatedBloodPrefab.gameObject);
                    instance.transform.parent = rootBlood.transform;
                    instance.gameObject.SetActive(false);

                    simulatedBloodList.Add(instance.GetComponent<SimulatedBlood>());
                }
            }
        }

        /// <summary>
        /// Returns true when any active, living pooled human is less than 1.0 horizontally from
        /// HumanType.Singleton; t supplies only the height used for the comparison. Example: a
        /// human at (0, 5, 0.6), t at height 0 and the singleton at the origin give a distance of
        /// 0.6, so the result is true. Returns false when there is no singleton.
        /// </summary>
        public bool GetHumanTypeNear(Transform t)
        {
            if (HumanType.Singleton)
            {
                for (int i = 0; i < HumanTypeList.Count; i++)
                {
                    if (HumanTypeList[i].gameObject.activeSelf == true)
                    {
                        if (HumanTypeList[i].Alive == true)
                        {
                            Vector3 positionCorrected = HumanTypeList[i].transform.position;
                            positionCorrected.y = t.transform.position.y;
                            float distance = Vector3.Distance(HumanType.Singleton.transform.position, positionCorrected);
                            if (distance < 1.0f)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reuses pickups in a ring. With four instances the index runs 0, 1, 2, 3, 0, so the fifth
        /// call moves the first pickup even if it is still active. Start must have filled the pool
        /// before this is called.
        /// </summary>
        public void FreeNewItemGetter(Vector3 position)
        {
            ItemGetterList[actualItemGetterIndex].transform.position = position;
            ItemGetterList[actualItemGetterIndex].gameObject.SetActive(true);
            actualItemGetterIndex++;
            if (actualItemGetterIndex > ItemGetterList.Count - 1)
            {
                actualItemGetterIndex = 0;
            }
        }

        public void FreeNewBlood(Vector3 position)
        {
            if (MainDefines.BLOOD_ENABLED == true)
            {
                simulatedBloodList[actualSimulatedBloodIndex].transform.position = position;
                // Uses the effect's own Show rather than SetActive, then advances the same
                // wrapping index as the pickups, here over nine slots.
                simulatedBloodList[actualSimulatedBloodIndex].Show();
                actualSimulatedBloodIndex++;
                if (actualSimulatedBloodIndex > simulatedBloodList.Count - 1)
                {
                    actualSimulatedBloodIndex = 0;
                }
            }
        }

        /// <summary>
        /// Returns the first human with no linked spawn point. It scans from the end or from the
        /// start with equal chance: the int overload of Random.Range gives 0 to 99, so values below
        /// 50 are exactly half. Returns null when every human is linked.
        /// </summary>
        private HumanType GetFreeHumanType()
        {
            if (Random.Range(0, 100) < 50)
            {
                for (int i = HumanTypeList.Count - 1; i >= 0; i--)
                {
                    if (!HumanTypeList[i].LinkedActorTypeGeneratorPoint)
                    {
                        return HumanTypeList[i];
                    }
                }
            }
            else
            {
                for (int i = 0; i < HumanTypeList.Count; i++)
                {
                    if (!HumanTypeList[i].LinkedActorTypeGeneratorPoint)
                    {
                        return HumanTypeList[i];
                    }
                }
            }

            return null;
        }


        void Update()
        {
            if (TotalHandler.Singleton)
            {
                if (TotalHandler.Singleton.MainActor != null)
                {
                    for (int i = 0; i < spawnerList.Count; i++)
                    {
                        // The spawn point is moved to the actor's height, so only horizontal
                        // distance decides whether a human is shown.
                        Vector3 positionCorrected = spawnerList[i].transform.position;
                        positionCorrected.y = TotalHandler.Singleton.MainActor.transform.position.y;
                        float distance = Vector3.Distance(TotalHandler.Singleton.MainActor.transform.position, positionCorrected);
                        if (distance > PerformanceConfig.AI_HUMAN_SHOWING_DISTANCE)
                        {
                            // Releasing clears both sides of the link, which returns the human to
                            // the set that GetFreeHumanType searches.
                            if (spawnerList[i].LinkedActorType)
                            {
                                spawnerList[i].LinkedActorType.gameObject.SetActive(false);
                                spawnerList[i].LinkedActorType.LinkedActorTypeGeneratorPoint = null;
                                spawnerList[i].LinkedActorType = null;
                            }
                        }
                        else
                        {
                            if (!spawnerList[i].LinkedActorType)
                            {
                                // When the pool is exhausted this returns null and the spawn point
                                // stays empty; it is tried again next frame.
                                spawnerList[i].LinkedActorType = GetFreeHumanType();
                                if (spawnerList[i].LinkedActorType)
                                {
                                    spawnerList[i].LinkedActorType.LinkedActorTypeGeneratorPoint = spawnerList[i];
                                    // The human is activated first, then Restore places it at the
                                    // spawn point.
                                    spawnerList[i].LinkedActorType.gameObject.SetActive(true);
                                    spawnerList[i].LinkedActorType.Restore(spawnerList[i].transform.position);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
