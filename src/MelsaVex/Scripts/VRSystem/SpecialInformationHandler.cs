/*
 * Shows the distance run and keeps the saved distance record current. Start registers the
 * Singleton, makes sure save data is loaded, finds named children and hides the positioning layer,
 * the record and both information texts. In LateUpdate, once TotalHandler and its main actor
 * exist, it writes the distance in metres and raises the record when it is matched or beaten. The
 * record text is shown only while weapon selection is active.
 */
using UnityEngine;
using UnityEngine.UI;
using MelsaVex.VRSystem;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.SceneManagement;

namespace MelsaVex.VRSystem
{
    public class SpecialInformationHandler : MonoBehaviour
    {

        static public SpecialInformationHandler Singleton = null;
        //------------------------------------------------------
        private Transform DownLayer;
        private Transform JustForPositionateLayer;
        private Text DistanceScore;
        private Text MaxRecordScore;
        private Text SimpleInformationText;
        private Text AdvancedInformationText;
        //------------------------------------------------------
        void Start()
        {
            Singleton = this;
            // Save data must be loaded before HandleAllScores reads distanceRecord.
            SavegamesHandler.LoadIfNotExists();

            RetrieveMainObjects();
            InitialiseMainObjects();
        }
        //-------------------------------------------------------------------
        void RetrieveMainObjects()
        {
            DownLayer = SystemFunctions.GetTransformInChildsByName(transform, "DownLayer");
            JustForPositionateLayer = SystemFunctions.GetTransformInChildsByName(transform, "JustForPositionateLayer");

            DistanceScore = SystemFunctions.GetTransformInChildsByName(transform, "DistanceScore").GetComponent<Text>();
            MaxRecordScore = SystemFunctions.GetTransformInChildsByName(transform, "MaxRecordScore").GetComponent<Text>();
            SimpleInformationText = SystemFunctions.GetTransformInChildsByName(transform, "SimpleInformationText").GetComponent<Text>();
            AdvancedInformationText = SystemFunctions.GetTransformInChildsByName(transform, "AdvancedInformationText").GetComponent<Text>();
        }
        //---------------------------------------------------
        void InitialiseMainObjects()
        {
            DownLayer.localPosition = Vector3.zero;
            JustForPositionateLayer.gameObject.SetActive(false);

            MaxRecordScore.gameObject.SetActive(false);
            SimpleInformationText.gameObject.SetActive(false);
            AdvancedInformationText.gameObject.SetActive(false);
        }
        //--------------------------------
        void HandleAllScores()
        {
            // Without an InfiniteSceneHandler, none of the texts change.
            if (InfiniteSceneHandler.Singleton)
            {
                DistanceScore.text = (int)InfiniteSceneHandler.Singleton.GetRunnedDistance() + "m";
                // Distances are truncated, so 123.9 m counts as 123. The record changes only in
                // memory; this class never calls SaveConfig.
                if (SavegamesHandler.Singleton.parameters.distanceRecord <= (int)InfiniteSceneHandler.Singleton.GetRunnedDistance()) SavegamesHandler.Singleton.parameters.distanceRecord = (int)InfiniteSceneHandler.Singleton.GetRunnedDistance();
                MaxRecordScore.text = "Actual record: " + SavegamesHandler.Singleton.parameters.distanceRecord.ToString();
                MaxRecordScore.gameObject.SetActive(SystemDefines.WE_ARE_ON_SELECTING_WEAPON);
            }
        }
        //--------------------------------------------------------
        void LateUpdate()
        {
            // LateUpdate runs after every Update of the frame, so the distance read here is that
            // frame's final value.
            if (TotalHandler.Singleton && TotalHandler.Singleton.MainActor) HandleAllScores();
        }
    }
}
